/*
 * Opens the skin shop for the first animal with a chosen saved Score, then browses, buys, earns
 * coins and leaves it, checking PlayerPrefs and what is visible. Skin ownership is kept under keys
 * of the form AnimalNSkinM, and the asserts read 1 as owned and 0 as not owned. OpenShop is called
 * first in a test, or right after Restart, so the score it saves is read when the shop opens.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 13: the skin shop of the menu scene.</summary>
public class ShopTests : SessionTest
{
	/// <summary>
	/// The score is stored before the session exists, so it is already in place when the shop
	/// opens.
	/// </summary>
	void OpenShop (int score)
	{
		PlayerPrefs.SetInt ("Score", score);
		Run ("click PlayBtn", "click Player1Btn", "click SelectGameBtn");
	}

	[Fact]
	public void OpeningAfterAFinishedGameResetsOnce ()
	{
		// With gameEnd at 1, opening the shop zeroes the score, quest progress and bought skins,
		// forces the first skin back to owned and clears gameEnd, so the reset happens only once.
		PlayerPrefs.SetInt ("gameEnd", 1);
		PlayerPrefs.SetInt ("Player2Quest", 9);
		PlayerPrefs.SetInt ("Animal1Skin1", 0);
		PlayerPrefs.SetInt ("Animal2Skin3", 1);
		OpenShop (900);
		Assert.Equal (0, PlayerPrefs.GetInt ("Score"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Player2Quest"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Animal2Skin3"));
		Assert.Equal (0, PlayerPrefs.GetInt ("gameEnd"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Animal1Skin1"));
		Assert.True (Shown ("Animal1Skin1") && Shown ("Animal1Stats1"));
		Assert.Equal ("0", TextOf ("Score"));
		Assert.False (Shown ("BackBtn"));
		Assert.True (Shown ("NextBtn"));
	}

	[Fact]
	public void BrowsingShowsEachSkinWithItsStatsAndPrice ()
	{
		OpenShop (0);
		Run ("click NextBtn");
		Assert.True (Shown ("Animal1Skin2") && Shown ("Animal1Stats2"));
		Assert.False (Shown ("Animal1Skin1") || Shown ("Animal1Stats1"));
		// The second skin costs 500 and is not yet owned, so BuyBtn replaces ShopPlayBtn.
		Assert.Equal ("500", TextOf ("Price"));
		Assert.True (Shown ("BuyBtn") && Shown ("BackBtn") && Shown ("NextBtn"));
		Assert.False (Shown ("ShopPlayBtn"));
		Run ("click NextBtn");
		Assert.False (Shown ("NextBtn"));
		Run ("click BackBtn");
		Assert.True (Shown ("Animal1Skin2") && Shown ("Animal1Stats2"));
		Assert.False (Shown ("Animal1Skin3") || Shown ("Animal1Stats3"));
		Run ("click BackBtn");
		Assert.True (Shown ("Animal1Skin1") && Shown ("Animal1Stats1") && Shown ("ShopPlayBtn"));
		Assert.False (Shown ("BackBtn") || Shown ("BuyBtn"));
	}

	[Fact]
	public void BuyingNeedsTheScore ()
	{
		// With 600 saved, the third skin is refused and the score is left at 600. Buying the
		// second skin then leaves 600 - 500 = 100.
		OpenShop (600);
		Run ("click NextBtn", "click BuyBtn");
		Assert.True (Shown ("BuyPnl"));
		Run ("click BuyLaterBtn");
		Assert.False (Shown ("BuyPnl"));
		Run ("click NextBtn", "click BuyBtn", "click BuyYesBtn");
		Assert.Equal (0, PlayerPrefs.GetInt ("Animal1Skin3"));
		Assert.Equal (600, PlayerPrefs.GetInt ("Score"));
		Assert.True (Shown ("WatchVideoPnl"));
		// BackBtn steps from the third skin to the second before buying.
		Run ("click NoWatchBtn", "click BackBtn", "click BuyBtn", "click BuyYesBtn");
		Assert.Equal (1, PlayerPrefs.GetInt ("Animal1Skin2"));
		Assert.Equal (100, PlayerPrefs.GetInt ("Score"));
		Assert.Equal ("100", TextOf ("Score"));
		Assert.True (Shown ("ShopPlayBtn"));
		Assert.False (Shown ("BuyBtn") || Shown ("BuyPnl"));
	}

	[Fact]
	public void CoinsComeFromAWatchedVideo ()
	{
		// Only WatchBtn adds coins, 100 + 1000 = 1100, while NoWatchBtn and WatchCloseBtn leave
		// the score alone and keep the shop open.
		OpenShop (100);
		Run ("click GetCoinsBtn");
		Assert.True (Shown ("WatchVideoPnl"));
		Run ("click NoWatchBtn");
		Assert.False (Shown ("WatchVideoPnl"));
		Run ("click GetCoinsBtn", "click WatchCloseBtn");
		Assert.False (Shown ("WatchVideoPnl"));
		Assert.True (Shown ("NextBtn"));
		Run ("click GetCoinsBtn", "click WatchBtn");
		Assert.False (Shown ("WatchVideoPnl"));
		Assert.Equal (1100, PlayerPrefs.GetInt ("Score"));
		Assert.Equal ("1100", TextOf ("Score"));
	}

	[Fact]
	public void PlaySavesTheSkinAndHomeReloadsTheMenu ()
	{
		// The second skin is owned already, so ShopPlayBtn shows on it, and saving it stores
		// setTexture 1 where the first skin would store 0.
		PlayerPrefs.SetInt ("Animal1Skin2", 1);
		OpenShop (0);
		Run ("click NextBtn");
		Assert.Contains ("scene Loading", Run ("click ShopPlayBtn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("setTexture"));
		Assert.True (Shown ("Loading"));

		Restart ();
		OpenShop (0);
		Assert.Contains ("scene MainMenu", Run ("click HomeBtn"));
		Assert.True (Shown ("MainPanel"));
		Assert.False (Shown ("InApp"));
	}
}
