/*
 * Steers a flying Rigidbody from stick and thrust input. ApplyInputs turns the target toward a
 * yaw-levelled goal rotation tilted by the inputs, and rebuilds the desired force in _velocity.
 * ApplyVelocity then caps speed by climb angle and applies that force, so the two must run in that
 * order each step.
 */
using UnityEngine;

public class Fly : PhysicController 
{
	public float _rotationSpeed;
	public Vector3 _limitAngle;
	
	public float _speed;
	public float _acceleration;
	public float _trustPower;
	
	public AnimationCurve _speedPerPitch;
	
	public override void ApplyInputs(float h, float v, float t, float vh=0.0f, float vv=0.0f)
	{
		Vector3 velocity = _rigidbody.velocity;
		
		float axisX = h;
		float axisY = v;
		// Roll grows with the cube of h and opposes it. For example, h = 0.5 gives -0.125 times
		// the roll limit.
		float axisZ = -h*h*h;

		Quaternion previewRotation = Quaternion.Euler(0f, _target.transform.rotation.eulerAngles.y, 0f);
		Quaternion f = previewRotation;
		
		if(_target.transform.eulerAngles.x >= 0.0f)
		{
			f = Quaternion.AngleAxis(axisX * _limitAngle.y, _target.transform.up) * f;
			f = Quaternion.AngleAxis(axisZ * _limitAngle.z, _target.transform.forward) * f;
			f = Quaternion.AngleAxis(axisY * _limitAngle.x, _target.transform.right) * f;
		}
		else
		{
			f = Quaternion.AngleAxis(axisY * _limitAngle.x, _target.transform.right) * f;
			f = Quaternion.AngleAxis(axisZ * _limitAngle.z, _target.transform.forward) * f;
			f = Quaternion.AngleAxis(axisX * _limitAngle.y, _target.transform.up) * f;
		}
		
		// The turn step per call shrinks from _rotationSpeed to 75% of it as speed reaches _speed.
		// Lerp clamps at speeds beyond that.
		float angle = Mathf.Lerp(_rotationSpeed, _rotationSpeed * 0.75f, velocity.magnitude / _speed);
		
		_rigidbody.transform.rotation = Quaternion.RotateTowards(_target.transform.rotation, f, angle);
		
		float forward = 0f;
		float trust = t;
		float deadZone = 0.1f;
		
		bool isControlling = Mathf.Abs(forward) > deadZone || Mathf.Abs(trust) > deadZone;
		
		_velocity = Vector3.zero;
		
		if(isControlling)
		{		
			if(Mathf.Abs(forward) > deadZone)
			{
				Vector3 forwardMove = _target.transform.TransformDirection(0f, 0f, forward);		
				_velocity += forwardMove * _acceleration;
			}
			
			if(Mathf.Abs(trust) > deadZone)
			{
				// Thrust pushes mostly along forward, blended 10% toward up.
				_velocity += Vector3.Lerp(_target.transform.forward, _target.transform.up, 0.1f) * trust * _trustPower;
			}
		}
		else
		{
			// With no input the force brakes against the current velocity.
			_velocity += -velocity * 1.5f;
		}
		
		// Adds a force along the target's up equal to gravity's strength.
		_velocity += _target.transform.up * Physics.gravity.magnitude;
	}
	
	public override void ApplyVelocity()
	{
		Vector3 velocity = _rigidbody.velocity;
		
		// Dot product of flight direction with world up: -1 when diving straight down, 1 when
		// climbing straight up. The curve maps it to a fraction of _speed.
		float pitch = Vector3.Dot(velocity.normalized, -Physics.gravity.normalized);
		 
		 pitch = _speedPerPitch.Evaluate(pitch);

		float projection = _speed * pitch;
		_rigidbody.velocity = Vector3.ClampMagnitude(_rigidbody.velocity, projection);
		
		// Half the gap between the wanted force and the current velocity minus gravity is added
		// before the force is applied.
		Vector3 a = _velocity - (_rigidbody.velocity - Physics.gravity);
			 
		_velocity += a * 0.5f;
		
		_rigidbody.AddForce(_velocity);
	}
}
