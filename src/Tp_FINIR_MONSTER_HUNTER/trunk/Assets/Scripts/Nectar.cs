/*
 * A nectar pick-up that reports its position once it reaches the player. Each instance listens for
 * the hive entry so it can add its quantity to the stock and disappear.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nectar : PickUp 
{
	[Header("Nectar")]
	public int quantityNectar = 1;

	protected override void Awake()
	{
		base.Awake ();

		gameObject.layer = 8;
		MyAction ma = new MyAction (EnumEvent.PLAYER_ENTER_HIVE, OrderAction.EXECUTE, string.Empty, OnStockNectar);
		MyEvent.AddAction (ma);
	}
		
	protected override void CollideWithPlayer()
	{
		GetComponent<Rigidbody>().detectCollisions = false;

		Dictionary<string,object> d = new Dictionary<string,object>();
		d.Add ("Position", transform.position);

		MyEvent.LaunchEvent (EnumEvent.COLLIDE_NECTAR, this, d);
	}

	protected override void CollideOther(Collision collision)
	{
		Dictionary<string,object> d = new Dictionary<string,object>();
		d.Add ("Position", transform.position);

		// Reached only after the player has collected it, so a carried nectar that hits something
		// is lost.
		MyEvent.LaunchEvent (EnumEvent.DESTROY_NECTAR, this, d);

		Destroy(gameObject);
	}

	public void OnStockNectar(MyAction ma, object o, Dictionary<string,object> d)
	{
		// Pieces not yet carried to the player stay in the world and are not counted.
		if (waitToBeAttract) 
		{
			return;
		}
		GameManager.instance.AddStockNectar (quantityNectar);
		Destroy (gameObject);
	}
}
