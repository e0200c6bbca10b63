/*
 * Counts down the level's time limit while LevelState enables the timer. It shows the time as
 * mm:ss and writes the whole seconds left back to LevelState.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    private LevelState levelState;
	private GUIText text;
	public float timerSeconds;
	
	private void Start() {
		text = GetComponent<GUIText>();
        levelState = GameObject.FindWithTag("GameController").GetComponent<LevelState>();
        timerSeconds = levelState.totalSeconds;
	}
	
	private void Update() {
        if (!levelState.timerEnabled) {
            return;
        }
		timerSeconds -= Time.deltaTime;
		// The cast applies before the division. For example, 125.7 seconds gives min 2 and sec 5,
		// which shows as "02:05".
		int min = (int)timerSeconds / 60;
		int sec = (int)timerSeconds % 60;
		text.text = string.Format("{0}{1}:{2}{3}", min < 10 ? "0" : string.Empty, min, sec < 10 ? "0" : string.Empty, sec);
        levelState.remainingSeconds = min * 60 + sec;
	}
}
