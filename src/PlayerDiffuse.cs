using UnityEngine;

/// <summary>
/// Sends a copy of the Diffusable object toward a tap and hides the original. After maxTimer
/// seconds the copy returns to the player.
/// </summary>
public class PlayerDiffuse : MonoBehaviour {

	private GameObject diffusableObj;

	private GameObject copy;

	private bool isReturning;
	private bool isDiffused;

	public int playerHealth = 4;

	private float diffuseTimer;
	public float maxTimer = 3;
	public float collisionOffset = 0.3f;

	void Start() {
		diffusableObj = GameObject.FindGameObjectWithTag("Diffusable");
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0) && !gameObject.GetComponent<PlayerControl>().IsAnyControlButtonClicked() && !isDiffused && diffuseTimer == 0) {

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// The target is 40 units along the tap ray from the camera.
			Vector3 targetPos = ray.origin + ray.direction * 40;

			copy = (GameObject) Instantiate(diffusableObj, gameObject.transform.position, Quaternion.identity);
			diffusableObj.SetActive(false);
			iTween.MoveTo(copy, targetPos, 5f);
			isDiffused = true;
			// A nonzero start keeps the launch check (diffuseTimer == 0) false until the copy has
			// returned.
			diffuseTimer = 0.1f;
		}

		// Reissued every frame until the copy is back, so the copy chases the player's current
		// position.
		if (diffuseTimer >= maxTimer) {
			isReturning = true;
			iTween.MoveTo(copy, gameObject.transform.position, 1.1f);
		}

		if (isReturning) {
			// The copy counts as back when it is within collisionOffset of the player in x and y.
			// z is ignored.
			if (new Rect(gameObject.transform.position.x - collisionOffset, gameObject.transform.position.y - collisionOffset, collisionOffset * 2, collisionOffset * 2).Contains(copy.transform.position)) {
				isReturning = false;
				isDiffused = false;
			}
		}

		// This also runs every frame while idle, keeping the timer at 0 and the original active.
		if (!isDiffused && !isReturning) {
			diffuseTimer = 0;			
			Destroy(copy);
			diffusableObj.SetActive(true);
		}

		if (isDiffused) {
			diffuseTimer += Time.deltaTime;
		}
	}
}
