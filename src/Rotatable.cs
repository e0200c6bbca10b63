/*
 * Rotates its object about the world Z axis by a given angle.
 */
using UnityEngine;

public class Rotatable : MonoBehaviour {

	void Start() {
	
	}
	
	void Update () {
	
	}

	public void Rotate(float angle) {
		transform.Rotate(0, 0, angle, Space.World);
	}
}
