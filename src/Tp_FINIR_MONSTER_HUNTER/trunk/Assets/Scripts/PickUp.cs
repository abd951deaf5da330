/*
 * Base for collectables pulled toward a player. Entering a trigger records the player. After
 * timeStick, and while the player is not full, the item slides from its spawn position to the
 * player over timeToGoPlayer. Within radiusCollidePickUp it stops, disables its collider and calls
 * the subclass's CollideWithPlayer. After that, collisions with non-player objects go to
 * CollideOther.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody))]
public abstract class PickUp : MonoBehaviour 
{
	[Header("Pick up")]
	public float radiusCollidePickUp = 0.5f;
	public float timeStick = 0.2f;
	public float timeToGoPlayer = 1f;

	protected bool waitToBeAttract = true;
	protected bool isStick = true;

	private float squareRadius;
	protected Vector3 startPosition;

	protected float timeStartAttract;
	protected bool atract;
	protected Player playerAttract;

	protected virtual void Awake()
	{
		// The squared radius lets the distance test skip a square root.
		squareRadius = radiusCollidePickUp * radiusCollidePickUp;
		startPosition = transform.position;
	}

	void Update()
	{
		if (waitToBeAttract) 
		{
			ManageFollowPlayer ();
		}
	}

	protected void ManageFollowPlayer()
	{
		if (atract) 
		{
			if (isStick) 
			{
				if (timeStartAttract + timeStick <= Time.time && !playerAttract.IsFull (this)) 
				{
					isStick = false;
					MyEvent.LaunchEvent (EnumEvent.ATTRACT_PICK_UP, this, null);
				}
			} 
			else 
			{
				// Measured from trigger entry, so the slide starts partway: with a 0.2 s stick and
				// 1 s travel it begins at 20%. Lerp clamps past 1.
				float frac = (Time.time - timeStartAttract) / timeToGoPlayer;
				transform.position = Vector3.Lerp (startPosition, playerAttract.transform.position, frac);
				if ((transform.position - playerAttract.transform.position).sqrMagnitude <= squareRadius) 
				{
					atract = false;
					waitToBeAttract = false;
					GetComponent<Collider> ().enabled = false;
					CollideWithPlayer ();
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only one player is tracked at a time.
		if (playerAttract != null) 
		{
			return;
		}
		playerAttract = other.GetComponent<Player> ();
		if (playerAttract != null) 
		{
			timeStartAttract = Time.time;
			atract = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (playerAttract == null) 
		{
			return;
		}
		if (playerAttract.gameObject == other.gameObject) 
		{
			playerAttract = null;
			atract = false;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (!waitToBeAttract) 
		{
			Player p = collision.gameObject.GetComponent<Player> ();
			if (p == null) 
			{
				CollideOther (collision);
			}
		}
	}

	protected abstract void CollideWithPlayer();
	protected abstract void CollideOther(Collision collision);

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, radiusCollidePickUp);
	}
}
