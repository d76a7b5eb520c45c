/*
 * Plays the game's jobs through Scene the way lines are typed and checks the screen summaries.
 * xUnit makes a new instance per test, so each test gets a fresh Scene, whose constructor empties
 * the shared world. Console output is caught in a StringWriter so that the music message and other
 * printed lines can be counted.
 */
using UnityEngine;
using Xunit;

// Each job of the game, played through the example's scene as a player types it.
public class GameTests {
	readonly Scene scene = new Scene();
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Console.SetOut is process-wide, so everything printed during the test lands in output.
	/// </summary>
	public GameTests(){ Console.SetOut(output); }

	/// <summary>
	/// Only the screen after the last line is returned, and the earlier ones are dropped.
	/// </summary>
	string Play(params string[] lines){
		string screen = null;
		foreach(string line in lines) screen = scene.Play(line);
		return screen;
	}

	[Fact]
	public void TitleScreenShowsOnlyTheStartHud(){
		Assert.Equal("GameStartHUD | runner 0.00 0.00 0.00 | gordao", Play(""));
	}

	[Fact]
	public void StartPlaysTheMusicAndResetsTheRunner(){
		// "60" runs sixty frames with no input, then "10 Horizontal=1" holds the axis for ten
		// frames.
		Assert.Equal("GameStartHUD | Tempo: 1 Distancia: 0 | runner 0.00 0.00 -2.00 gameStart | gordao", Play("60", "10 Horizontal=1"));
		Assert.Equal("Tempo: 0 Distancia: 0 | runner 0.00 0.00 0.00 | gordao", Play("Start"));
		// Exactly one music message means only the Start line printed anything.
		Assert.Equal("(the music plays)\n", output.ToString());
	}

	[Fact]
	public void RunnerRunsAndTheHudCounts_StartIsIgnoredMeanwhile(){
		Assert.Equal("Tempo: 2 Distancia: 10 | runner 11.00 0.00 0.00 gameStart | gordao", Play("Start", "105"));
		Assert.Equal("Tempo: 2 Distancia: 10 | runner 11.20 0.00 0.00 gameStart | gordao", Play("Start"));
		// A single printed line shows that the second Start did not play the music again.
		Assert.Single(output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void JumpRisesAndLandsRunning(){
		Assert.EndsWith("0.11 0.00 gameStart pulandoUp | gordao", Play("Start", "60", "Jump"));
		Assert.EndsWith("0.00 0.00 gameStart | gordao", Play("60"));
		Assert.EndsWith("gameStart pulandoUp | gordao", Play("Vertical=1"));
	}

	[Fact]
	public void LaneChangesStopAtTheOuterLanes(){
		Play("Start", "60");
		Assert.EndsWith("0.00 2.00 gameStart | gordao", Play("20 Horizontal=-1"));
		Assert.EndsWith("0.00 -2.00 gameStart | gordao", Play("30 Horizontal=1"));
	}

	[Fact]
	public void CrouchSwapsTheColliders(){
		Assert.EndsWith("gameStart agachado | gordao", Play("Start", "60", "Vertical=-1"));
		// Single throws unless exactly one active object named crouch-collider holds a
		// BoxCollider.
		GameObject crouch = UnityEngine.Object.FindObjectsOfType<BoxCollider>().Single(c => c.gameObject.name == "crouch-collider").gameObject;
		Assert.Equal((8, 0), (scene.runner.layer, crouch.layer));
		Assert.EndsWith("gameStart | gordao", Play(""));
		Assert.Equal((0, 8), (scene.runner.layer, crouch.layer));
	}

	[Fact]
	public void ObstacleEndsTheRunThenStartTwiceBeginsAFreshOne(){
		// The hit word sends one collision, on the only frame of its line.
		Assert.Equal("runner 2.00 0.00 0.00 gameStart caindo | gordao", Play("Start", "60", "hit=Obstacle", "50"));
		Assert.Equal("GameOverHUD | runner 2.00 0.00 0.00 gameStart caindo | gordao", Play("2"));
		Assert.Equal("GameStartHUD | runner 2.00 0.00 0.00 gameStart caindo | gordao", Play("Start"));
		Assert.Equal("Tempo: 0 Distancia: 0 | runner 0.00 0.00 0.00 | gordao", Play("Start"));
		// This counts every line printed during the whole test.
		Assert.Equal(3, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
	}

	[Fact]
	public void GoalWinsAndOtherTriggersDoNothing(){
		Assert.EndsWith("2.20 0.00 0.00 gameStart | gordao", Play("Start", "60", "enter=Coin"));
		Assert.Equal("runner 2.20 0.00 0.00 gameStart gameWin | gordao", Play("enter=GameWin", "151"));
		Assert.Equal("GameWinHUD | runner 2.20 0.00 0.00 gameStart gameWin | gordao", Play(""));
		Assert.StartsWith("GameStartHUD | runner", Play("Start"));
	}

	[Fact]
	public void GordaoPlaysOnlyOnceSeenAndGameStartResetsHim(){
		// Three hundred frames without Start leave Gordao without tocar.
		Assert.EndsWith("| gordao", Play("300"));
		Assert.EndsWith("| gordao tocar", Play("Start", "200"));
		Assert.EndsWith("| gordao", Play("hit=Obstacle", "60", "Start", "Start"));
	}
}
