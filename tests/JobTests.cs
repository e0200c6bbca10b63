/*
 * End-to-end checks that load a scene through Play, feed it click, touch and wait commands, and
 * then read engine state, on-screen texts, shown textures and the save file. Every test starts
 * with Play.Scene or Engine.Reset, because the engine's object list, the input and the save file
 * are static and shared between tests. Play.At moves the player to a spot on the level so that its
 * trigger runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void MenuTapReachesTheSelectorWithItsMusicAndHomeReturns()
	{
		Play.Scene("Menu");
		Play.Do("click 480 320", "wait 0.5");
		Assert.Equal("MenuLevelSelect", Engine.scene);
		Assert.True(Play.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		Play.Do("click 480 64", "wait 0.5");
		Assert.Equal("Menu", Engine.scene);
		Assert.Single(Engine.objects, o => o.tag == "MenuMusic");
	}

	[Fact]
	public void SelectorLocksPagesTellsAndOpensALevel()
	{
		Play.Scene("MenuLevelSelect");
		// A few frames must run before the lock textures are read, so that the selector can set
		// them.
		Play.Do("wait 0.1");
		Assert.False(Play.Shown("Slot1 lock"));
		Assert.True(Play.Shown("Slot2 lock"));
		// Slot2 is locked in a fresh save, so tapping it only shows the requirement and the scene
		// stays the same.
		Play.Do("click 384 416");
		Assert.Equal("Requires at least 100 score in Level1 to unlock.", Play.Text("Subtext"));
		Assert.Equal("MenuLevelSelect", Engine.scene);
		// After paging forward, Slot1 holds Level9 and no Slot2 or Next is shown, so the last page
		// carries a single level.
		Play.Do("click 864 64");
		Assert.Equal("Level9", Play.Text("Slot1 level"));
		Assert.False(Play.Shown("Slot2"));
		Assert.False(Play.Shown("Next"));
		// Debug.Log writes to Console in the stub, so swapping Console.Out captures whatever
		// tapping that lone slot logs, and no logged line may contain Error.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Play.Do("click 384 416");
		Console.SetOut(console);
		Assert.DoesNotContain("Error", log.ToString());
		Play.Do("click 96 64");
		Assert.Equal("Level1", Play.Text("Slot1 level"));
		Play.Do("click 192 416", "wait 0.5");
		Assert.Equal("Level1", Engine.scene);
	}

	[Fact]
	public void SelectorWithEightLevelsHasOnePage()
	{
		Play.Scene("MenuLevelSelect");
		LevelSelectorGUI gui = Play.Find("LevelSelectorGUI").GetComponent<LevelSelectorGUI>();
		// The list is trimmed before any frame runs, so the selector must work out its pages from
		// the list at run time and show no Next.
		gui.levelList = gui.levelList.Take(8).ToArray();
		Play.Do("wait 0.1");
		Assert.False(Play.Shown("Next"));
		Play.Do("click 864 64", "click 192 416", "wait 0.5");
		Assert.Equal("Level1", Engine.scene);
	}

	[Fact]
	public void LevelStartsWithTimerEmptyInventoryMusicAndNoStandaloneUI()
	{
		// The inventory is reached through a static instance, so a key added before the load
		// checks that starting Level1 empties it.
		Inventory.GetInstance().AddItem(InventoryItem.ItemType.Key, 2);
		Play.Scene("Level1");
		Play.Do("wait 1");
		Assert.Equal("01:59", Play.Text("Timer"));
		Assert.Equal(0, Inventory.GetInstance().Count(InventoryItem.ItemType.Key));
		Assert.False(Play.Find("Standalone UI").activeSelf);
		AudioSource music = Play.Find("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("level", music.clip.name);
	}

	[Fact]
	public void PlayerWalksBothWaysAndJumpsOnlyFromTheGround()
	{
		Play.Scene("Level1");
		Play.Do("touch 240 96 30", "wait 1");
		float x = Play.Player.position.x;
		Assert.True(x > 2);
		// Touches at x 240 and x 96 must move the player in opposite directions, each by more than
		// two units in a second.
		Play.Do("touch 96 96 30", "wait 1");
		Assert.True(Play.Player.position.x < x - 2);
		Play.Do("touch 864 96 2", "wait 0.3");
		Assert.True(Play.Player.position.y > 2);
		float rising = Play.Player.GetComponent<Rigidbody>().velocity.y;
		// A second jump touch while in the air must not add upward speed, and after two seconds
		// the player is back on the ground at y 0.5.
		Play.Do("touch 864 96 2");
		Assert.True(Play.Player.GetComponent<Rigidbody>().velocity.y < rising);
		Play.Do("wait 2");
		Assert.Equal(0.5f, Play.Player.position.y, 2);
	}

	[Fact]
	public void DoorNeedsAKeyThatThePlayerPicksUp()
	{
		Play.Scene("Level1");
		Play.At(10);
		Play.Do("touch 720 96 3");
		Assert.Equal("You need a key.", Play.Text("Subtext"));
		Play.Do("wait 2");
		// The key lies at x -4, and picking it up both shows x1 and removes the Key object, after
		// which the door at x 10 lets the player walk past x 12.
		Play.At(-4);
		Assert.Equal("x1", Play.Text("Key count"));
		Assert.Null(Play.Find("Key"));
		Play.Do("wait 2");
		Play.At(10);
		Play.Do("touch 720 96 3", "wait 2", "touch 240 96 30", "wait 1");
		Assert.True(Play.Player.position.x > 12);
	}

	[Fact]
	public void ArtifactPickupAddsItsScore()
	{
		Play.Scene("Level1");
		Play.At(14);
		Assert.Equal(100, Play.State.artifactScore);
		Assert.Equal(1, Inventory.GetInstance().Count(InventoryItem.ItemType.Artifact));
		Assert.Equal("You found an artifact.", Play.Text("Subtext"));
	}

	[Fact]
	public void MessageZoneShowsItsCaptionOnce()
	{
		Play.Scene("Level1");
		Play.At(3);
		Assert.Equal("Light opens what keys cannot.", Play.Text("Subtext"));
		Play.Do("wait 2");
		// Leaving the zone and entering it again must leave the caption empty, so each message
		// zone shows its text only once.
		Play.At(0);
		Play.At(3);
		Assert.Equal("", Play.Text("Subtext"));
	}

	[Fact]
	public void BarrierTakesAHeartAtATimeUntilGameOver()
	{
		Play.Scene("Level1");
		Play.At(18);
		Assert.Equal(2, Play.State.remainingHealth);
		Assert.False(Play.Shown("heart1"));
		Assert.True(Play.Shown("heart2"));
		// Health stays at 2 for the next second and is 0 a second and a half later, so standing in
		// the barrier keeps costing hearts at intervals.
		Play.Do("wait 1");
		Assert.Equal(2, Play.State.remainingHealth);
		Play.Do("wait 1.5");
		Assert.Equal(0, Play.State.remainingHealth);
		Play.Do("wait 2.5");
		Assert.Equal("GameOver", Engine.scene);
	}

	[Fact]
	public void ValveTurnsItsBoundMirrorAndAnUnboundOneIsStuck()
	{
		Play.Scene("Level1");
		Play.At(22);
		Play.Do("touch 720 96 6");
		// For a turn about z, a quaternion's z component is the sine of half the angle, so z >
		// 0.01 means a positive turn of more than about 1.15 degrees.
		Assert.True(Play.Find("Mirror A face").transform.rotation.z > 0.01f);
		Assert.True(Play.Find("Shine").transform.rotation.z > 0.01f);
		Assert.True(Play.Find("Valve wheel").transform.rotation.z > 0.01f);
		// With its bound object cleared, the same valve must refuse to turn and show the stuck
		// message instead.
		Play.Find("Valve").GetComponent<Valve>().boundObject = null;
		Play.Do("touch 720 96 3");
		Assert.Equal("This valve is stucked.", Play.Text("Subtext"));
	}

	[Fact]
	public void MirrorShineReachesTheNextMirrorWhoseShineFreesTheStuckArtifact()
	{
		Play.Scene("Level1");
		Play.At(26);
		// Five seconds are enough for the shine to clear the blocker and for the freed artifact to
		// drop to y 0.5, where it can be picked up at x 40.
		Play.Do("touch 720 96 3", "wait 5");
		Assert.Null(Play.Find("Blocker"));
		Assert.Equal(0.5f, Play.Find("Stucked artifact").transform.position.y, 2);
		Play.At(40);
		Assert.Null(Play.Find("Stucked artifact"));
		Assert.Equal(100, Play.State.artifactScore);
	}

	[Fact]
	public void MapZoomsOutWithLightAndPausesThenCloses()
	{
		Play.Scene("Level1");
		Play.At(46);
		Play.Do("touch 720 96 3", "wait 1");
		// Opening the map must widen the view from 16 to 21, dim the map light to 0.5, and stop
		// both the timer and player control until the map is closed.
		Assert.Equal(21, Camera.main.orthographicSize, 2);
		Assert.Equal(0.5f, Play.Find("Map light").GetComponent<Light>().intensity, 2);
		Assert.False(Play.State.timerEnabled || Play.State.userControllable);
		Play.Do("wait 0.5", "touch 720 96 3", "wait 1");
		Assert.Equal(16, Camera.main.orthographicSize, 2);
		Assert.False(Play.Find("Map light").activeSelf);
		Assert.True(Play.State.timerEnabled && Play.State.userControllable);
	}

	[Fact]
	public void TapSendsOutACopyOfTheLightThatComesBack()
	{
		Play.Scene("Level1");
		Play.Do("wait 0.1", "click 700 500", "wait 1");
		Assert.False(Play.Find("Diffusable").activeSelf);
		Assert.True(Play.Find("Diffusable(Clone)").transform.position.z > 5);
		Play.Do("wait 5");
		Assert.Null(Play.Find("Diffusable(Clone)"));
		Assert.True(Play.Find("Diffusable").activeSelf);
	}

	[Fact]
	public void FallingOutEndsInGameOver()
	{
		Play.Scene("Level1");
		Play.Player.position = new Vector3(-12, 0.5f);
		Play.Do("wait 4");
		Assert.Equal("GameOver", Engine.scene);
	}

	[Fact]
	public void TimeOutPlaysTheEndingMusicThenEndsInGameOver()
	{
		Play.Scene("Level1");
		Play.State.totalSeconds = 8;
		AudioSource music = Play.Find("Music").GetComponent<AudioSource>();
		Play.Do("wait 1.5");
		Assert.Equal("level", music.clip.name);
		Assert.Equal(0.8f, music.volume, 2);
		Play.Do("wait 3");
		Assert.Equal("ending", music.clip.name);
		Play.Do("wait 6");
		Assert.Equal("GameOver", Engine.scene);
	}

	[Fact]
	public void FinishShowsTheScoreOnLevelDoneAndSavesIt()
	{
		Play.Scene("Level1");
		Play.At(14);
		Play.At(58);
		LevelState state = Play.State;
		Play.Do("wait 3");
		Assert.Equal("LevelDone", Engine.scene);
		// For example, if 100 seconds remain, elapsed is 20 and the expected score is 100·100 +
		// 3·370 + 100 + 50 = 11260.
		int elapsed = 120 - state.remainingSeconds;
		int score = (120 - elapsed) * state.remainingSeconds + 3 * (350 + elapsed) + 100 + 50;
		Play.Do("wait 6");
		Assert.Equal("<b>Score:</b> " + score, Play.Text("Score"));
		Assert.Equal("...and 1 artifacts found.", Play.Text("Artifacts"));
		// The save file stores entries as key:value:type; and the key carries the level number,
		// which is 1 here.
		Assert.Contains("1_score:" + score + ":System.Int32;", File.ReadAllText(Play.SaveFile));
		Assert.Contains("1_complete:True:System.Boolean;", File.ReadAllText(Play.SaveFile));
	}

	[Fact]
	public void ReplayNextAndBackLeaveNoStaleStateBehind()
	{
		Play.Scene("Level1");
		Play.At(58);
		Play.Do("wait 4", "click 480 96", "wait 1");
		Assert.Equal("Level2", Engine.scene);
		Assert.Equal("01:59", Play.Text("Timer"));
		Play.Player.position = new Vector3(-12, 0.5f);
		// A fall leads to GameOver, and tapping at 288 96 must replay Level2 with its name and a
		// full timer rather than leftovers from the run that failed.
		Play.Do("wait 5", "click 288 96", "wait 1");
		Assert.Equal("Level2", Play.State.levelName);
		Assert.Equal("01:59", Play.Text("Timer"));
		Play.At(58);
		Play.Do("wait 4", "click 672 96", "wait 0.5");
		Assert.Equal("Menu", Engine.scene);
		// Back on Menu, no GameController-tagged object may remain from the level.
		Assert.Null(GameObject.FindGameObjectWithTag("GameController"));
	}

	[Fact]
	public void RotatableTurnsAboutWorldZ()
	{
		// After a 90-degree turn about y, local x points along world -z. A turn about world z
		// leaves that axis unchanged, so the expected vector is (0, 0, -1). A turn about the local
		// z axis would tilt it to y = ±1 instead.
		Engine.Reset();
		Transform t = new GameObject("Rotatable").transform;
		t.Rotate(0, 90, 0);
		t.gameObject.AddComponent<Rotatable>().Rotate(90);
		Vector3 right = t.rotation * new Vector3(1, 0, 0);
		Assert.Equal(-1, right.z, 3);
		Assert.Equal(0, right.y, 3);
	}
}
