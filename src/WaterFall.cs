/*
 * Scrolls the material's main and bump textures vertically together each frame.
 */
using UnityEngine;

[System.Serializable]
public class WaterFall : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public virtual void Update ()
    {
        // At scrollSpeed 0.5, ten seconds gives offset 5.
        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex",new Vector2(0,offset));
        renderer.material.SetTextureOffset("_BumpMap",new Vector2(0,offset));
    }

    public virtual void Main ()
    {
    }

}
