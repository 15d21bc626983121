/*
 * Plays the game through Game.Frame, or through Engine.Frame for a shorter step, and checks the
 * scene, the score text and the static state of Application, Global and GameObject.all. xUnit
 * builds a new instance for each test, so the constructor gives every test a fresh Test2 scene
 * from Game.Load. The tests run one at a time because all that state is static and shared.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test a job of the game, each on a fresh Test2 that the start builds
public class JobsTests
{
	Transform player, enemy;

	public JobsTests()
	{
		Game.Load("Test2");
		player = Game.player.transform;
		enemy = Game.enemies[0].transform;
	}

	static void Play(string keys, int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			Game.Frame(keys);
		}
	}

	static Vector3 At(float x, float z) => new(x, 0, z);

	[Fact]
	public void MenuButtonLoadsTheGame()
	{
		Game.Load("Menu");
		Play("click 10 10");
		Assert.Null(Application.levelToLoad);
		Play("click 400 320");
		Assert.Equal("Test2", Application.levelToLoad);
	}

	[Fact]
	public void PlayerWalksRunsTurnsStopsAndPunches()
	{
		var move = player.GetComponent<MoveCharacter>();
		Play("up", 5);
		Play("shift up");
		Play("right", 10);
		// 1.4 is 5 × 0.1 × 2 plus 0.1 × 4, using the speed and speedRun from Game.Load. Turning
		// lasts 10 × 0.1 × 90 = 90 degrees, so forward points along x.
		Assert.Equal(1.4f, player.position.z, 3);
		Assert.Equal(1, player.forward.x, 3);
		Play("space", 10);
		Assert.True(move.isHitting);
		Play("", 6);
		Assert.False(move.isHitting);
	}

	[Fact]
	public void EnemyHandHurtsThePlayer()
	{
		enemy.position = At(0, 0.8f);
		Play("");
		Assert.Equal(49, Global.healthMain);
	}

	[Fact]
	public void ScoreShowsHealth()
	{
		// The first frame runs every script's Start before any Update. So this test, and the ones
		// below, check only values set after that frame.
		Global.healthMain = 0;
		Play("");
		Global.healthMain -= 1;
		Play("");
		Assert.Equal("PdV : 49", Gui_Score.newtext.text);
	}

	[Fact]
	public void NoHealthLoadsGameOver()
	{
		Play("");
		Global.healthMain = 0;
		Play("");
		Assert.Equal("GameOver", Application.levelToLoad);
	}

	[Fact]
	public void CameraStandsAtCibleAndLooksAtThePlayer()
	{
		Play("up", 5);
		var camera = GameObject.Find("Camera").transform;
		// Five walking frames put the player at z 1, so Cible is at (0, 2, -3). Looking from there
		// to the player at (0, 0, 1) gives forward.y = -2 / √20 ≈ -0.447.
		Assert.Equal(0, (camera.position - new Vector3(0, 2, -3)).magnitude, 3);
		Assert.Equal(-0.447f, camera.forward.y, 3);
	}

	[Fact]
	public void EnemiesWanderTurnFromObstaclesAndChase()
	{
		Transform wanderer = Game.enemies[1].transform, ahead = Game.enemies[2].transform;
		wanderer.position = At(20, 0);
		ahead.position = At(20, 2);
		enemy.position = At(0, 2);
		Engine.Frame(0.01f);
		Assert.Equal(0.01f, (wanderer.position - At(20, 0)).magnitude, 3);
		Assert.Equal(-0.5f, wanderer.forward.z, 3);
		Assert.True(ahead.forward.z > 0.9f);
		Play("", 20);
		Assert.InRange((player.position - enemy.position).magnitude, 0.1f, 0.7f);
		Assert.Equal(-1, enemy.forward.z, 3);
		Assert.True(enemy.Find("skeleton").GetComponent<Animation>()["attack"].enabled);
	}

	[Fact]
	public void EnemyDiesAfterFiveHitsCountsAnObjectiveAndGoes()
	{
		for (int hits = 0; hits < 5; hits++)
		{
			Assert.True(enemy.GetComponent<AI>().enabled);
			enemy.position = At(0, 0.5f);
			Play("");
			enemy.position = At(0, 10);
			Play("");
		}
		Assert.True(enemy.Find("skeleton").GetComponent<Animation>()["die"].enabled);
		Play("", 51);
		Assert.DoesNotContain(enemy.gameObject, GameObject.all);
		Assert.Equal(1, Global.currentObjectives);
	}

	[Fact]
	public void MarkerShowsOnceTheObjectivesAreMet()
	{
		var marker = Game.end.transform.GetComponent<Renderer>();
		Global.currentObjectives = Global.objective;
		Play("");
		Assert.False(marker.enabled);
		Global.currentObjectives = Global.objective;
		Play("");
		Assert.True(marker.enabled);
	}

	[Fact]
	public void EndZoneLoadsFinOnceTheObjectivesAreMet()
	{
		// OnTriggerEnter is sent only for pairs that were not touching the frame before. So the
		// player leaves the zone and comes back to enter it again.
		player.position = At(0, 20);
		Play("");
		Assert.Null(Application.levelToLoad);
		Global.currentObjectives = Global.objective;
		player.position = At(0, 0);
		Play("");
		player.position = At(0, 20);
		Play("");
		Assert.Equal("Fin", Application.levelToLoad);
	}
}
