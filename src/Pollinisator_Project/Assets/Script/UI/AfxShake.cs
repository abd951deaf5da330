/*
 * Offsets _target with three cosine waves randomized once in Awake; a larger curve-shaped speed
 * ratio widens the shake and slows it.
 */
using UnityEngine;

public class AfxShake : AccelerationFxListener {
    public Transform _target;

    public float _range;

    public float _freqency;

    public AnimationCurve _ac;

    Vector3 _random;

    public override void ApplyFx(float fxAmount)
    {
        fxAmount = _ac.Evaluate(fxAmount);
        _target.transform.localPosition = GetPos(Time.time, fxAmount);

        // An amount of 0 makes the range 0, so GetPos gives zero and this vector points straight
        // forward.
        var itsBuggedOtherwise = GetPos(Time.time - 0.05f, 0f) + Vector3.forward * 10f;

        _target.transform.localRotation = Quaternion.LookRotation(itsBuggedOtherwise);
    }

    public void Awake(){
        // Each component gets a size between 0.5 and 1 and a random sign.
        _random.x = Random.Range(0.5f, 1f) * (Random.value > 0.5f ? -1 : 1);
        _random.y = Random.Range(0.5f, 1f) * (Random.value > 0.5f ? -1 : 1);
        _random.z = Random.Range(0.5f, 1f) * (Random.value > 0.5f ? -1 : 1);
    }

    Vector3 GetPos(float t, float fxAmount){
        // At an amount of 1 the frequency is 0, so the offset stops moving and holds at full
        // range.
        var computedFreq = _freqency * (1 - fxAmount);
        var computedRange = _range * fxAmount;
        float x = Mathf.Cos(Time.time * computedFreq + _random.x) * _random.y * computedRange;
        float y = Mathf.Cos(Time.time * computedFreq + _random.y) * _random.z * computedRange;
        float z = Mathf.Cos(Time.time * computedFreq + _random.z) * _random.x * computedRange;

        return new Vector3(x, y, z);
    }
}
