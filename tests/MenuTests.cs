using UnityEngine;
using Xunit;

// The game's state is static, as in the engine: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Jobs of the menu scene, run through the start program's commands.</summary>
public class MenuTests
{
	public MenuTests ()
	{
		PlayerPrefs.DeleteAll ();
	}

	[Fact]
	public void PlayShowsTheAnimalChoice ()
	{
		var game = new Session ();
		Assert.Contains ("interstitial 0", game.Run ("click PlayBtn"));
		var screen = game.Run ("show");
		Assert.Contains ("ChoosePlayerPnl", screen);
		Assert.DoesNotContain ("MainPanel", screen);
	}
}
