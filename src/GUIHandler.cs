using UnityEngine;

/// <summary>
/// In game GUI handler. Mostly for pausing and other things.
/// </summary>
public class GUIHandler: MonoBehaviour
{
	public static bool guiOn = true;
	
	void Start()
	{
		// Both tagged objects must be active at start, since FindGameObjectWithTag skips inactive
		// ones.
		GameObject.FindGameObjectWithTag("Buttons").SetActive(true);
		GameObject.FindGameObjectWithTag("Standalone UI").SetActive(false);
	}
}
