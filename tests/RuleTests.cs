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
		for (int i = 0; i < 50; i++) Engine.Frame();
		Assert.Equal("01:59", text.text);
		Assert.Equal(119, state.remainingSeconds);
	}
}
