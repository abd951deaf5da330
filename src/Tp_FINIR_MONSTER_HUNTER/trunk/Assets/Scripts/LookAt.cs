/*
 * Turns its object every LateUpdate toward the main camera, along the camera's view direction, or
 * toward a target, then adds an Euler offset. In the editor it runs only when _executeInEditMode
 * is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAt : MonoBehaviour 
{
	public bool _executeInEditMode;
	public LookAtType _type;
	
	[Header("Target")]
	public GameObject _target;
	public Vector3 offset;
	
	// Update is called once per frame
	void LateUpdate () 
	{
		LookAtNow();
	}
	
	[ContextMenu("Look At Now")]
	void LookAtNow()
	{
		if(!_executeInEditMode && !Application.isPlaying)
			return;
		switch(_type)
		{
		case LookAtType.MainCamera:
			transform.LookAt(Camera.main.transform.position);
			break;
		case LookAtType.BillBoard:
			transform.LookAt(transform.position + Camera.main.transform.forward);
			break;
		case LookAtType.Target:
			if(_target != null)
			{
				transform.LookAt(_target.transform.position);
			}
			break;
		}
		// The offset is applied in local space after aiming, and also when Target mode has no
		// target.
		transform.Rotate(offset);
	}
	
	public enum LookAtType
	{
		MainCamera,
		BillBoard,
		Target
	}
}
