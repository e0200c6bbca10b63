/*
 * Bobs its object vertically with iTween, after an optional first delay. It moves by increment
 * over time seconds, moves back in 60% of that time, then waits before the next cycle.
 */
using UnityEngine;
using System.Collections;

public class VerticallyMovingObject : MonoBehaviour {

	public bool reverse;
	public float increment;
	public float time = 1;
	public float firstTimeDelay;
	public float waitModifier = 2;
	private bool initDelay;

	private bool canUpdate = true;
	
	private void FixedUpdate() {
		if (firstTimeDelay > 0) {
			initDelay = false;
			firstTimeDelay -= Time.deltaTime;
		} else {
			initDelay = true;
		}

		if (canUpdate && initDelay) {
			// With reverse set, the first move goes down and the return goes up.
			iTween.MoveBy(gameObject, iTween.Hash(
				"y", reverse ? -increment : increment,
				"time", time,
				"easeType", iTween.EaseType.easeInOutSine));
			// This blocks new moves until ReturnBack finishes.
			canUpdate = false;
			StartCoroutine(ReturnBack());
		}
	}

	private IEnumerator ReturnBack() {
		yield return new WaitForSeconds(time);

		iTween.MoveBy(gameObject, iTween.Hash(
			"y", reverse ? increment : -increment,
			"time", time * 0.6f,
			"easeType", iTween.EaseType.easeInOutSine));

		// The wait starts as the return move begins. With time 1 and waitModifier 2, the next
		// cycle starts 3 seconds after the first move.
		yield return new WaitForSeconds(time * waitModifier);
		
		canUpdate = true;
	}
}
