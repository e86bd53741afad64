/*
 * Drives the menu scene through text commands that SessionTest runs, then checks the visible
 * objects, PlayerPrefs, static engine values and the text each command printed. PlayerPrefs
 * written before a test's first Run are in place when the menu loads, because the session is only
 * created on that first call. Values written later reach the menu only through an action that
 * rereads them, or after Restart. Output from all commands in one Run call is joined, so Contains
 * matches any of them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 8: the menu scene.</summary>
public class MenuTests : SessionTest
{
	/// <summary>
	/// A null from GameObject.Find makes the GetComponent call throw, so the named object must be
	/// present when this runs.
	/// </summary>
	static Button ButtonOf (string name) => GameObject.Find (name).GetComponent<Button> ();

	[Fact]
	public void OpeningTheMenuSetsItUpEachTime ()
	{
		// These are set before the first Run so the menu starts with them; a stopped clock and
		// portrait orientation let the asserts show that opening the menu resets both.
		PlayerPrefs.SetInt ("activeJaguar", 1);
		PlayerPrefs.SetInt ("demo", 1);
		Time.timeScale = 0;
		Screen.orientation = ScreenOrientation.Portrait;
		Run ("click PlayBtn");
		Assert.Equal (ScreenOrientation.Landscape, Screen.orientation);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("demo"));
		Assert.True (ButtonOf ("JaguarBtn").interactable);
		Assert.False (ButtonOf ("LeopardBtn").interactable);

		// This is set mid-session, and the leopard button turns interactable only after the Home
		// and Play round trip, so the unlock state is read again on each opening.
		PlayerPrefs.SetInt ("activeLeopard", 1);
		Run ("click Player1Btn", "click SelectGameBtn", "click HomeBtn", "click PlayBtn");
		Assert.True (ButtonOf ("LeopardBtn").interactable);
	}

	[Fact]
	public void PlayShowsTheAnimalChoice ()
	{
		Assert.Contains ("interstitial 0", Run ("click PlayBtn"));
		Assert.True (Shown ("ChoosePlayerPnl"));
		Assert.False (Shown ("MainPanel"));
	}

	[Fact]
	public void ChoosingAnAnimalNeedsItUnlocked ()
	{
		// A locked button makes the session print a refusal instead of clicking, so the game panel
		// stays hidden.
		Assert.Contains ("JaguarBtn cannot be clicked", Run ("click PlayBtn", "click JaguarBtn"));
		Assert.False (Shown ("ChooseGame"));

		PlayerPrefs.SetInt ("activeJaguar", 1);
		// Restart drops the session so the next Run loads the menu again with the unlocked flag
		// saved.
		Restart ();
		Run ("click PlayBtn", "click JaguarBtn");
		Assert.Equal (1, PlayerPrefs.GetInt ("Player"));
		Assert.Equal ("Jaguar", GameObject.Find ("SelectGameBtn").GetComponent<Image> ().sprite.name);
		Assert.True (Shown ("ChooseGame"));
		Assert.False (Shown ("ChoosePlayerPnl"));
	}

	[Fact]
	public void BothModesOpenTheShopForTheChosenAnimal ()
	{
		PlayerPrefs.SetInt ("activeLeopard", 1);
		Run ("click PlayBtn", "click LeopardBtn", "click FreeModeBtn");
		Assert.True (QuestManager.freeModeActive);
		// The leopard opens the Animal3 skins and Player1Btn later opens the Animal1 skins, so the
		// shop follows the animal that was picked.
		Assert.True (Shown ("Animal3Skin1"));
		Assert.False (Shown ("Menu"));

		// SelectGameBtn is the other mode and turns freeModeActive back off.
		Run ("click HomeBtn", "click PlayBtn", "click Player1Btn", "click SelectGameBtn");
		Assert.False (QuestManager.freeModeActive);
		Assert.True (Shown ("Animal1Skin1"));
	}

	[Fact]
	public void DemoLoadsAsTheFirstAnimal ()
	{
		// Both keys start at 2 so the zeros asserted after the click can only come from the demo
		// button.
		PlayerPrefs.SetInt ("Player", 2);
		PlayerPrefs.SetInt ("setTexture", 2);
		Assert.Contains ("scene Loading", Run ("click DemoBtn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("demo"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Player"));
		Assert.Equal (0, PlayerPrefs.GetInt ("setTexture"));
		Assert.True (Shown ("Loading"));
	}

	[Fact]
	public void LeavingGoesThroughTheRatePanel ()
	{
		// Nothing is asserted on the hold; the printed output and the Rate panel come only with
		// the release.
		Run ("hold Escape");
		Assert.Contains ("interstitial 1", Run ("release Escape"));
		Assert.True (Shown ("Rate"));
		Assert.False (Shown ("MainPanel"));
		Run ("click RateLaterBtn");
		Assert.True (Shown ("Exit"));
		Run ("click ExitNoBtn");
		Assert.True (Shown ("MainPanel"));
		Assert.False (Shown ("Exit"));

		// ExitBtn opens the Rate panel again, and rating now returns straight to the main panel
		// rather than the exit prompt.
		Assert.Contains ("open URL https://play.google.com/store/apps/details", Run ("click ExitBtn", "click RateNowBtn"));
		Assert.True (Shown ("MainPanel"));
		Assert.False (Shown ("Rate"));
		Assert.Contains ("open URL https://play.google.com/store/apps/details", Run ("click RateUsBtn"));
		Assert.Contains ("open URL https://play.google.com/store/apps/dev", Run ("click MoreGamesBtn"));

		// EndsWith requires quit to be the last thing printed, after the Yes click.
		Assert.EndsWith ("quit\n", Run ("click ExitBtn", "click RateLaterBtn", "click ExitYesBtn"));
		Assert.True (Engine.QuitCalled);
	}

	[Fact]
	public void SoundTogglesWithItsIcon ()
	{
		// Starting at full volume makes the first click the mute.
		AudioListener.volume = 1;
		Run ("click VolumeBtn");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("Muted", GameObject.Find ("VolumeBtn").GetComponent<Image> ().sprite.name);
		Run ("click VolumeBtn");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("Sound", GameObject.Find ("VolumeBtn").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void BonusOfferOpensTheShopOrReturns ()
	{
		Run ("click BonusBtn", "click BonusCloseBtn");
		Assert.True (Shown ("MainPanel"));
		Assert.False (Shown ("BonusPnl"));
		Run ("click BonusBtn", "click BonusYesBtn");
		Assert.True (Shown ("InApp"));
		// Both BonusYesBtn and BonusNoBtn lead to InApp, and only BonusCloseBtn returns to the
		// main panel.
		Run ("click HomeBtn", "click BonusBtn", "click BonusNoBtn");
		Assert.True (Shown ("InApp"));
		Assert.False (Shown ("BonusPnl"));
	}
}
