using UnityEngine;
using Xunit;

public class SaveMeTests : GameTest
{
	/// <summary>A round that ends over the save-me limit of 3 (by default at the first pillar), one second on.</summary>
	static GameController EndARoundOverTheLimit (string end = "hit")
	{
		GameController gc = Load ("Main");
		Run ("tap", "coin", "coin", "coin", "coin", end, "wait 1");
		Assert.NotNull (GameObject.Find ("SaveMePanel"));
		Assert.Null (GameObject.Find ("GameOverCanvas"));
		return gc;
	}

	/// <summary>Falling off the screen (wait 4) ends the round before the first pillar, at x 5.</summary>
	[Theory]
	[InlineData ("hit")]
	[InlineData ("wait 4")]
	public void AFinishedVideoResumesAtTheHitOrNextPillarsCoinAndHoldsTapsForTwoSeconds (string end)
	{
		GameController gc = EndARoundOverTheLimit (end);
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
