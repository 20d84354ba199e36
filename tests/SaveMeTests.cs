using UnityEngine;
using Xunit;

public class SaveMeTests : GameTest
{
	/// <summary>A round that ends at the first pillar over the save-me limit of 3, one second on.</summary>
	static GameController EndARoundOverTheLimit ()
	{
		GameController gc = Load ("Main");
		Run ("tap", "coin", "coin", "coin", "coin", "hit", "wait 1");
		Assert.NotNull (GameObject.Find ("SaveMePanel"));
		Assert.Null (GameObject.Find ("GameOverCanvas"));
		return gc;
	}

	[Fact]
	public void AFinishedVideoResumesAtTheHitPillarsCoinAndHoldsTapsForTwoSeconds ()
	{
		GameController gc = EndARoundOverTheLimit ();
		Transform coin = gc.obstaclesList [0].transform.FindChild ("Coin");
		Run ("click WatchVideo");

		Assert.Null (GameObject.Find ("SaveMePanel"));
		Assert.Equal (coin.position, gc.player.transform.position);
		Assert.False (coin.gameObject.activeSelf);
		Run ("tap");
		Assert.True (gc.gameOver);
		Run ("wait 2", "tap");
		Assert.False (gc.gameOver);
	}

	[Theory]
	[InlineData ("video finished", "click NoThanks")]
	[InlineData ("video skipped", "click WatchVideo")]
	public void RefusingTheContinueLeadsToTheGameOverMenu (string video, string refusal)
	{
		EndARoundOverTheLimit ();
		Run (video, refusal, "wait 1");

		Assert.NotNull (GameObject.Find ("GameOverCanvas"));
		Assert.Null (GameObject.Find ("SaveMePanel"));
	}
}
