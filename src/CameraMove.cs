/*
 * Flies the object as a free camera: axis input pans it, z and x raise or lower a stored height,
 * and c and v yaw it one degree per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMove : MonoBehaviour
{
    private float altura;

    public virtual void Start() {
        this.altura = this.transform.position.y;
    }

    public virtual void Update() {
        Vector2 move = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        if (Input.GetKey("z"))
            this.altura = this.altura + 0.5f;
        if (Input.GetKey("x"))
            this.altura = this.altura - 0.5f;
        this.transform.Translate(move.x, 0.0f, move.y);
        // Translate moves in local space, so panning follows the object's heading; y is then
        // forced back to the stored height.
        Vector3 position = this.transform.position;
        position.y = this.altura;
        this.transform.position = position;
        if (Input.GetKey("c"))
            this.transform.Rotate(0.0f, -1f, 0.0f);
        if (!Input.GetKey("v"))
            return;
        this.transform.Rotate(0.0f, 1f, 0.0f);
    }
}
