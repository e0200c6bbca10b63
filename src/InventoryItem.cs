/*
 * Makes a pickup that the player collects by touching it, through a solid collider or a trigger. A
 * key is added to the inventory and updates its count label. An artifact adds its itemScore to
 * LevelState and is added to the inventory. Either way the message is shown and the object is
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// Inventory item.
/// </summary>
public class InventoryItem: MonoBehaviour 
{
	public enum ItemType 
	{
		Key, Artifact
	}
	
	public GUIText keyCountText;
	
	public ItemType type;
	public bool playerCanTake;
	
	public int itemScore;
	
	private void OnCollisionEnter(Collision collision) 
	{
		// Sends solid collisions through the trigger handler, so pickups work with either kind of
		// collider.
		OnTriggerEnter(collision.collider);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player") && playerCanTake)
		{	
			if(type == ItemType.Key)
			{
				Subtext.GetInstance().Display("You found a key.", 1.4f);
				Inventory.GetInstance().AddItem(type, 1);
				if(keyCountText != null) {
					keyCountText.text = "x" + Inventory.GetInstance().Count(type);
				}
				Destroy(gameObject);
			} else if(type == ItemType.Artifact) {
				
				LevelState levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState> ();
				// This sum is what EndLevelGUI adds to the final score.
				levelState.artifactScore += itemScore;
				
				Subtext.GetInstance().Display("You found an artifact.", 1.4f);
				Inventory.GetInstance().AddItem(type, 1);
				Destroy(gameObject);
			}
		}
	}
}
