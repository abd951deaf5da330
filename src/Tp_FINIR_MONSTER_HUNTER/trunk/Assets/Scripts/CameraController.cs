/*
 * Smooths a camera behind a Rigidbody target and can also blend it to fixed poses. ApplyInputs is
 * called from outside. It computes a lagged point that chases an offset position behind the
 * target, limits how far that point strays, pulls it in front of any obstacle and aims far past
 * the target. LateUpdate then applies that pose. After a SetPosition call it instead interpolates
 * from the saved start pose to a goal pose over a duration, until FollowPlayer turns following
 * back on.
 */
using UnityEngine;

public class CameraController : Controller 
{
	public float _range = 0.5f;
	public float _targetSize = 0.3f;
	
	public Vector3 _lookAtLocalPosition = new Vector3(0f, 0.3f, 1.5f);
	public Vector3 _localPosition = new Vector3(0f, 1.5f, -5.0f);
	public float _followSpeed = 0.1f;
	
	public Rigidbody _player;
	
	private Vector3 _lookAtPosition;
	private Vector3 _smoothLookAtPosition;
	private Vector3 _position;
	private Vector3 _smoothPosition;
	
	private Quaternion _fromRot;
	private Quaternion _toRot;
	private Vector3 _fromPos;
	private Vector3 _toPos;
	private float _startTime;
	private float _duration;

	private bool _followPlayer = true;
	
	public void Start() 
	{
		_smoothPosition = _player.transform.position;
		transform.position = _player.transform.TransformPoint(_localPosition);
		
		transform.LookAt(_player.transform.position);
	}
	
	public override void ApplyInputs(float h, float v, float t, float vh = 0f, float vv = 0f) 
	{
		_position = _target.transform.TransformPoint(_localPosition);
		
		Vector3 targetVelocity = _position - _smoothPosition;
		// The gap is clamped to _range and then divided by it, so the step direction has length at
		// most 1. For example, a gap of 0.25 with _range 0.5 gives a vector of length 0.5.
		targetVelocity = Vector3.ClampMagnitude(targetVelocity, _range) / _range;
		// The step scales with the magnitude of player velocity plus gravity, so the point still
		// moves while the player is at rest.
		_smoothPosition += targetVelocity * (_player.velocity + Physics.gravity).magnitude;
		
		Vector3 clampVelocity = _position - _smoothPosition;
		if (clampVelocity.magnitude > _range) 
		{
			_smoothPosition = _position + clampVelocity.normalized * _range;
		}
		
		RaycastHit hit;
		Vector3 dir = _smoothPosition - _target.transform.position;
		// Casts from _targetSize out from the target's centre toward the camera point. A hit puts
		// the camera on the obstacle's surface.
		if(Physics.Raycast(_target.transform.position + dir.normalized * _targetSize , dir.normalized , out hit, dir.magnitude))
		{
			_smoothPosition = hit.point;
		}
		
		Vector3 lookDir = (_target.transform.position - _smoothPosition).normalized;
		// Aims at a point 100 units beyond the target along the line from the camera through it.
		_smoothLookAtPosition = _smoothPosition + lookDir * 100.0f;
	}

	public void LateUpdate()
	{
		if (_followPlayer) 
		{
			transform.position = _smoothPosition;
			transform.LookAt(_smoothLookAtPosition);
		} 
		else 
		{
			float t = 0;
			// A zero or negative duration snaps straight to the goal pose.
			if (_duration <= 0f) 
			{
				t = 1;
			}
			else 
			{
				t = Mathf.Clamp01 ((Time.time - _startTime) / _duration);
			}
			transform.position = Vector3.Lerp (_fromPos, _toPos, t);
			transform.rotation = Quaternion.Lerp (_fromRot, _toRot, t);
		}
	}
		
	public void SetPosition(float d)
	{
		_fromRot = transform.rotation;
		// The goal rotation looks from the current smoothed point toward a point offset from the
		// target by _lookAtLocalPosition. The goal position is the follow offset itself.
		_toRot = Quaternion.LookRotation (_target.transform.TransformPoint (_lookAtLocalPosition) - _smoothPosition);
		_fromPos = transform.position;
		_toPos = _target.transform.TransformPoint (_localPosition);
		_startTime = Time.time;
		_duration = d;

		_followPlayer = false;
	}


	[ContextMenu("A")]
	public void A()
	{
		SetPosition (_target.transform, 2f);
	}

	[ContextMenu("B")]
	public void B()
	{
		SetPosition (2f);
	}

	public void SetPosition(Transform t, float d)
	{
		_fromRot = transform.rotation;
		_toRot = t.rotation;
		_fromPos = transform.position;
		_toPos = t.position;
		_startTime = Time.time;
		_duration = d;

		_followPlayer = false;
	}

	[ContextMenu("C")]
	public void FollowPlayer()
	{
		_followPlayer = true;
	}
}
