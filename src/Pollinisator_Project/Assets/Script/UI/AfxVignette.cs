/*
 * Drives the vignette intensity, chromatic aberration and blur of a Standard Assets image effect
 * from the speed ratio, each lerped between its own bounds and clamped at the upper one.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class AfxVignette : AccelerationFxListener {
    public VignetteAndChromaticAberration _fx;

    public Vector2 _intensityBounds = new Vector2(0f, 0.2f);
    public Vector2 _chromaticAberationBounds = new Vector2(0f, 2.5f);
    public Vector2 _blurBounds = new Vector2(0f, 0.7f);

    public override void ApplyFx(float fxAmount)
    {
        _fx.intensity = Mathf.Lerp(_intensityBounds.x, _intensityBounds.y, fxAmount);
        _fx.chromaticAberration = Mathf.Lerp(_chromaticAberationBounds.x, _chromaticAberationBounds.y, fxAmount);
        _fx.blur = Mathf.Lerp(_blurBounds.x, _blurBounds.y, fxAmount);
    }

}
