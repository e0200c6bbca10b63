// Replacement for the third-party AutoFade script (not the original): fades a full-screen overlay to a
// color, loads the level, and fades back; a call while a fade runs is ignored.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	private static AutoFade instance;
	private bool fading;

	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (instance == null)
		{
			GameObject fader = new GameObject("AutoFade");
			DontDestroyOnLoad(fader);
			fader.transform.localPosition = new Vector3(0.5f, 0.5f);
			fader.AddComponent<GUITexture>();
			instance = fader.AddComponent<AutoFade>();
		}
		if (instance.fading) return;
		instance.fading = true;
		instance.StartCoroutine(instance.Fade(level, fadeOutTime, fadeInTime, color));
	}

	private IEnumerator Fade(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		GUITexture overlay = GetComponent<GUITexture>();
		overlay.color = color;
		for (float t = 0; t < fadeOutTime; t += Time.deltaTime)
		{
			overlay.color.a = t / fadeOutTime;
			yield return null;
		}
		overlay.color.a = 1;
		Application.LoadLevel(level);
		for (float t = 0; t < fadeInTime; t += Time.deltaTime)
		{
			overlay.color.a = 1 - t / fadeInTime;
			yield return null;
		}
		overlay.color.a = 0;
		fading = false;
	}
}
