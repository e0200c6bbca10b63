/*
 * Stretches a GUIText or GUITexture vertically so its proportions on screen follow the screen's
 * aspect ratio.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour {
	GUIText guiText;
	GUITexture guiTexture;
	bool initialized = false;
	bool scaled = false;
	
	void Start() {
		guiText = GetComponent<GUIText>();
		guiTexture = GetComponent<GUITexture>();
		
		// If neither component is present, initialized stays false and Update does nothing.
		if (guiText == null && guiTexture == null) {
			Debug.Log("No GUIText or GUITexture components are found.");
			return;
		}

		initialized = true;
	}

	void Update () {
		if (!initialized || scaled)
			return;

		// Each frame the y scale is recomputed from the x scale, which is never changed, so
		// repeated runs don't build on each other.
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		if (guiText != null) {
			// For example, x scale 0.1 on a 1600x900 screen gives y about 0.178.
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x * screenWidth / screenHeight, transform.localScale.z);
		}
		
		if (guiTexture != null) {
			float originalWidth = transform.guiTexture.texture.width;
			float originalHeight = transform.guiTexture.texture.height;
			// The result is also divided by the texture's aspect ratio. A 200x100 texture under
			// the same numbers gets y about 0.089.
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x * screenWidth / screenHeight / (originalWidth / originalHeight), transform.localScale.z);
		}
	}
}
