/*
 * Sells capacity upgrades for the pollen and nectar inventories, paid from GameManager's nectar
 * stock. Each purchase charges the price listed at the current level, raises the level and grows
 * the matching inventory, capped by its slot count.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour 
{
	public static ShopManager instance;

	[Header("Data")]
	public Player player;
	private int currentLevelPollen;
	private int currentLevelNectar;

	[Header("Level")]
	public int levelMaxPollen = 4;
	public int addByLevelPollen = 3;
	public int levelMaxNectar = 4;
	public int addByLevelNectar = 2;

	[Header("Price")]
	public int[] listPricePollen = new int[4];
	public int[] listPriceNectar = new int[4];


	void Awake()
	{
		instance = this;
	}

	public void BuyPollen()
	{
		// With levelMaxPollen 4, buying works from levels 0, 1 and 2. Level 3 is the highest
		// reached, and listPricePollen[3] is never charged.
		if (currentLevelPollen + 1 < levelMaxPollen && GameManager.instance.GetStockNectar () >= listPricePollen[currentLevelPollen]) 
		{
			GameManager.instance.RemoveStockNectar (listPricePollen[currentLevelPollen]);
			currentLevelPollen++;
			UpInventory (player._inventoryPollen, addByLevelPollen);
			MyEvent.LaunchEvent (EnumEvent.BUY_UP_POLLEN, this, null);
		}
	}

	public void BuyNectar()
	{
		if (currentLevelNectar + 1 < levelMaxNectar && GameManager.instance.GetStockNectar () >= listPriceNectar[currentLevelNectar]) 
		{
			GameManager.instance.RemoveStockNectar (listPriceNectar[currentLevelNectar]);
			currentLevelNectar++;
			UpInventory (player._inventoryNectar, addByLevelNectar);
			MyEvent.LaunchEvent (EnumEvent.BUY_UP_NECTAR, this, null);
		}
	}

	void UpInventory(Inventory inventory, int numberUp)
	{
		for (int i = 0; i < numberUp; i++) 
		{
			// Each step is clamped to the inventory's slot count, so steps past it do nothing.
			inventory.UpQuantity ();
		}
	}

	public int GetLevelPollen()
	{
		return currentLevelPollen;
	}

	public int GetLevelNectar()
	{
		return currentLevelNectar;
	}

	public int GetPriceNectar()
	{
		// At the top level this still reads the price array at that index, so the array needs an
		// entry there.
		return listPriceNectar [currentLevelNectar];
	}

	public int GetPricePollen()
	{
		return listPricePollen [currentLevelPollen];
	}
}
