/*
 * Moves this object along its local x axis and fades its material each physics step, destroying it
 * once it leaves the playable zone.
 */
using UnityEngine;

public class MirrorShine : MonoBehaviour {
	public bool canDestroyStuckedItem		= false;
	public bool interactable				= false;
	
	void FixedUpdate() {
		transform.Translate(0.08f, 0, 0);
		// Alpha drops by 0.001 per step, so from 1 it reaches 0 after 1000 steps.
		renderer.material.SetColor("_Color", new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, renderer.material.color.a - 0.001f));
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag.Equals("Playable Zone")) {
			GameObject.Destroy(gameObject);
		}
		else if (!interactable && other.tag.Equals("Tool")) {
			interactable = true;
		}
	}
}
