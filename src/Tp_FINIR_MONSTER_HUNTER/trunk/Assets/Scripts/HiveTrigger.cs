/*
 * Calls GameManager.instance.EventEnterHive when an entering collider has a Player component.
 */
using UnityEngine;

public class HiveTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Player> () != null) 
		{
			GameManager.instance.EventEnterHive ();
		}
	}
}
