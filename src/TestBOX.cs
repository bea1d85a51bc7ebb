/*
 * Each frame, casts two rays of length 6 from the object along its negative and positive right
 * axis, and logs the hit point whenever the struck object is tagged "terrain".
 */
using System;
using UnityEngine;

[Serializable]
public class TestBOX : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        RaycastHit hit = new RaycastHit();
        
        if (Physics.Raycast(transform.position, -transform.right, out hit, 6))
        {
            if (hit.transform.tag == "terrain")
                print(hit.point);
        }

        if (Physics.Raycast(transform.position, transform.right, out hit, 6))
        {
            if (hit.transform.tag == "terrain")
                print(hit.point);
        }

    }
}
