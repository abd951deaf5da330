/*
 * Runs the day cycle, the hive transition and the nectar stock as a singleton. Entering the hive
 * sends the camera to a preview pose, then FinishDay starts night and raises events. GoNextDayTime
 * advances the day time, and NewCycle respawns the player and snaps the camera. Timed Invoke
 * calls, named by string, then bring the camera back and return control to the player.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public const float TIME_CAMERA_GO_PREVIEW_AREA = 1.5f;
	public const float TIME_ANIMATION_NIGHT = 2.5f;
	public const float TIME_FADE_SCREEN_HIVE = 0.5f;
	public const float TIME_ANIMATION_DAY = 5f;
	public const float TIME_COME_BACK_PLAYER = 1.5f;
	private int numberCycle;
	private DayTime _dayTime;

	[Header("Transition Hive")]
	public CameraController cameraPlayer;
	public Player player;
	public Transform transCamViewHive;
	public Transform positionRespawnPlayer;
	public DayTimeView manageDayTimeView;

	private int stockNectar = 30;

	void Awake()
	{
		// The last Awake to run wins; other scripts reach the manager through instance.
		instance = this;
	}

	public void EventEnterHive()
	{
		Dictionary<string,object> d = new Dictionary<string,object> ();

		LaunchCamera ();

		MyEvent.LaunchEvent (EnumEvent.PLAYER_ENTER_HIVE, this, d);

		// Night starts once the 1.5 s camera move ends.
		Invoke ("FinishDay", TIME_CAMERA_GO_PREVIEW_AREA);
	}

	public void FinishDay()
	{
		Dictionary<string,object> d = new Dictionary<string,object> ();

		manageDayTimeView.SetDayTime (DayTime.Night, TIME_ANIMATION_NIGHT);

		d.Add ("TimeFadeScreen", TIME_FADE_SCREEN_HIVE);
		// The fade starts 2 s into the 2.5 s night animation, so both end together.
		d.Add ("OffsetFadeScreen", TIME_ANIMATION_NIGHT - TIME_FADE_SCREEN_HIVE);

		MyEvent.LaunchEvent (EnumEvent.FINISH_DAY, this, d);

		_dayTime = DayTime.Night;
		// Added to the same dictionary, so DAY_NEXT_TIME also carries the fade keys.
		d.Add ("DayTime", _dayTime);
		MyEvent.LaunchEvent (EnumEvent.DAY_NEXT_TIME, this, d);
	}
		
	void IncrementDayTime()
	{
		int i = (int)_dayTime;
		i++;
		// Wraps from the last DayTime value back to the first.
		i %= System.Enum.GetNames (typeof(DayTime)).Length;
		_dayTime = (DayTime)i;
	}

	public void GoNextDayTime()
	{
		IncrementDayTime ();
		NewCycle ();
	}

	void NewCycle()
	{
		numberCycle++;

		player.transform.position = positionRespawnPlayer.position;
		player.transform.rotation = positionRespawnPlayer.rotation;

		Dictionary<string,object> d = new Dictionary<string,object> ();

		manageDayTimeView.SetDayTime (_dayTime, TIME_ANIMATION_DAY);

		d.Add ("TimeFadeScreen", TIME_FADE_SCREEN_HIVE);
		d.Add ("NumberNewCycle", numberCycle);
		d.Add ("DayTime", _dayTime);

		MyEvent.LaunchEvent (EnumEvent.NEW_CYCLE, this, d);
		MyEvent.LaunchEvent (EnumEvent.DAY_NEXT_TIME, this, d);

		if (RegionPollination.lastRegionPollination != null && RegionPollination.lastRegionPollination.posiCamera != null) 
		{
			Transform t = RegionPollination.lastRegionPollination.posiCamera;
			// A zero duration snaps the camera to the region view on its next LateUpdate.
			cameraPlayer.SetPosition (t, 0f);
		}

		// After the day animation the camera blends back for 1.5 s, then GiveControlPlayer resumes
		// following and re-enables control.
		Invoke ("FinishCameraComeBack", TIME_ANIMATION_DAY);
	}

	public int GetNumberCycle()
	{
		return numberCycle;
	}

	void LaunchCamera()
	{
		player.SetControlActive (false);
		cameraPlayer.SetPosition (transCamViewHive, TIME_CAMERA_GO_PREVIEW_AREA);
	}

	void FinishCameraComeBack()
	{
		cameraPlayer.SetPosition (TIME_COME_BACK_PLAYER);

		Invoke ("GiveControlPlayer", TIME_COME_BACK_PLAYER);
	}

	void GiveControlPlayer()
	{
		cameraPlayer.FollowPlayer ();
		player.SetControlActive (true);
	}

	public int GetStockNectar()
	{
		return stockNectar;
	}

	public void AddStockNectar(int add)
	{
		stockNectar += add;
	}

	public void RemoveStockNectar(int remove)
	{
		stockNectar -= remove;

		// The stock never goes below zero; AddStockNectar has no upper bound.
		if (stockNectar < 0) 
		{
			stockNectar = 0;
		}
	}
}
