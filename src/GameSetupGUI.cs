/*
 * Drives the end-of-level buttons. Each frame, Update shows the pressed texture on any button that
 * is held under the mouse. HandlePress acts when the mouse is released over a button: it replays
 * the level, moves on to the next one, or returns to the menu. Any button left unassigned is
 * skipped.
 */
using UnityEngine;

public class GameSetupGUI: MonoBehaviour
{
	public GUITexture replayButton, nextButton, backButton;
	public Texture2D replayNormalTexture, replayClickedTexture, nextNormalTexture, nextClickedTexture, backNormalTexture, backClickedTexture;
	public AudioClip clickSFX;
	
	private LevelState levelState;
	
	void Start()
	{
		levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();
	}
	
	void Update() 
	{
		// The pressed texture shows only while button 0 is held over the button; leaving the
		// button area shows the normal texture again.
		if(replayButton != null)
		{
			if(Input.GetMouseButton(0) && replayButton.HitTest(Input.mousePosition)) 
			{
				replayButton.texture = replayClickedTexture;
			} else {
				replayButton.texture = replayNormalTexture;
			}
		}
		
		if(backButton != null)
		{
			if(Input.GetMouseButton(0) && backButton.HitTest(Input.mousePosition)) 
			{
				backButton.texture = backClickedTexture;
			} else {
				backButton.texture = backNormalTexture;
			}
		}
		
		if(nextButton != null)
		{
			if(Input.GetMouseButton(0) && nextButton.HitTest(Input.mousePosition)) 
			{
				nextButton.texture = nextClickedTexture;
			} else {
				nextButton.texture = nextNormalTexture;
			}
		}
		
		// Runs after the texture swap in the same frame, so a release is acted on in the frame the
		// button returns to its normal look.
		HandlePress();
	}
	
	private void HandlePress()
	{
		// GetMouseButtonUp is true only in the frame of release, and the else-if chain handles at
		// most one button per frame.
		if(replayButton != null && Input.GetMouseButtonUp(0) && replayButton.HitTest(Input.mousePosition))
		{
			AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);
			
			// Destroys the LevelState object that was kept across scene loads, before the chosen
			// scene is loaded.
			Destroy(levelState.gameObject);
			AutoFade.LoadLevel(levelState.levelName, 0.10f, 0.10f, Color.black);
			
		} else if(nextButton != null && Input.GetMouseButtonUp(0) && nextButton.HitTest(Input.mousePosition))
		{
			AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);
			
			Destroy(levelState.gameObject);
			AutoFade.LoadLevel(levelState.nextLevelName, 0.10f, 0.10f, Color.black);
		} else if(backButton != null && Input.GetMouseButtonUp(0) && backButton.HitTest(Input.mousePosition))
		{
			AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);
			
			Destroy(levelState.gameObject);
			AutoFade.LoadLevel("Menu", 0.10f, 0.10f, Color.black);
		}
	}
}
