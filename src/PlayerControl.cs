/*
 * Drives the player's rigidbody from on-screen touch buttons and reacts to trigger zones. Update
 * returns early unless LevelState allows control, then checks each touch against the left, right
 * and jump buttons, changing velocity and button textures. Triggers tagged "Tool" enable the
 * action button, and a stationary touch on it while inside the trigger calls that tool's
 * ActionHolder. Leaving the playable zone posts the "Die" and "FadeOutMusic" notifications.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	
	public GUITexture	leftButton;
	public GUITexture	rightButton;
	public GUITexture	jumpButton;
	public GUITexture	actionButton;

	public Texture2D leftNormalTexture;
	public Texture2D leftClickedTexture;
	
	public Texture2D rightNormalTexture;
	public Texture2D rightClickedTexture;
	
	public Texture2D upNormalTexture;
	public Texture2D upClickedTexture;

	public AudioClip jumpAudio;

	public float accelerationModifier	= 24.0f;
	public float maxSpeed				= 0;
	public float jumpSpeed				= 0;
	
	private RaycastHit hit;

	private bool isJumping = false;
	
	private LevelState levelState;

	void Start () {
		levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();

		// Sets gravity for the whole physics scene, not just this object.
		Physics.gravity = new Vector3(0, -15.5f, 0);

		actionButton.enabled = false;
	}
	
	void Update () {
		if (!levelState.userControllable)
			return;
		
		if (Input.touches.Length <= 0)
			return;
		
		// Steering is weaker in the air: with accelerationModifier 24 and a 0.02 s frame, a step
		// adds 0.48 on the ground and 0.36 while jumping.
		float accelerationFactor = (isJumping) ? 0.75f : 1.0f;
		
		for (int i = 0; i < Input.touchCount; ++i) {
			if (leftButton.HitTest(Input.GetTouch(i).position)) {
				if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary) {					
					// The speed check comes before the step, so velocity can pass maxSpeed by up
					// to one step.
					if (rigidbody.velocity.x > -maxSpeed) {						
						rigidbody.velocity -= new Vector3(accelerationModifier * Time.deltaTime * accelerationFactor, 0, 0);
					}

					leftButton.texture = leftClickedTexture;
				}
				else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					leftButton.texture = leftNormalTexture;
				}
			}
			
			if (rightButton.HitTest(Input.GetTouch(i).position)) {
				if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary) {
					if (rigidbody.velocity.x < maxSpeed) {
						rigidbody.velocity += new Vector3(accelerationModifier * Time.deltaTime * accelerationFactor, 0, 0);
					}

					rightButton.texture = rightClickedTexture;
				}
				else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					rightButton.texture = rightNormalTexture;
				}
			}
			
			if (jumpButton.HitTest(Input.GetTouch(i).position)) {
				if (Input.GetTouch(i).phase == TouchPhase.Began) {
					jumpButton.texture = upClickedTexture;
					
					// The ray starts 0.25 below the player, so ground must lie within 1.5 units of
					// the player's position to allow a jump.
					if (Physics.Raycast(transform.position - new Vector3(0, 0.25f, 0), -Vector3.up, out hit)) {
						if (hit.distance < 1.25f) {
							rigidbody.velocity = new Vector3(rigidbody.velocity.x, jumpSpeed, 0);
							isJumping = true;
						}
					}
				}
				else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					// isJumping is cleared when the jump touch ends, not on landing.
					isJumping = false;
					jumpButton.texture = upNormalTexture;
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag.Equals("Playable Zone")) {
			NotificationCenter.DefaultCenter.PostNotification(this, "Die");
			NotificationCenter.DefaultCenter.PostNotification(this, "FadeOutMusic");
		}
		else if (other.tag.Equals("Tool")) {
			actionButton.enabled = false;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Tool")) {
			actionButton.enabled = true;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (other.tag.Equals("Tool")) {
			for (int i = 0; i < Input.touchCount; ++i) {
				if (actionButton.HitTest(Input.GetTouch(i).position)) {
					if (Input.GetTouch(i).phase == TouchPhase.Stationary) {
						// Runs on each physics step the touch stays stationary; break limits it to
						// one call per step.
						other.gameObject.GetComponent<ActionHolder>().Do("default");
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Lets other input code, such as PlayerDiffuse, ignore taps that land on a control button.
	/// </summary>
	public bool IsAnyControlButtonClicked() {
		for (int i = 0; i < Input.touchCount; ++i) {
			if (leftButton.HitTest(Input.GetTouch(i).position)
				|| rightButton.HitTest(Input.GetTouch(i).position)
				|| jumpButton.HitTest(Input.GetTouch(i).position)
				|| actionButton.HitTest(Input.GetTouch(i).position))
				return true;
		}

		return false;
	}
};
