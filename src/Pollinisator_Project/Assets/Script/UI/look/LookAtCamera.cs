/*
 * Faces the main camera each frame, then turns 180 degrees about Y so it points away from it.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	void Update () {
        transform.LookAt(Camera.main.transform.position);
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles - new Vector3(0, -180, 0));
	}
}
