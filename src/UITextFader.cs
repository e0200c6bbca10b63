/*
 * Fades a font's material alpha in and out after an optional delay. Depending on its flags, it
 * stops once fully visible, loops, or destroys its object once faded out.
 */
using UnityEngine;

public class UITextFader : MonoBehaviour {

	public float speed = 0.6f;
	public bool reverse = true;
	public Font fontFace;
	public float delay = 0;
	public bool loop;

	float alpha;
	float delayCounter;
	bool delayedUpdate = true;
	bool update = true;
	/// <summary>
	/// +1 fades in and -1 fades out.
	/// </summary>
	int delta = 1;
	
	void Start () {
		SetFontAlpha(0);
		if (delay > 0) {
			// The fade is held back until the delay has counted down in Update.
			delayedUpdate = false;
		}
	}
	
	void Update () {
		if (delay > 0) {
			delay -= Time.deltaTime;
		}
		if (delay <= 0) {
			delayedUpdate = true;
		}

		if (!update || !delayedUpdate) 
			return;
				
		// The direction flips when the material alpha reaches 1 or 0. The alpha field can
		// overshoot slightly before that.
		if (fontFace.material.color.a >= 1)
			delta = -1;
		else if (fontFace.material.color.a <= 0)
			delta = 1;
		
		alpha += delta * Time.deltaTime * speed;
		
		SetFontAlpha(alpha);
		// When the fade-out is complete, the object is destroyed unless loop is set.
		if (fontFace.material.color.a <= 0 && delta < 0) {
			if (!loop)
				Destroy(gameObject);
		}
		else if (delta == -1 && !reverse) {
			update = false;
		}
	}
	
	void SetFontAlpha(float alpha) {
		fontFace.material.SetColor(
			"_Color",
			new Color(fontFace.material.color.r, fontFace.material.color.g, fontFace.material.color.b, alpha));
	}
}
