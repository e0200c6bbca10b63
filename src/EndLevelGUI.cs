/*
 * Builds the level-complete screen from the LevelState carried over from the finished level. Start
 * computes the score, fills the texts and their shadow copies, and hides everything at once.
 * DisplayUI then fades the texts and health hearts in, one after another. After four seconds,
 * FixedUpdate counts the shown score up to the real one. The score and a completion flag are saved
 * only when they beat the stored best.
 */
using UnityEngine;
using System.Collections;

public class EndLevelGUI: MonoBehaviour
{
	public GUIText completedText, scoreText, artifactsText, completedText_shadow, scoreText_shadow, artifactsText_shadow;
	public GUITexture heart1, heart2, heart3;
	
	private LevelState levelState;
	private float opacInc = 0.02f;
	private float t1Opacity, t2Opacity, t3Opacity;
	private bool needScoreDisplay;
	private int score, scoreOnUI;
	
	private void Start()
	{
		levelState = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();
		// For example, totalSeconds 120 and remainingSeconds 90 give 30 elapsed seconds, shown as
		// 00:30 by the zero padding below.
		int elapsedSeconds = levelState.totalSeconds - levelState.remainingSeconds;
		int mins = elapsedSeconds / 60;
		int sec = elapsedSeconds % 60;
		
		// Score calculation;
		float calculatedScore = 0.0f;
		// More remaning time, more score: (total - elapsedSeconds) * remaining seconds
		calculatedScore += (levelState.totalSeconds - elapsedSeconds) * levelState.remainingSeconds;
		// Because totalSeconds minus elapsedSeconds equals remainingSeconds, the first term is
		// remainingSeconds squared: 90 × 90 = 8100 in the example. With 2 health on level 3, this
		// term adds 2 × (350 + 30 × 3) = 880.
		calculatedScore += levelState.remainingHealth * (350 + elapsedSeconds * levelState.levelNumber);
		calculatedScore += levelState.artifactScore;
		calculatedScore += levelState.artifactCount * 50;
		
		// Rounded up so that the count-up in FixedUpdate and the saved value use a whole number.
		score = Mathf.CeilToInt(calculatedScore);
		completedText.text = string.Format("{4} is completed in {0}{1}:{2}{3} with...", mins < 10 ? "0" : string.Empty, mins, sec < 10 ? "0" : string.Empty, sec, levelState.levelName);
		artifactsText.text = string.Format("...and {0} artifacts found.", levelState.artifactCount > 0 ? "" + levelState.artifactCount : "no");
		scoreText.text = string.Format("<b>Score:</b> {0}", "0");
		
		completedText_shadow.text = completedText.text;
		artifactsText_shadow.text = artifactsText.text;
		scoreText_shadow.text = scoreText.text;
				
		// A zero-time fade makes every element fully transparent at once, so that DisplayUI can
		// fade each one in from nothing.
		iTween.FadeTo(completedText.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(artifactsText.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(scoreText.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(completedText_shadow.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(artifactsText_shadow.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(scoreText_shadow.gameObject, 0.0f, 0.0f);
		
		iTween.FadeTo(heart1.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(heart2.gameObject, 0.0f, 0.0f);
		iTween.FadeTo(heart3.gameObject, 0.0f, 0.0f);
		
		DisplayUI();
		StartCoroutine(Timer());
		SavePermanentData();
	}
	
	private void DisplayUI()
	{
		iTween.FadeTo(completedText.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 0));
		iTween.FadeTo(completedText_shadow.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 0));
		// There is one heart for each point of remaining health, 0 to 3, revealed in the order
		// heart2, heart1, heart3, 0.8 seconds apart.
		if(levelState.remainingHealth > 0) {
			iTween.FadeTo(heart2.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 0.8f));
		}
		if(levelState.remainingHealth > 1) {
			iTween.FadeTo(heart1.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 1.6f));
		}
		if(levelState.remainingHealth > 2) {
			iTween.FadeTo(heart3.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 2.4f));
		}
		iTween.FadeTo(artifactsText.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 3.0f));
		iTween.FadeTo(artifactsText_shadow.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 3.0f));
		iTween.FadeTo(scoreText.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 3.6f));
		iTween.FadeTo(scoreText_shadow.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easeType", "easeInSine", "delay", 3.6f));
	}
	
	private void FixedUpdate()
	{
		if(needScoreDisplay)
		{
			if(scoreOnUI < score)
			{
				// Each fixed step adds one eightieth of the score, and at least 1, so the count-up
				// takes about 80 steps; a score of 8000 rises by 100 per step. Min stops it
				// exactly on the score.
				scoreOnUI = Mathf.Min(score, scoreOnUI + Mathf.Max(1, score / 80));
				scoreText.text = string.Format("<b>Score:</b> {0}", scoreOnUI);
				scoreText_shadow.text = scoreText.text;
			} else {
				needScoreDisplay = false;
			}
		}
	}
	
	private void SavePermanentData()
	{
		PermanentData data = PermanentData.GetInstance();
		
		// With no stored score, the default is 0. A score of 0, or any score not above the stored
		// one, writes nothing.
		int oldScore = data.GetIntegerValue(string.Format("{0}_score", levelState.levelNumber), 0);
		
		if(score > oldScore)
		{
			data.SetValue(string.Format("{0}_complete", levelState.levelNumber), true, true);
			data.SetValue(string.Format("{0}_score", levelState.levelNumber), score, true);
			
			data.SaveData();
		}
	}
	
	IEnumerator Timer()
	{
		// The score text fades in from 3.6 to 4.6 seconds, so counting starts while it is still
		// appearing.
		yield return new WaitForSeconds(4.00f);
		needScoreDisplay = true;
	}
}
