/*
 * Holds the settings and running counters of one level, which PlayerControl and PlayerHealth read
 * and change. Start empties the inventory, and Update signals running out of time through
 * NotificationCenter.
 */
using UnityEngine;

public class LevelState : MonoBehaviour {

	public string levelName;
	public int levelNumber;
	public int totalSeconds;
	public int remainingSeconds;
	public int totalHealth;
	public int remainingHealth;
	public int artifactCount;
	public int artifactScore;
	public string nextLevelName;

	public bool timerEnabled = true;
	public bool userControllable = true;

	void Start() {
		Inventory.GetInstance().Clear();
	}
	
	void Update() {
		// These notifications are posted on every frame while the condition holds, not once.
		if (remainingSeconds <= 0) {
			NotificationCenter.DefaultCenter.PostNotification(this, "Die");
			NotificationCenter.DefaultCenter.PostNotification(this, "FadeOutMusic");
		}
		else if (remainingSeconds <= 5) {
			NotificationCenter.DefaultCenter.PostNotification(this, "StartEndingMusic");
		}
	}
}
