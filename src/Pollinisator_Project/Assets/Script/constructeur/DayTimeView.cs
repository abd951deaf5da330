/*
 * Blends a scene light between per-DayTime presets. SetDayTime starts a timed transition, and
 * Update, which also runs in the editor, lerps rotation, intensity and colour from the
 * _fromDayTime preset to the _toDayTime one through the curve _ac.
 */
using UnityEngine;

[System.Serializable]
public class DayTimeViewData
{
    public Light _light;

    public static DayTimeViewData Lerp(DayTimeViewData a, DayTimeViewData b, DayTimeViewData c, float l)
    {
        c._light.transform.rotation = Quaternion.Lerp(a._light.transform.rotation, b._light.transform.rotation, l);
        c._light.intensity = Mathf.Lerp(a._light.intensity, b._light.intensity, l);
        c._light.color = Color.Lerp(a._light.color, b._light.color, l);

        return c;
    }
}

[ExecuteInEditMode]
public class DayTimeView : MonoBehaviour
{
    public DayTimeViewData _dtvd;

    public DayTimeViewData[] _dtvds;

    public AnimationCurve _ac;

    float _startTime;

    float _duration;

    DayTime _fromDayTime;

    DayTime _toDayTime;

    public void SetInitialDaytime(DayTime dayTime){
        _fromDayTime = dayTime;
        SetDayTime(dayTime, 0f);
    }
    
    public void SetDayTime(DayTime dayTime, float transitionduration)
    {        
        _startTime = Time.time;
        _duration = transitionduration;
        _toDayTime = dayTime;
        this.Update();
    }

    public void Update()
    {
        float lerpAmount = 0f;

		if (_duration <= 0f)
		{
			lerpAmount = 1f;
		}
		else
		{
			// Example: a 4 second transition started at 10 gives 0.25 at time 11, which is then
			// passed through _ac.
			lerpAmount = Mathf.Clamp01((Time.time - _startTime) / _duration);
		}
        // Once a transition completes, from catches up with to, so later frames blend a preset
        // with itself; a transition started before this keeps the older from.
        if(lerpAmount == 1f && _toDayTime != _fromDayTime)
            _fromDayTime = _toDayTime;

        // DayTime values index _dtvds directly, so it needs one preset per value in enum order.
        _dtvd = DayTimeViewData.Lerp(_dtvds[(int)_fromDayTime], _dtvds[(int)_toDayTime], _dtvd, _ac.Evaluate(lerpAmount));
    }

    [ContextMenu("GoToDay")]
    public void GoToDay()
    {
        SetDayTime(DayTime.Day, 0f);
    }

    [ContextMenu("GoToEvening")]
    public void GoToEvening()
    {
        SetDayTime(DayTime.Evening, 0f);
    }

    [ContextMenu("GoToNight")]
    public void GoToNight()
    {
        SetDayTime(DayTime.Night, 0f);
    }
}
