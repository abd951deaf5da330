/*
 * Abstract base holding a target GameObject that receives per-frame axis and thrust inputs.
 */
using UnityEngine;

public abstract class Controller : MonoBehaviour 
{
	protected GameObject _target;
	
	public virtual void SetTarget(GameObject target)
	{
		_target = target;
	}
	
	public abstract void ApplyInputs(float h, float v, float t, float vh=0.0f, float vv=0.0f);
}
