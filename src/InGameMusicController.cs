/*
 * Plays the level's default music, and reacts to two named notifications. StartEndingMusic fades
 * the current track down, switches to the ending clip, and fades it back up to defaultVolume.
 * FadeOutMusic fades the music to silence and cancels any ending in progress. FixedUpdate applies
 * delta to the volume once per physics step. With a delta of 0.01 and defaultVolume 1, each fade
 * takes 100 steps.
 */
using UnityEngine;

public class InGameMusicController: MonoBehaviour
{
	public AudioClip levelDefault, levelEnding;
	public float defaultVolume;
	
	public float defaultFadeOutDelta = 0.010f, defaultEndingDelta = 0.010f;
	
	private float delta;
	private bool ended, fadedOut, isEnding, isFadingOut;
	private AudioSource src;
	
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "StartEndingMusic");
		NotificationCenter.DefaultCenter.AddObserver(this, "FadeOutMusic");
		
		src = gameObject.GetComponent<AudioSource>();
		if(src != null && levelDefault != null)
		{
			src.clip = levelDefault;
			src.volume = defaultVolume;
			src.Play();
		}
	}
	
	private void FixedUpdate()
	{
		// A negative delta is the fade-down phase. Reaching zero flips delta positive and starts
		// the ending clip, which then rises until it reaches defaultVolume.
		if(isEnding && !ended)
		{
			if(delta < 0)
			{
				src.volume = Mathf.Max(src.volume + delta, 0f);
				
				if(src.volume <= 0)
				{
					delta *= -1;
					src.clip = levelEnding;
					src.Play();
				}
			} else if(delta > 0) {
				src.volume = Mathf.Min(src.volume + delta, defaultVolume);
				
				if(src.volume >= defaultVolume) 
				{
					isEnding = false;
					ended = true;
				}
			}
		}
		
		if(isFadingOut)
		{
			src.volume = Mathf.Max(src.volume + delta, 0f);
			
			if(src.volume <= 0)
			{
				isFadingOut = false;
				fadedOut = true;
			}
		}
	}
	
	private void StartEndingMusic()
	{
		// Ignores repeat requests while the ending is running or done. The volume is reset to
		// defaultVolume so the fade-down always starts from full.
		if(isEnding || ended) return;
		
		isEnding = true;
		isFadingOut = false;
		delta = -defaultEndingDelta;
		src.volume = defaultVolume;
	}
	
	private void FadeOutMusic()
	{
		// FadeOutMusic clears both ending flags, so once the fade-out finishes, the ending music
		// can be started again.
		if(isFadingOut || fadedOut) return;
		
		isFadingOut = true;
		isEnding = false;
		ended = false;
		delta = -defaultFadeOutDelta;
		src.volume = defaultVolume;
	}
}
