/*
 * Handles an interactable map that loops along the path named "Path". Each Do call toggles a
 * zoomed-out overview. On opening, it tweens the main camera's size out by maxZoomOut, turns on a
 * light under the camera, stops the player, and pauses input and the timer. On closing, all of
 * this is undone. A 1.3-second lockout keeps a toggle from starting while the 0.8-second zoom
 * tween is still running.
 */
using UnityEngine;
using System.Collections;

public class Map: ActionHolder
{
	private LevelState levelState;
	private bool canInteract = true;
	public float maxZoomOut;
	private bool displayed;
	
	private float camZoomOut;
	private float camDefaultSize;
	private Rigidbody player;
	private GameObject cameraLight;
	
	private void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Path"), "time", 2, "looptype", iTween.LoopType.loop, "orienttopath", false, "easetype", iTween.EaseType.easeInOutSine));
		levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
		camDefaultSize = Camera.main.orthographicSize;
		Transform[] transforms = Camera.main.GetComponentsInChildren<Transform>(true);
		// GetComponentsInChildren with true includes inactive objects. Index 0 is the camera
		// itself, so this is its first child, the light.
		cameraLight = transforms[1].gameObject;
	}
	
	public override void Do(object param)
	{
		if(!canInteract)
		{
			return;
		}
		
		if(!displayed)
		{
			camDefaultSize = Camera.main.orthographicSize;
			ZoomTo(maxZoomOut);
			cameraLight.SetActive(true);
			player.velocity = Vector3.zero;
		} else {
			ZoomTo(0);
			cameraLight.SetActive(false);
		}
		
		// These use displayed before it flips, so they become false when the map opens and true
		// when it closes.
		levelState.userControllable = displayed;
		levelState.timerEnabled = displayed;
		displayed = !displayed;
		
		canInteract = false;
		StartCoroutine(Timer());
	}
	
	private void ZoomTo(float to)
	{
		// Tweens the zoom offset from its current value, so a new zoom continues smoothly from
		// wherever the camera already is.
		iTween.ValueTo(gameObject, iTween.Hash("from", camZoomOut, "to", to, "time", 0.8f, "onupdatetarget", gameObject, "onupdate", "TweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInOutSine));
	}
	
	private void TweenOnUpdateCallBack(float newValue)
	{
		camZoomOut = newValue;
		Camera.main.orthographicSize = camDefaultSize + camZoomOut;
		// Light intensity follows the zoom offset; with maxZoomOut 10 and an offset of 5, it is
		// 0.25, rising to 0.5 when fully out.
		cameraLight.GetComponent<Light>().intensity = (newValue / maxZoomOut) * 0.5f;
	}
	
	IEnumerator Timer()
	{
		yield return new WaitForSeconds(1.30f);
		canInteract = true;
	}
}
