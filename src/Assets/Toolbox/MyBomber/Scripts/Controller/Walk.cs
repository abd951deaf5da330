/*
 * Turns stick input into ground movement relative to the camera. ApplyInputs works out a forward
 * push and turns the body toward the input each frame. ApplyVelocity later adds that push as a
 * force during the physics step.
 */
using UnityEngine;

public class Walk : PhysicController {

    public float _acceleration;
    public float _speed;
    public float _rotationSpeed;

    public override void ApplyInputs(float h, float v, float t,float vh=0, float vv=0)
    {
        Vector3 axeY = Vector3.up;
        float minSpeed = 0.1f;
        
        Vector3 flat = new Vector3(h, 0, v);
        Vector3 flatWorld = Camera.main.transform.TransformDirection(flat);
        // Removes the vertical part of the camera-relative direction, so a tilted camera does not
        // push into or away from the ground.
        Vector3 flatDirection = flatWorld - axeY * Vector3.Dot(axeY, flatWorld);

        float dot = Vector3.Dot(_rigidbody.transform.forward,flatDirection.normalized);
        
        bool isGreaterThanSpeedMin = flatWorld.magnitude > minSpeed;
		// Reset every call, so input of 0.1 or less leaves no force for ApplyVelocity to add.
		_velocity = Vector3.zero;
        if(isGreaterThanSpeedMin)
        {
	        float toZero = 1.0f;
            if (dot > 0)
            {
                // The push fades as speed nears `_speed`: at speed 5 with `_speed` 10 it is
                // halved, and at 10 or more it is zero.
                toZero = 1.0f - Mathf.Clamp01(_rigidbody.velocity.magnitude / _speed);
            }

            _velocity =  _rigidbody.transform.forward * Mathf.Clamp01(dot) * flatWorld.magnitude * _acceleration*toZero;
            // The turn step grows as facing drifts from the input: dot 1 gives no turn, while dot
            // 0 or below gives the full `_rotationSpeed` degrees.
            _rigidbody.transform.rotation = Quaternion.RotateTowards(
                _rigidbody.transform.rotation, 
                Quaternion.LookRotation(flatDirection, axeY),
                (1 - Mathf.Clamp01(dot)) * _rotationSpeed);
        }
	}


    public override void ApplyVelocity()
    {
        _rigidbody.AddForce(_velocity);
    }
}
