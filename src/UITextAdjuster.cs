/*
 * Sets the font size in proportion to screen height, using 640 pixels as the reference, and
 * recalculates it whenever the height changes.
 */
using UnityEngine;

public class UITextAdjuster : MonoBehaviour {

	public int fontSize;
	int screenHeight;
	GUIText text;
	
	void Start () {
		text = GetComponent<GUIText>();
	}
	
	void Update () {
		if (screenHeight != Screen.height) {
			text.fontSize = GetFontSize();
			screenHeight = Screen.height;
		}
	}
	
	int GetFontSize() {
		// For example, fontSize 20 at height 1080 gives 33.75, which rounds up to 34.
		float scale = Screen.height / 640f * fontSize;
		return (int) (Mathf.Ceil(scale));
	}
}
