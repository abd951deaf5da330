/*
 * Spins the object each frame at rotate degrees per second around the chosen space's axes.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public Space space;
    public Vector3 rotate = Vector3.zero;

    void Update()
    {
        transform.Rotate(rotate * Time.deltaTime, space);
    }
}
