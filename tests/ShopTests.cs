/*
 * Checks Shop's PlayerPrefs records: first setup unlocks Player1 alone, later setups keep the
 * saved choices, and saved changes come back when PlayerPrefs is read again from its file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void FirstSetupUnlocksPlayer1AloneAndLaterSetupsKeepTheChoices ()
	{
		Shop.setupPlayersShopForTheFirstTime ();
		Assert.Equal (new[] { 2, 1, 1, 1, 1, 1 }, Shop.getAllPlayers ().Values.ToArray ());
		Assert.Equal ("Player1", Shop.getCurrentPlayer ());

		Shop.unlockAPlayer ("Player3");
		Shop.setCurrentPlayer ("Player3");
		Shop.setupPlayersShopForTheFirstTime ();

		Assert.False (Shop.isPlayerLocked ("Player3"));
		Assert.True (Shop.isPlayerLocked ("Player4"));
		Assert.Equal ("Player3", Shop.getCurrentPlayer ());
	}

	[Fact]
	public void TheShopSurvivesAReloadOfPlayerPrefsFromItsFile ()
	{
		Shop.setupPlayersShopForTheFirstTime ();
		Shop.unlockAPlayer ("Player2");
		// Unlocking and setup's setCurrentPlayer both save at once, so both survive rereading the
		// file.
		Host.ReloadPlayerPrefs ();

		Assert.False (Shop.isPlayerLocked ("Player2"));
		Assert.Equal ("Player1", Shop.getCurrentPlayer ());
	}
}
