/*
 * Lets a UI button start the next day through the GameManager singleton.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public void GoToDay()
	{
		GameManager.instance.GoNextDayTime ();
	}
}
