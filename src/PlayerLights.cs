/*
 * Flickers the player's lights each frame with random rotation and intensity, and fades them out
 * after TurnOff.
 */
using UnityEngine;

public class PlayerLights : MonoBehaviour {

	public Light[] lights;
	public bool turnedOff = false;

	void Update() {
		foreach (Light light in lights) {

			light.transform.Rotate(new Vector3(0, Random.Range(0.1f, 0.8f), Random.Range(0.1f, 0.8f)) );

			if (!turnedOff) {
				// Intensity wanders by up to 0.2 per frame and is held between 5.5 and 7.5.
				light.intensity = Mathf.Min( Mathf.Max(5.5f, light.intensity + Random.Range(-0.2f, 0.2f)), 7.5f );
			}
			else {
				light.intensity = Mathf.Max(light.intensity - 0.05f, 0.0f);
			}
		}
	}

	public void TurnOff() {
		turnedOff = true;
	}
}
