/*
 * Checks single rules with small setups: the timer, how PermanentData stores and reads values,
 * level unlocking, scoring on LevelDone, Subtext captions and music fades. Parallel runs are
 * switched off for the assembly because all of these tests share the static engine, the input and
 * the one save file that Play.Scene clears.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void TimerShowsMinutesAndSecondsLeft()
	{
		Engine.Reset();
		GameObject controller = new GameObject("GameController") { tag = "GameController" };
		LevelState state = controller.AddComponent<LevelState>();
		state.totalSeconds = state.remainingSeconds = 120;
		GameObject clock = new GameObject("Timer");
		GUIText text = clock.AddComponent<GUIText>();
		clock.AddComponent<Timer>();
		// With the stub's fixed 0.02-second frames, 50 frames make exactly one second, which takes
		// 120 down to 119, shown as 01:59.
		for (int i = 0; i < 50; i++) Engine.Frame();
		Assert.Equal("01:59", text.text);
		Assert.Equal(119, state.remainingSeconds);
	}

	[Fact]
	public void PermanentDataKeepsEachStoredTypeAndSkipsWhatItCannotRead()
	{
		Play.Scene("GameOver");
		PermanentData data = PermanentData.GetInstance();
		data.SetValue("i", 3);
		data.SetValue("i", 4, false);
		data.SetValue("s", "text");
		data.SetValue("f", 1.5f);
		data.SetValue("b", true);
		data.SetValue("l", 7L);
		data.SaveData();
		// Two malformed entries follow the good ones, one with no colons and one with an extra
		// field, and the reload must skip both while keeping the rest.
		File.AppendAllText(Play.SaveFile, "broken;x:1:System.Int32:extra;");
		Play.ForgetSavedData();
		data = PermanentData.GetInstance();
		Assert.Equal(3, data.GetIntegerValue("i", -1));
		Assert.Equal("text", data.GetStringValue("s", null));
		Assert.Equal(1.5f, data.GetFloatValue("f", -1));
		Assert.True(data.GetBooleanValue("b", false));
		// The long is stored under its own type, so reading it as an integer gives the default.
		Assert.Equal(-1, data.GetIntegerValue("l", -1));
		Assert.Equal(-1, data.GetIntegerValue("x", -1));
		data.Delete("i");
		Assert.Equal(-1, data.GetIntegerValue("i", -1));
		Assert.Equal("text", data.GetStringValue("s", null));
		data.DeleteAll();
		Assert.Null(data.GetStringValue("s", null));
		// The file is held open with no sharing, so the next GetInstance cannot read it and must
		// still return an instance.
		using (new FileStream(Play.SaveFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
		{
			Play.ForgetSavedData();
			data = PermanentData.GetInstance();
		}
		data.SetValue("1_score", 10);
		data.SaveData();
		// DeleteAll did not rewrite the file, and saving from the instance made while the file was
		// locked must still keep the s entry already there.
		Assert.Contains("s:text:System.String;", File.ReadAllText(Play.SaveFile));
	}

	[Fact]
	public void LevelUnlocksWhenThePreviousIsCompleteWithEnoughScore()
	{
		Play.Scene("MenuLevelSelect");
		PermanentData data = PermanentData.GetInstance();
		// Level 2 opens after a complete level 1 with 100, and level 3 after a complete level 2
		// even with no score, since Slot2 shows 0. Level 4 stays locked with 299 from level 3, and
		// level 6 stays locked despite 900 because level 5 is not complete.
		data.SetValue("1_complete", true);
		data.SetValue("1_score", 100);
		data.SetValue("2_complete", true);
		data.SetValue("3_complete", true);
		data.SetValue("3_score", 299);
		data.SetValue("5_score", 900);
		Play.Do("wait 0.1");
		Assert.False(Play.Shown("Slot2 lock"));
		Assert.False(Play.Shown("Slot3 lock"));
		Assert.True(Play.Shown("Slot4 lock"));
		Assert.True(Play.Shown("Slot6 lock"));
		Assert.Equal("0", Play.Text("Slot2 score"));
	}

	[Theory]
	[InlineData(4000, 4810)]
	[InlineData(5000, 5000)]
	public void LevelDoneScoresTimeHealthAndArtifactsAndSavesOnlyABetterScore(int oldScore, int savedScore)
	{
		Play.Scene("LevelDone");
		PermanentData.GetInstance().SetValue("3_score", oldScore);
		LevelState state = new GameObject("GameController") { tag = "GameController" }.AddComponent<LevelState>();
		state.levelName = "Level3";
		state.levelNumber = 3;
		state.totalSeconds = 120;
		state.remainingSeconds = 60;
		state.remainingHealth = 2;
		state.artifactScore = 100;
		state.artifactCount = 1;
		Play.Do("wait 6");
		Assert.Equal("Level3 is completed in 01:00 with...", Play.Text("Completed"));
		Assert.Equal("<b>Score:</b> 4810", Play.Text("Score"));
		Assert.Equal(savedScore, PermanentData.GetInstance().GetIntegerValue("3_score", 0));
		Assert.Equal(savedScore == 4810, PermanentData.GetInstance().GetBooleanValue("3_complete", false));
	}

	[Fact]
	public void SubtextDropsASecondCaptionWhileOneShows()
	{
		Play.Scene("MenuLevelSelect");
		Play.Do("wait 0.1");
		// An empty caption does not block the next one, while "two" is dropped because "one" is
		// still showing. Once the caption hides after its second, "three" can show.
		Subtext.GetInstance().Display("", 1);
		Subtext.GetInstance().Display("one", 1);
		Subtext.GetInstance().Display("two", 1);
		Assert.Equal("one", Play.Text("Subtext"));
		Play.Do("wait 1");
		Assert.False(Play.Find("Subtext").GetComponent<GUIText>().enabled);
		Subtext.GetInstance().Display("three", 1);
		Assert.Equal("three", Play.Text("Subtext"));
	}

	[Fact]
	public void MusicFadesIntoTheEndingOnceAndFadesOut()
	{
		Play.Scene("Level1");
		AudioSource music = Play.Find("Music").GetComponent<AudioSource>();
		Play.Do("wait 0.1");
		// The ending fade takes the level clip down to about 0.4 within 0.8 s, switches to the
		// ending clip by 1.8 s and is back at 0.8 by 3.8 s. A second request changes nothing, and
		// the same holds for the fade-out.
		NotificationCenter.DefaultCenter.PostNotification(null, "StartEndingMusic");
		Play.Do("wait 0.8");
		Assert.Equal("level", music.clip.name);
		Assert.Equal(0.4f, music.volume, 1);
		Play.Do("wait 1");
		Assert.Equal("ending", music.clip.name);
		Play.Do("wait 2");
		Assert.Equal(0.8f, music.volume, 2);
		NotificationCenter.DefaultCenter.PostNotification(null, "StartEndingMusic");
		Play.Do("wait 0.2");
		Assert.Equal(0.8f, music.volume, 2);
		NotificationCenter.DefaultCenter.PostNotification(null, "FadeOutMusic");
		Play.Do("wait 2");
		Assert.Equal(0, music.volume);
		NotificationCenter.DefaultCenter.PostNotification(null, "FadeOutMusic");
		Play.Do("wait 0.2");
		Assert.Equal(0, music.volume);
	}
}
