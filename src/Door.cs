/*
 * Opens a door by squashing its first child almost flat when the player holds at least one key,
 * and otherwise shows a two-second hint.
 */
using UnityEngine;

public class Door: ActionHolder
{
	private bool isOpen;
	
	public override void Do(object param)
	{
		if(Inventory.GetInstance().Count(InventoryItem.ItemType.Key) > 0)
		{
			if(!isOpen)
			{
				// Index 0 is this object's own transform, so index 1 is its first child; isOpen
				// makes the squash play only once.
				Transform[] transforms = GetComponentsInChildren<Transform>();
				iTween.ScaleBy(transforms[1].gameObject, new Vector3(1.0f, 0.01f, 1.0f), 1.5f);
			}
			isOpen = true;
		} else {
			Subtext.GetInstance().Display("You need a key.", 2.0f);
		}
	}
}
