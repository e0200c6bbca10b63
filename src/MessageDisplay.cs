/*
 * Shows a subtitle message when the player enters this trigger, only the first time unless
 * displayOnce is cleared.
 */
using UnityEngine;

public class MessageDisplay : MonoBehaviour {
	
	private bool displayed = false;

	public float time = 1.5f;
	public string message = string.Empty;
	public bool displayOnce = true;
	
	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Player")) {

			if (displayed && displayOnce)
				return;

			Subtext.GetInstance().Display(message, time);
			displayed = true;
		}
	}
}
