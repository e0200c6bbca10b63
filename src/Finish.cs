/*
 * Ends the level when the player enters this trigger. It stops the timer, records the artifact
 * count, turns off the player's lights, shrinks the player to nothing and blocks input. After one
 * second it loads the LevelDone scene.
 */
using UnityEngine;
using System.Collections;

public class Finish: MonoBehaviour
{
	private LevelState levelState;
	private GameObject player;

	// Use this for initialization
	void Start() 
	{
		levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			levelState.timerEnabled = false;
			levelState.artifactCount = Inventory.GetInstance().Count(InventoryItem.ItemType.Artifact);
			player = other.gameObject;
			player.GetComponent<PlayerLights>().TurnOff();
			iTween.ScaleBy(player, Vector3.zero, 1.0f);
			StartCoroutine(Timer());
			
			levelState.userControllable = false;
		}
	}
	
	IEnumerator Timer()
	{
		player.rigidbody.isKinematic = true;
		yield return new WaitForSeconds(1.00f);
		
		// Keeps the LevelState alive across the scene load so that EndLevelGUI can find it there
		// by its GameController tag.
		DontDestroyOnLoad(levelState);
		AutoFade.LoadLevel("LevelDone", 1.10f, 1.10f, Color.black);
	}
}
