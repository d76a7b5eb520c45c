using UnityEngine;
using Xunit;

// Each job of the game, played through the example's scene as a player types it.
public class GameTests {
	readonly Scene scene = new Scene();
	readonly StringWriter output = new StringWriter();

	public GameTests(){ Console.SetOut(output); }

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
		Assert.Equal("GameStartHUD | Tempo: 1 Distancia: 0 | runner 0.00 0.00 -2.00 gameStart | gordao", Play("60", "10 Horizontal=1"));
		Assert.Equal("Tempo: 0 Distancia: 0 | runner 0.00 0.00 0.00 | gordao", Play("Start"));
		Assert.Equal("(the music plays)\n", output.ToString());
	}

	[Fact]
	public void RunnerRunsAndTheHudCounts_StartIsIgnoredMeanwhile(){
		Assert.Equal("Tempo: 2 Distancia: 10 | runner 11.00 0.00 0.00 gameStart | gordao", Play("Start", "105"));
		Assert.Equal("Tempo: 2 Distancia: 10 | runner 11.20 0.00 0.00 gameStart | gordao", Play("Start"));
		Assert.Single(output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}
}
