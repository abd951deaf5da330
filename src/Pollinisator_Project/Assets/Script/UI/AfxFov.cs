/*
 * Maps the speed ratio onto the camera field of view; with the default bounds 50 and 65, an amount
 * of 0.5 gives 57.5.
 */
using UnityEngine;

public class AfxFov : AccelerationFxListener {

    public Camera _camera;

    public Vector2 _fovBounds = new Vector2(50f, 65f);

    public override void ApplyFx(float fxAmount)
    {
        _camera.fieldOfView = Mathf.Lerp(_fovBounds.x, _fovBounds.y, fxAmount);
    }

}
