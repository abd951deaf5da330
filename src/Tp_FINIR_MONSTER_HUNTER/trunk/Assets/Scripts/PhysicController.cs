/*
 * Base for controllers that move a target through its Rigidbody, with input handling separate from
 * the ApplyVelocity step.
 */
using UnityEngine;

public abstract class PhysicController : Controller 
{
	protected Vector3 _velocity;
	protected Quaternion _rotationDestination;
	
	protected Collider _collider;
	protected Rigidbody _rigidbody;
	
	public virtual void SetCollider(Collider c)
	{
		_collider = c;
	}
	
	public override void SetTarget(GameObject t)
	{
		base.SetTarget (t);
		
		Rigidbody r = t.GetComponent<Rigidbody>();
		
		// A target without a Rigidbody is still stored, but _rigidbody keeps its previous value.
		if(r == null)
		{
			Debug.Log("Can't set a target without rigidbody to a PhysicController.");
		}
		else 
		{
			_rigidbody = r;
		} 
	}

	public abstract void ApplyVelocity();
}
