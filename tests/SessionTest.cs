using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's state is static, as in the engine: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A test is a session of the start program: PlayerPrefs saved before the menu loads, then
/// commands, then what the screen shows.
/// </summary>
public abstract class SessionTest
{
	Session game;

	/// <summary>A fresh start: nothing saved, no mode chosen, not quit.</summary>
	protected SessionTest ()
	{
		PlayerPrefs.DeleteAll ();
		QuestManager.freeModeActive = false;
		Engine.QuitCalled = false;
	}

	/// <summary>Runs the commands (loading the menu first, once) and returns what they printed.</summary>
	protected string Run (params string[] commands)
	{
		game ??= new Session ();
		return string.Concat (commands.Select (game.Run));
	}

	/// <summary>Ends the session: the next command starts the program again, with the PlayerPrefs as they are.</summary>
	protected void Restart () => game = null;

	protected static bool Shown (string name) => GameObject.Find (name) != null;

	protected static string TextOf (string name) => GameObject.Find (name).GetComponent<Text> ().text;
}
