using UnityEngine;

/// <summary>
/// Copies only the target's position each frame, not its rotation. _target must be assigned.
/// </summary>
public class FollowPosition : MonoBehaviour 
{
	public GameObject _target;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = _target.transform.position;
	}
}
