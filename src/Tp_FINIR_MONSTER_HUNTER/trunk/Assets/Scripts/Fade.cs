/*
 * Computes a 0 to 1 opacity for a fade in, a hold and a fade out. The timed constructor makes the
 * fade automatic: each GetPourcentage call derives the phase from the time passed in, compared
 * against startTime and the three durations. The parameterless constructor makes it manual: it
 * starts in Wait, and SetState picks a phase and its length, timed with Time.time and ending in
 * Finish.
 */
using UnityEngine;

public class Fade
{
	private float startTime;

	public enum StateFade{Wait, FadeAppear, WithoutFade, FadeDisappear, Finish};
	private StateFade state = StateFade.FadeAppear;

	private bool isAutomatic = true;
	private float timeFadeAppear = 1.5f;
	private float timeImageWithoutFade = 2f;
	private float timeFadeDisappear = 1.5f;
	private bool imageDisappear = true;

	private float timeState;
	private StateFade oldFade;

	public Fade(float timeFadeAppear, float timeImageWithoutFade, float timeFadeDisappear, bool imageDisappear, float startTime)
	{
		this.timeFadeAppear = timeFadeAppear;
		this.timeImageWithoutFade = timeImageWithoutFade;
		this.timeFadeDisappear = timeFadeDisappear;
		this.imageDisappear = imageDisappear;
		this.startTime = startTime;
	}

	public Fade()
	{
		state = StateFade.Wait;
		isAutomatic = false;
	}

	public float GetPourcentage(float time)
	{
		if (isAutomatic) 
		{
			return AutomaticGetPourcentage(time);
		}
		else 
		{
			return ManualGetPourcentage(time);
		}
	}

	public StateFade GetStateFade()
	{
		return state;
	}

	/// <summary>
	/// Ignored on automatic fades, so only a parameterless instance can be driven this way.
	/// </summary>
	public void SetState(StateFade stateFade, float timeDuringState)
	{
		if (isAutomatic) 
		{
			return;
		}
		state = stateFade;
		timeState = timeDuringState;
		startTime = Time.time;
	}

	private float ManualGetPourcentage(float time)
	{
		// On the first call after the phase time runs out, records the phase and switches to
		// Finish. A finished fade in stays at 1; any other finished phase stays at 0.
		if (state != StateFade.Finish && startTime + timeState < Time.time) 
		{
			oldFade = state;
			state = StateFade.Finish;
			if (oldFade == StateFade.FadeAppear) 
			{
				return 1f;
			}
			else 
			{
				return 0f;
			}
		}
		else if (state == StateFade.Finish) 
		{
			if (oldFade == StateFade.FadeAppear) 
			{
				return 1f;
			}
			else 
			{
				return 0f;
			}
		}
		else if (state == StateFade.FadeAppear) 
		{
			return Mathf.Clamp01((Time.time - startTime) / timeState);
		}
		else 
		{
			// Any phase other than FadeAppear, Wait included, goes from 1 down to 0 over
			// timeState.
			return 1f - Mathf.Clamp01((Time.time - startTime) / timeState);
		}
	}

	/// <summary>
	/// Example with startTime 0 and durations 1.5, 2 and 1.5: time 1 gives 0.67 and time 3 gives 1.
	/// Time 4 gives 1 - 0.5/1.5 = 0.67. Time 6 is Finish, giving 0 when imageDisappear is set and 1
	/// otherwise.
	/// </summary>
	private float AutomaticGetPourcentage(float time)
	{
		CheckState (time);
		if (state != StateFade.Finish) 
		{
			float deltaTime = GetDeltaTime (time);
			float divisor = GetDivisor (); 
			if (state == StateFade.FadeAppear || state == StateFade.WithoutFade) 
			{
				return Mathf.Clamp01 (deltaTime / divisor);
			}
			else 
			{
				return Mathf.Clamp01 (1f - deltaTime / divisor);
			}
		} 
		else 
		{
			if (imageDisappear) 
			{
				return 0f;
			}
			else 
			{
				return 1f;
			}
		}
	}

	private float GetDivisor()
	{
		switch (state) 
		{
		case StateFade.FadeAppear : return timeFadeAppear;
		case StateFade.WithoutFade : return timeImageWithoutFade;
		case StateFade.FadeDisappear : return timeFadeDisappear;
		}
		return 1f;
	}

	private void CheckState(float time)
	{
		// Without imageDisappear the fade-out phase is skipped and the fade finishes as soon as
		// the hold ends.
		if (startTime + timeFadeAppear + timeImageWithoutFade + timeFadeDisappear < time 
			|| (!imageDisappear && startTime + timeFadeAppear + timeImageWithoutFade < time)) 
		{
			state = StateFade.Finish;
		}
		else if (startTime + timeFadeAppear + timeImageWithoutFade < time) 
		{
			state = StateFade.FadeDisappear;
		}
		else if (startTime + timeFadeAppear < time) 
		{
			state = StateFade.WithoutFade;
		}
		else 
		{
			state = StateFade.FadeAppear;
		}
	}

	private float GetDeltaTime(float time)
	{
		switch(state)
		{
		case StateFade.FadeAppear : return time - startTime;
		// Returning the hold duration makes the hold phase divide to exactly 1.
		case StateFade.WithoutFade : return timeImageWithoutFade;
		case StateFade.FadeDisappear : return time - timeFadeAppear - timeImageWithoutFade - startTime;
		default : return 0;
		}
	}
}
