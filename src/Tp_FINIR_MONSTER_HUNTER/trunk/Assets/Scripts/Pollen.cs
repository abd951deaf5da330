/*
 * A pollen pick-up that reports, through events, when it reaches the player or hits something
 * else. It destroys itself when a POLLINATION event names it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pollen : PickUp 
{
	[Header("Pollen")]
	public float weight = 1f;

	protected override void Awake()
	{
		base.Awake ();

		gameObject.layer = 8;
		MyAction ma = new MyAction (EnumEvent.POLLINATION, OrderAction.EXECUTE, string.Empty, OnPollination);
		MyEvent.AddAction (ma);
	}

	protected override void CollideWithPlayer()
	{
		GetComponent<Rigidbody>().detectCollisions = false;

		Dictionary<string,object> d = new Dictionary<string,object>();
		d.Add ("Position", transform.position);

		MyEvent.LaunchEvent (EnumEvent.COLLIDE_POLLEN, this, d);
	}

	protected override void CollideOther(Collision collision)
	{
		Dictionary<string,object> d = new Dictionary<string,object>();
		d.Add ("Position", transform.position);

		// Unlike nectar, it is not destroyed here.
		MyEvent.LaunchEvent (EnumEvent.DESTRUCT_POLLEN, this, d);
	}

	public void OnPollination(MyAction ma, object o, Dictionary<string,object> d)
	{
		// Every pollen receives every POLLINATION event, so the payload must hold a Pollen entry;
		// the dictionary indexer throws when it is missing.
		if (this == d ["Pollen"]) 
		{
			Destroy (gameObject);
		}
	}
}
