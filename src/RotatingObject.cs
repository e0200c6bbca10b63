/*
 * Each physics step, spins its object by rate degrees about a world axis built from the enabled
 * flags.
 */
using UnityEngine;

public class RotatingObject : MonoBehaviour {
	
	public bool rotateX;
	public bool rotateY;
	public bool rotateZ;
	public float rate = 1;
	public bool reverse;
	
	private void FixedUpdate() {
		// Reverse negates every enabled component, so the spin runs the other way.
		int sign = reverse ? -1 : 1;
		gameObject.transform.Rotate(new Vector3(rotateX ? sign : 0, rotateY ? sign : 0, rotateZ ? sign : 0),
		                            rate, Space.World);
	}
}
