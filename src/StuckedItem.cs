/*
 * Frees an item held inside this object when an object tagged Shine, whose MirrorShine allows it,
 * enters the trigger.
 */
using UnityEngine;

public class StuckedItem : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Shine") && other.GetComponent<MirrorShine>().canDestroyStuckedItem) {
			// Disabling the trigger stops a second entry from running this again.
			GetComponent<Collider>().enabled = false;			
			// Index 0 is this object itself, and indexes 1 and 2 are the next two transforms in
			// hierarchy order.
			Transform[] children = GetComponentsInChildren<Transform>(true);

			Destroy(children[1].gameObject);
			children[2].GetComponent<InventoryItem>().playerCanTake = true;
			children[2].GetComponent<Rigidbody>().isKinematic = false;
			children[2].GetComponent<Rigidbody>().WakeUp();
		}
	}
}
