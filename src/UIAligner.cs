/*
 * Places its object once at start. It can centre the object on the screen along either axis, then
 * shifts it by a fraction of the screen size.
 */
using UnityEngine;

public class UIAligner : MonoBehaviour {

	public bool alignVertically = false;
	public bool alignHorizontally = false;
	public float verticalOffsetPerc = 0;
	public float horizontalOffsetPerc = 0;
	
	private void Start () {
		// Integer division, so a 1025-pixel screen gives 512.
		float x = alignHorizontally ? Screen.width/2 : transform.position.x;
		float y = alignVertically ? Screen.height/2 : transform.position.y;
		// Offsets are fractions of the screen, so 0.1 on an 800-wide screen adds 80.
		x += horizontalOffsetPerc * Screen.width;
		y += verticalOffsetPerc * Screen.height;
		transform.position = new Vector3(x, y, transform.position.z);
	}
	
	private void Update() {
		
	}
}
