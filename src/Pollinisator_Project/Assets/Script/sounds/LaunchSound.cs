using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe permettent de jouer un son donnée sur un event définit.
/// Il est possible de stopper le son de l'objet lors d'un nouvel event.
/// </summary>
public class LaunchSound : MonoBehaviour {
    public bool stoppedByNewEvent = false;

    [Header("Sound")]
    public AudioClip sound;

    public AudioSource source;

    [Header("Event")]
    public EnumEvent eventLaunch = EnumEvent.COLLIDE_GROUND;
    public EnumEvent eventStop = EnumEvent.COLLIDE_GROUND;

    private void Awake()
    {
        MyAction action = new MyAction(eventLaunch, OrderAction.EXECUTE, "launchSound", LaunchEvent);
        MyEvent.AddAction(action);
        // stoppedByNewEvent is read only in Awake. Changing it later has no effect.
        if(stoppedByNewEvent == true)
        {
            // With both events left at COLLIDE_GROUND, this stop action runs right after the play
            // action in the same phase, cutting the sound off.
            MyAction action2 = new MyAction(eventStop, OrderAction.EXECUTE, "StopSound", StopEvent);
            MyEvent.AddAction(action2);
        }
    }
    public void LaunchEvent(MyAction myAction, object objLauncher, Dictionary<string, object> param)
    {
        // Restarts the clip from the beginning even if it is already playing.
        source.Stop();
        source.clip = sound;
        source.Play();
    }

    public void StopEvent(MyAction myAction, object objLauncher, Dictionary<string, object> param)
    {
        source.Stop();
    }
}
