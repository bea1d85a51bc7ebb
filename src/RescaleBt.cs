/*
 * On Awake, resizes the GUI texture's pixel inset to a square.
 */
using UnityEngine;

[System.Serializable]
public class RescaleBt : MonoBehaviour
{
    public float scale = 0.15f;
    public virtual void Awake ()
    {
        Rect inset = guiTexture.pixelInset;
        // With scale 0.15 and an 800-pixel-wide screen, width becomes 120 pixels.
        inset.width = Screen.width * scale;
        guiTexture.pixelInset = inset;
        inset = guiTexture.pixelInset;
        inset.height = Screen.width * scale;
        guiTexture.pixelInset = inset;
    }

    public virtual void Main ()
    {
    }

}
