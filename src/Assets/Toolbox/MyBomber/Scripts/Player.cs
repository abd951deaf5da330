/*
 * Drives a character that switches between walking and flying and collects pollen and nectar into
 * two inventories. Start sorts `_controllers` by type and registers event handlers. Update feeds
 * input to the controller for the current state, and FixedUpdate applies physics forces and then
 * switches state from a downward raycast. Handlers keep counts of pickups still being attracted,
 * so IsFull also counts items not yet collected. Update needs one Fly, one Walk and one
 * CameraController found by Start.
 */
using UnityEngine;
using System.Collections.Generic;

public enum PlayerState
{
    None,
    Walk,
    Fly,
}
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class Player : MonoBehaviour {

    public Animator _animator;
    private Rigidbody _rigidbody;
    private Collider _collider;
    public Controller[] _controllers;
    public Controller _initialController;
    private Fly _fly;
    private Walk _walk;
    private Controller _cameraController;

	private bool _controlIsActive = true;
    /// <summary>
    /// Stays at None until Start calls ChangeState(Walk); in None, neither movement controller gets
    /// input in Update.
    /// </summary>
    private PlayerState _state;

    public Inventory _inventoryPollen;
    /// <summary>
    /// Pollen pulled toward the player but not yet collected: raised by OnPollenAttract, lowered by
    /// OnPollenCollide.
    /// </summary>
    private int _currentPollenAttracted;
    public Inventory _inventoryNectar;
    private int _currentNectarAttracted;
    /// <summary>
    /// One threshold serves both directions, with no gap between them. A hit 3.5 below while
    /// walking switches to Fly, and 2.5 below while flying switches back to Walk.
    /// </summary>
    public float _groundDistance=3f;

    void Start () {

        _rigidbody = GetComponent<Rigidbody>();
        _collider = GetComponent<Collider>();
        for (int i = 0; i < _controllers.Length;++i )
        {
            _controllers[i].SetTarget(_rigidbody.gameObject);
            // Subclass checks pass for any PhysicController type, but Fly and Walk are matched by
            // exact type, so their subclasses are never stored.
            if (_controllers[i].GetType().IsSubclassOf(typeof(PhysicController)))
            {
                (_controllers[i] as PhysicController).SetCollider(_collider);
                if (_controllers[i].GetType()==typeof(Fly))
		        {
                    _fly = _controllers[i] as Fly;
		        }
                else if (_controllers[i].GetType() == typeof(Walk))
                {
                    _walk = _controllers[i] as Walk;
                }
            }
            else if (_controllers[i].GetType() == typeof(CameraController))
            {
                _cameraController = _controllers[i];
            }
            
        }

        MyAction ma= new MyAction(EnumEvent.COLLIDE_POLLEN, OrderAction.EXECUTE,string.Empty, new MyAction.ExecuteAction(OnPollenCollide));
        MyEvent.AddAction(ma);
        MyAction ma2 = new MyAction(EnumEvent.COLLIDE_NECTAR, OrderAction.EXECUTE, string.Empty, new MyAction.ExecuteAction(OnNectarCollide));
        MyEvent.AddAction(ma2);

        // Both pickup kinds arrive through this one event; OnPollenAttract tells them apart.
        MyAction ma3 = new MyAction(EnumEvent.ATTRACT_PICK_UP, OrderAction.EXECUTE, string.Empty, new MyAction.ExecuteAction(OnPollenAttract));
        MyEvent.AddAction(ma3);

        MyAction maEnterHive= new MyAction(EnumEvent.PLAYER_ENTER_HIVE, OrderAction.EXECUTE, string.Empty, new MyAction.ExecuteAction(OnEnterHive));
        MyEvent.AddAction(maEnterHive);
	    //Begin Behavior
        ChangeState(PlayerState.Walk); 
	}

	public void SetControlActive(bool active)
	{
		_controlIsActive = active;
		// Kinematic stops forces from moving the body while Update and FixedUpdate return early.
		_rigidbody.isKinematic = !active;
	}

	
	void Update () {

	    if(!_controlIsActive){ return; }

        float axisH = Input.GetAxis("Horizontal");
        float axisV = Input.GetAxis("Vertical");
        
        float trigger = Input.GetAxis("Trigger");

        float viewH=Input.GetAxis("ViewHorizontal");
        float viewV= Input.GetAxis("ViewVertical");
		switch(_state)
		{
		    case PlayerState.Walk:
                // In the Fly state Walk gets all zeros, which clears its `_velocity`, so it adds
                // no force in FixedUpdate.
                _fly.ApplyInputs(0, 0, trigger,0,0);
                _walk.ApplyInputs(axisH, axisV, trigger,viewH,viewV);
				break;
            case PlayerState.Fly:
                _fly.ApplyInputs(axisH, axisV, trigger, viewH, viewV);
                _walk.ApplyInputs(0, 0, 0,0,0);
				break;
		}

        // The camera gets every input whatever the state.
        _cameraController.ApplyInputs(axisH, axisV, trigger,viewH,viewV);

        bool isBomb = Input.GetButtonDown("Bomb");
	    if (isBomb)
        {
            DropPollen();
        }
        // Scales speed so 10 units per second gives 1.
        _animator.SetFloat("Speed", _rigidbody.velocity.magnitude / 10.0f);
	}
    
	void FixedUpdate () {
	    if(!_controlIsActive){ return; }
        //Apply velocity
        for (int i = 0; i < _controllers.Length; ++i)
        {
            // Forces are applied for every physics controller, not only the active one; the
            // inactive one was fed zero stick input in Update.
            if (_controllers[i].GetType().IsSubclassOf(typeof(PhysicController)))
            {
                (_controllers[i] as PhysicController).ApplyVelocity();
            }
        }
        RaycastHit hit;

        switch (_state)
        {
            case PlayerState.Walk:
                // With no hit below, the state is kept.
                if (Physics.Raycast(transform.position, -Vector3.up, out hit))
                {
                    if (hit.distance > _groundDistance)
                    {
                        ChangeState(PlayerState.Fly);
                    }
                }
                break;
            case PlayerState.Fly:
                if (Physics.Raycast(transform.position, -Vector3.up, out hit))
                {
                    if (hit.distance < _groundDistance)
                    {
                        ChangeState(PlayerState.Walk);
                    }
                }
                break;
        }


	}

    private void OnChangeState()
    {
        switch (_state)
        {
            case PlayerState.Walk:
                _animator.SetBool("OnGround", true);
                break;
            case PlayerState.Fly:
                _animator.SetBool("OnGround", false);
                break;

        }
    }

    private void ChangeState(PlayerState state)
    {
        // Set before the event and OnChangeState so both see the new state.
        _state = state;
        if (_state == PlayerState.Walk)
        {
            MyEvent.LaunchEvent(EnumEvent.COLLIDE_GROUND, this, null);
        }
        else if (_state == PlayerState.Fly)
        {
            MyEvent.LaunchEvent(EnumEvent.AIR_BLAST, this, null);
        }

        OnChangeState();
    }
    private void DropPollen()
    {
        _inventoryPollen.RemoveItems(1);
    }
    /// <summary>
    /// Counts items already held plus those in flight. Any type other than Pollen or Nectar returns
    /// false.
    /// </summary>
    public bool IsFull(PickUp pickUp)
    {
        //if its a pollen
        if (pickUp.GetType() == typeof(Pollen))
        {
            return (_inventoryPollen.CountElement() + _currentPollenAttracted) >= _inventoryPollen.GetMaxNumberElement();
        }
        else if (pickUp.GetType() == typeof(Nectar))
        {
            return (_inventoryNectar.CountElement() + _currentNectarAttracted) >= _inventoryNectar.GetMaxNumberElement();
        }
        return false;
    }

    public void OnPollenAttract(MyAction ma, object o, Dictionary<string, object> d)
    {
        Pollen p = o as Pollen;
        // An attracted object may be pollen, nectar or neither; only the matching counter rises.
        if (p != null)
        {
            _currentPollenAttracted++;
        }
        Nectar n = o as Nectar;
        if (n != null)
        {
            _currentNectarAttracted++;
        }
    }

    public void OnPollenCollide(MyAction ma, object o, Dictionary<string, object> d)
    {
        Pollen p = o as Pollen;
        _inventoryPollen.AddPickUp(p);
        // Pairs with the increment in OnPollenAttract, so the in-flight count drops once the item
        // is stored.
        _currentPollenAttracted--;
    }
    public void OnNectarCollide(MyAction ma, object o, Dictionary<string, object> d)
    {
        Nectar n = o as Nectar;
        _inventoryNectar.AddPickUp(n);
        _currentNectarAttracted--;
    }

    public void OnEnterHive(MyAction ma, object o, Dictionary<string, object> d)
    {
        // Only the inventories are cleared; the in-flight counters keep their values.
        _inventoryNectar.Empty();
        _inventoryPollen.Empty();
    }
}
