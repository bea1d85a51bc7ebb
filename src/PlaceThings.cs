/*
 * Edits scenery with the mouse: a left click on an object tagged terrain places the selected
 * arvores prefab at the hit point, and a right click destroys whatever non-terrain object the ray
 * hits first within 1000 units.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaceThings : MonoBehaviour
{
    public int arvore;
    public Transform[] arvores;

    public virtual void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo = new RaycastHit();
            if (Physics.Raycast(ray, out hitInfo, 1000f) && hitInfo.transform.tag == "terrain") {
                Transform tree = (Transform) UnityEngine.Object.Instantiate(this.arvores[this.arvore], hitInfo.point, Quaternion.identity);
                // Each placed copy gets the same random amount between -0.2 and 0.2 added to all
                // three scale axes, e.g. a unit-scale prefab ends up between 0.8 and 1.2.
                float sizeChange = UnityEngine.Random.Range(-0.2f, 0.2f);
                tree.transform.localScale = tree.transform.localScale + new Vector3(sizeChange, sizeChange, sizeChange);
            }
        }
        if (Input.GetMouseButtonDown(1)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo = new RaycastHit();
            if (Physics.Raycast(ray, out hitInfo, 1000f) && hitInfo.transform.tag != "terrain")
                UnityEngine.Object.Destroy(hitInfo.transform.gameObject);
        }
    }
}
