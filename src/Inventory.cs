using System.Collections.Generic;

/// <summary>
/// What the player holds in the current level, by item type. LevelState clears it when a level starts.
/// </summary>
public class Inventory
{
	private static Inventory instance = null;
	private Dictionary<InventoryItem.ItemType, int> items = new Dictionary<InventoryItem.ItemType, int>();

	private Inventory()
	{
	}

	public static Inventory GetInstance()
	{
		if(instance == null)
		{
			instance = new Inventory();
		}
		return instance;
	}

	public void AddItem(InventoryItem.ItemType type, int count)
	{
		items[type] = Count(type) + count;
	}

	public int Count(InventoryItem.ItemType type)
	{
		int count;
		return items.TryGetValue(type, out count) ? count : 0;
	}

	public void Clear()
	{
		items.Clear();
	}
}
