/*
 * Applies damage from barrier triggers, shows remaining health as up to three hearts, and runs the
 * death sequence. Each hit starts TakeDamage, which flashes the damage indicator, lowers
 * LevelState.remainingHealth and blocks further hits for 1.2 seconds. At zero health, Die stops
 * control and shrinks and moves the player away, and DieTimer then loads the game over scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	private LevelState levelState;

	private bool canTakeDamage = true;

	// Heart GUI
	public GUITexture heart1;
	public GUITexture heart2;
	public GUITexture heart3;

	public Texture2D halfTexture;

	// Damage indicator
	public GameObject damageIndicator;

	void Start() {
		levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();
		iTween.FadeTo(damageIndicator, 0, 0);
		UpdateHealthUI();
		NotificationCenter.DefaultCenter.AddObserver(this, "Die");
	}

	void OnTriggerStay(Collider other) {
		if (other.tag.Equals("Barrier")) {

			if (!canTakeDamage)
				return;
				
			// StartCoroutine runs TakeDamage up to its first yield at once, so the health check
			// below already sees the lowered value.
			StartCoroutine(TakeDamage());

			if (levelState.remainingHealth <= 0) {
				Die();
				return;
			}
		}
	}

	IEnumerator TakeDamage() {
		iTween.FadeTo(damageIndicator, iTween.Hash("alpha", 0.2f, "time", 0.3f, "easeType", "easeInSine", "delay", 0));
		iTween.FadeTo(damageIndicator, iTween.Hash("alpha", 0, "time", 0.3f, "easeType", "easeInSine", "delay", 0.3f));
		--levelState.remainingHealth;
		UpdateHealthUI();

		canTakeDamage = false;
			
		yield return new WaitForSeconds(1.2f);
		
		canTakeDamage = true;
	}

	void UpdateHealthUI() {
		// Hearts are removed from the top down: heart3 needs more than 0 health, heart2 more than
		// 1 and heart1 more than 2, so health 2 shows heart3 and heart2.
		if (levelState.remainingHealth > 0) {
			heart3.enabled = true;

			if (levelState.remainingHealth < 1) {
				heart3.texture = halfTexture;
			}
		}
		else {
			heart3.enabled = false;
		}

		if (levelState.remainingHealth > 1) {
			heart2.enabled = true;

			if (levelState.remainingHealth < 2) {
				heart2.texture = halfTexture;
			}
		}
		else {
			heart2.enabled = false;
		}

		if (levelState.remainingHealth > 2) {
			heart1.enabled = true;

			if (levelState.remainingHealth < 3) {
				heart1.texture = halfTexture;
			}
		}
		else {
			heart1.enabled = false;
		}
	}

	void Die() {
		levelState.userControllable = false;

		gameObject.GetComponent<PlayerLights>().TurnOff();
		gameObject.GetComponent<Rigidbody>().isKinematic = true;

		iTween.ScaleBy(gameObject, Vector3.zero, 0.3f);
		iTween.MoveTo(gameObject, iTween.Hash("z", 3, "time", 1.5f, "easeType", "easeInSine", "delay", 0.3f));

		StartCoroutine(DieTimer());
	}

	IEnumerator DieTimer() {
		yield return new WaitForSeconds(1.0f);

		// Keeps the LevelState object alive into the GameOver scene.
		DontDestroyOnLoad(levelState);

		AutoFade.LoadLevel("GameOver", 1.1f, 1.1f, Color.black);
	}
}
