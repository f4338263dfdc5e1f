/*
 * Spins this object about its Z axis by x + 2 degrees each frame.
 */
using UnityEngine;

public class rotationray : MonoBehaviour
{
   private float x;

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, x + 2));
    }
}
