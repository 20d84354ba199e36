/*
 * Plays rounds of Main through typed lines and checks the controller: the starting layout, a tap's
 * flight, coins, the two ways a round ends, unlocking and picking players, obstacle recycling,
 * restarting, the interstitial, the rate-us popup and particles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void ARoundStartsWithTheSavedPlayerAndLaysOutLevel1 ()
	{
		GameController gc = Load ("Main");

		Assert.Equal ("Player1", gc.currentLevel);
		Assert.Equal (new[] { true, false, false, false, false, false }, gc.playersArray.Select (p => p.activeSelf));
		Assert.All (gc.obstaclesList, o => Assert.Equal ("Obstacle(Clone)", o.name));
		// The first pillar stands at x 5 and each next one 2.5 past the previous SpawnPoint,
		// itself 1 right of its pillar, so 5, 8.5, 12 and on, at heights from -3 to 3.
		Assert.Equal (new Vector3 (5, 0, 0), gc.obstaclesList [0].transform.position);
		for (int i = 1; i < gc.obstaclesList.Count; i++) {
			Vector3 position = gc.obstaclesList [i].transform.position;
			Assert.Equal (gc.obstaclesList [i - 1].transform.FindChild ("SpawnPoint").position.x + 2.5f, position.x, 3);
			Assert.InRange (position.y, -3, 3);
		}
	}

	[Fact]
	public void ATapStartsTheFlight ()
	{
		GameController gc = Load ("Main");
		Run ("tap");

		Assert.False (gc.gameOver);
		Vector3 velocity = gc.player.GetComponent<Rigidbody> ().velocity;
		Assert.Equal (2, velocity.x);
		// A tap sets the speed and then Play steps one frame of gravity: 5 − 9.81 × 1/60 ≈ 4.836.
		Assert.Equal (5 - 9.81f * Play.frameTime, velocity.y, 3);
	}

	[Fact]
	public void ACoinRaisesTheScoreTheLevelsHighScoreAndTheCoins ()
	{
		GameController gc = Load ("Main");
		Run ("tap", "coin", "coin");

		Assert.Equal ("2", gc.mainScoreLabel.GetComponent<Text> ().text);
		Assert.Equal (2, PlayerPrefs.GetInt ("HighScoreForPlayer1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("TotalCoins"));
	}

	[Theory]
	[InlineData ("hit")]
	[InlineData ("wait 2")]
	public void AHitOrFallingOffTheScreenEndsTheRound (string ending)
	{
		GameController gc = Load ("Main");
		// "wait 2" is 120 frames with no tap, enough to fall off the screen; either way the score
		// of 1 is reported and the menu appears only a second later.
		Run ("tap", "coin", ending);

		Assert.True (gc.gameOver);
		Assert.Contains ("Score 1 reported to level1", log.ToString ());
		Assert.Null (GameObject.Find ("GameOverCanvas"));
		Run ("wait 1");
		Assert.NotNull (GameObject.Find ("GameOverCanvas"));
	}

	[Fact]
	public void ReachingThePointsForTheNextLevelUnlocksItsPlayer ()
	{
		GameController gc = Load ("Main");
		// Five coins reach the five points that open the next level.
		Run ("tap", "coin", "coin", "coin", "coin", "coin");

		Assert.False (Shop.isPlayerLocked ("Player2"));
		Assert.Equal ("Player2", gc.shopPlayerButtons [1].GetComponent<Image> ().sprite.name);
		Assert.NotNull (GameObject.Find ("LevelUnlockedText"));
	}

	[Fact]
	public void PickingAnUnlockedPlayerSwitchesTheLevelAndALockedOneDoesNot ()
	{
		Shop.setupPlayersShopForTheFirstTime ();
		Shop.unlockAPlayer ("Player2");
		GameController gc = Load ("Main");

		// Player3 is still locked, so its click changes nothing; the shop must be opened first for
		// its buttons to be found.
		Run ("click Shop", "click Player3");
		Assert.Equal ("Player1", gc.currentLevel);
		Run ("click Player2");
		Assert.Equal ("Player2", gc.currentLevel);
		Assert.Equal ("Player2", Shop.getCurrentPlayer ());
		Assert.Equal (new[] { false, true, false, false, false, false }, gc.playersArray.Select (p => p.activeSelf));
		Assert.Null (GameObject.Find ("ShopPanel"));
	}

	[Theory]
	[InlineData ("Player1", 2.5f)]
	[InlineData ("Player6", 0.5f)]
	public void TheQueueHoldsSpawnedObstaclesAndAPassedOneMovesPastTheLast (string player, float spacing)
	{
		Shop.setupPlayersShopForTheFirstTime ();
		Shop.unlockAPlayer (player);
		Shop.setCurrentPlayer (player);
		GameController gc = Load ("Main");
		List<GameObject> queue = player == "Player6" ? gc.bossObstaclesList : gc.obstaclesList;

		Assert.All (queue, o => Assert.EndsWith ("(Clone)", o.name));
		Assert.Equal (new Vector3 (5, 0, 0), queue [0].transform.position);
		GameObject first = queue [0];
		float lastSpawnPointX = queue [^1].transform.FindChild ("SpawnPoint").position.x;
		Run ("pass");
		Assert.Same (first, queue [^1]);
		// The passed pillar moves 2.5 past the last SpawnPoint, or 0.5 on the boss level Player6.
		Assert.Equal (lastSpawnPointX + spacing, first.transform.position.x, 3);
	}

	[Fact]
	public void RestartReloadsMainWithAControllerThatWorks ()
	{
		// Rated already: the rate-us popup would hold taps on this second start.
		PlayerPrefs.SetInt ("NumberOfLevelPlayedToShowRateUs", -5);
		GameController old = Load ("Main");
		Run ("tap", "hit", "wait 1", "click Restart", "wait 0");
		GameController gc = GameController.instance;

		// Unity's overloaded == reports the destroyed old controller as null, while NotSame
		// compares references.
		Assert.True (old == null);
		Assert.NotSame (old, gc);
		Run ("tap");
		Assert.False (gc.gameOver);
	}

	[Fact]
	public void AnInterstitialIsRequestedOnEveryThirdLoadAndShownWithTheGameOverMenu ()
	{
		Load ("Main");
		Run ("tap", "hit", "wait 1");
		Assert.DoesNotContain ("Interstitial", log.ToString ());

		// Two more loads make the third; the count carries over between loads, so this round shows
		// the interstitial.
		Load ("Main");
		Load ("Main");
		Run ("tap", "hit", "wait 1");
		Assert.Contains ("Interstitial ca-app-pub-0000000000000000/0000000000 shown", log.ToString ());
	}

	[Fact]
	public void TheRateUsPopupShowsOnTheSecondStartAndNeverStopsIt ()
	{
		Load ("Main");
		Assert.Null (GameObject.Find ("RateUsPopup"));

		GameController gc = Load ("Main");
		Assert.NotNull (GameObject.Find ("RateUsPopup"));
		// Taps are held while the popup is up; Never closes it and, as the third load shows, keeps
		// it from coming back.
		Assert.False (gc.canTap);
		Run ("wait 1.1", "click Never", "wait 1.1");
		Assert.Null (GameObject.Find ("RateUsPopup"));
		Assert.True (gc.canTap);

		Load ("Main");
		Assert.Null (GameObject.Find ("RateUsPopup"));
	}

	[Fact]
	public void AParticleIsGoneAfterTwoSecondsAndNotBefore ()
	{
		Load ("Main");
		// The tap's frame plus 1.9 seconds is still short of two seconds; 0.2 more passes it.
		Run ("tap", "wait 1.9");
		Assert.NotNull (GameObject.Find ("TapParticle(Clone)"));
		Run ("wait 0.2");
		Assert.Null (GameObject.Find ("TapParticle(Clone)"));
	}
}
