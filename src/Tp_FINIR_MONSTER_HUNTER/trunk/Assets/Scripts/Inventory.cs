/*
 * Carries pick-ups by parenting them to slot transforms, up to a capacity that starts at
 * _quantityStart and can grow to the slot count. Items are added in order and removed newest
 * first.
 */
using UnityEngine;

public class Inventory : MonoBehaviour 
{
	public Transform[] _transforms;
	public int _quantityStart = 1;
	
	private PickUp[] _pickups;
	private int _currentCount;
	
	public void Awake()
	{
		// One slot per transform; Awake must run before AddPickUp.
		_pickups = new PickUp[_transforms.Length];
	}
	
	public void AddPickUp(PickUp pu)
	{
		if(_currentCount >= _quantityStart)
		{
			return;
		}
		_pickups[_currentCount] = pu;
		_pickups[_currentCount].transform.parent = _transforms[_currentCount];
		_pickups[_currentCount].transform.localPosition = Vector3.zero;
		
		_currentCount++;
	}
	
	public void RemoveItems(int amount)
	{
		amount = Mathf.Min(amount, _currentCount);
		// Releases the newest items first. For example, with 3 held and amount 2, slots 2 and 1
		// are freed.
		for(int i = (_currentCount - 1) ; i >= (_currentCount-amount) ; i--)
		{
			_pickups[i].transform.parent = null;
			_pickups[i].GetComponent<Rigidbody>().detectCollisions = true;
			_pickups[i].GetComponent<Rigidbody>().isKinematic = false;
			_pickups[i].GetComponent<Rigidbody>().useGravity = true;
			_pickups[i] = null;
		}
		
		_currentCount -= amount;
	}

	public int CountElement()
	{
		return _currentCount;
	}

	public int GetMaxNumberElement()
	{
		return _quantityStart;
	}

	public void UpQuantity()
	{
		_quantityStart = Mathf.Clamp (_quantityStart + 1, 0, _pickups.Length);
	}

	public void Empty()
	{
		// Only drops the references; the objects stay parented and keep their physics settings.
		for(int i = 0 ; i < _currentCount ; i++)
		{
			_pickups[i] = null;
		}
		_currentCount = 0;
	}
}
