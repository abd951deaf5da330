/*
 * Fades a splash image in, holds it and fades it out, then loads scene index 1. Listed keys can
 * optionally cut it short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SplashScreen : MonoBehaviour 
{
	public Image imageSplashScreen;
	public AudioClip sound;
	public float timeDisplay = 3f;
	public float timeAlpha = 0.5f;
	public bool canEscape;
	public List<KeyCode> listKeyEscape = new List<KeyCode>{ KeyCode.Space, KeyCode.Escape };

	private float alpha;
	private float time;
	private bool wantEscape;

	void Start()
	{
		if (sound != null) 
		{
			// Needs an AudioSource on the object whenever a sound is set.
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Play ();
		}
	}

	void Update()
	{
		time += Time.deltaTime;

		if (canEscape && !wantEscape) 
		{
			if (Input.anyKey) 
			{
				CheckWantEscape ();
			}
		}
		// The fade-out covers the last timeAlpha seconds. With timeDisplay 3 and timeAlpha 0.5,
		// alpha is 0.5 at 2.75 s and the next scene loads once time reaches 3.
		if (wantEscape || timeDisplay - time <= timeAlpha) 
		{
			DecrementAlpha ();
		} 
		else 
		{
			IncrementAlpha ();
		}

		Color c = new Color (1,1,1, alpha);
		imageSplashScreen.color = c;
	}

	void IncrementAlpha()
	{
		if (time < timeAlpha) 
		{
			alpha = time / timeAlpha;
		}
	}

	void DecrementAlpha()
	{
		alpha = (timeDisplay - time) / timeAlpha;

		if (alpha <= 0f) 
		{
			Application.LoadLevel (1);
		}
	}

	void CheckWantEscape()
	{
		foreach (KeyCode item in listKeyEscape) 
		{
			if (Input.GetKey (item)) 
			{
				wantEscape = true;
				// Moves the end time so the fade-out starts now from full opacity and lasts
				// timeAlpha.
				timeDisplay = time + timeAlpha;
				return;
			}
		}
	}
}
