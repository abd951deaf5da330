/*
 * Spawns a pick-up at its own position. After the pick-up is collected, it counts new cycles until
 * a respawn, showing the count through the inherited HUD.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnerPickUp : AbstractElementHUD 
{
	[Header("Spawner param")]
	public PickUp pickUpPrefab;
	public bool spawnDirectly = true;
	public int numberCycleBeforeRespawn = 1;

	private int cptCycle;
	private PickUp pickUpSpawner;

	void Start()
	{
		SetActiveHUD (false);
		MyAction ma = new MyAction (EnumEvent.NEW_CYCLE, OrderAction.EXECUTE, string.Empty, ActionNewCycle);
		MyEvent.AddAction (ma);

		MyAction ma2 = new MyAction (EnumEvent.COLLIDE_POLLEN, OrderAction.EXECUTE, string.Empty, ActionCollidePollen);
		MyEvent.AddAction (ma2);

		if (spawnDirectly) 
		{
			InstantiatePickUp ();
		}
	}

	public void ActionNewCycle(MyAction myAction, object objLauncher, Dictionary<string,object> param)
	{
		if (pickUpSpawner == null) 
		{
			// Cycles count only while nothing is spawned. With numberCycleBeforeRespawn 2, the HUD
			// shows 1/2 after one cycle and the item returns on the second.
			cptCycle++;
			if (cptCycle >= numberCycleBeforeRespawn) 
			{
				cptCycle = 0;
				InstantiatePickUp ();
			}
			else 
			{
				SetText (cptCycle + "/" + numberCycleBeforeRespawn);
			}
		}
	}

	public void ActionCollidePollen(MyAction myAction, object objLauncher, Dictionary<string,object> param)
	{
		// Only COLLIDE_POLLEN events release the tracked pick-up, matched by reference.
		if (objLauncher == pickUpSpawner) 
		{
			pickUpSpawner = null;
			SetActiveHUD (true);
			SetText (cptCycle + "/" + numberCycleBeforeRespawn);
		}
	}

	void InstantiatePickUp()
	{
		pickUpSpawner = (PickUp)Instantiate (pickUpPrefab, transform.position, transform.rotation);
	}
}
