/*
 * Each frame divides the Rigidbody's speed by _maxSpeed and hands that ratio to every listener in
 * _listeners, which turn it into camera effects.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class AccelerationFx : MonoBehaviour {

    public float _maxSpeed;

    public AccelerationFxListener[] _listeners;

    Rigidbody _rigidbody;

    Vector3 _lastFrameVelocity;
    public void Awake(){
        _rigidbody = GetComponent<Rigidbody>();
        _lastFrameVelocity = _rigidbody.velocity;
    }

    private void ApplyFx(float fxAmount) {
        for(int i = 0; i < _listeners.Length; i++) {
            _listeners[i].ApplyFx(fxAmount);
        }
    }

	void Update () {
        var velocity = _rigidbody.velocity;

        var velocityMag = velocity.magnitude;

        // With _maxSpeed 20 and a speed of 10 the listeners get 0.5; speeds above _maxSpeed give
        // values above 1.
        ApplyFx(velocityMag / _maxSpeed);
        
        _lastFrameVelocity = velocity;
    }    
    
}
