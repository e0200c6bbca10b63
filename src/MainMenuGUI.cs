/*
 * Logs device details at start and, on any mouse release, keeps the menu music alive and fades to
 * the level select scene.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour {

	void Start() {
		Debug.Log("UID: " + SystemInfo.deviceUniqueIdentifier);
		Debug.Log("OS: " + SystemInfo.operatingSystem);
	}

	void Update () {
		if (Input.GetMouseButtonUp(0)) {
			DontDestroyOnLoad(GameObject.FindGameObjectWithTag("MenuMusic"));
			AutoFade.LoadLevel("MenuLevelSelect", 0.1f, 0.1f, Color.black);
		}
	}
}
