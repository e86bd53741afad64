/*
 * Drives the game from standard input: Main passes each line to Session.Run until input ends or
 * Engine.QuitCalled is set, and prints the returned text or the exception message. The constructor
 * registers the scenes and loads the menu, so that has happened before the first command. Run
 * gives Engine.Out a fresh StringWriter per call and returns its text, so each command's output
 * stands alone.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program: does the host's part for the game's scripts. It loads the menu, then runs
/// one command a line (click, hold, release, enter, leave, wait, set, show); every command but
/// show and wait is followed by one frame.
/// </summary>
public class Session
{
	public static void Main ()
	{
		var session = new Session ();
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine ()) != null) {
			try {
				Console.Write (session.Run (line));
			} catch (Exception e) {
				Console.WriteLine ($"error: {e.Message}");
			}
		}
	}

	public Session ()
	{
		Scenes.Register ();
		Engine.Load ("MainMenu");
	}

	/// <summary>Runs one command and returns what it and the game printed.</summary>
	public string Run (string line)
	{
		var output = new StringWriter ();
		Engine.Out = output;
		// Splitting into at most two parts keeps everything after the first space as one argument,
		// so "set StatusC.health 5" gives arg "StatusC.health 5"; an empty line reaches default.
		var words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1].Trim () : "";
		switch (words [0]) {
		case "click":
			var button = GameObject.Find (arg)?.GetComponent<Button> ();
			if (button == null || !button.interactable)
				Engine.Log (arg + " cannot be clicked");
			else
				button.onClick.Invoke ();
			break;
		case "hold":
			Engine.Hold (Enum.Parse<KeyCode> (arg, true));
			break;
		case "release":
			Engine.Release (Enum.Parse<KeyCode> (arg, true));
			break;
		case "enter":
		case "leave":
			// enter searches the whole scene but leave only Engine.Contacts, so leaving something
			// never entered is reported as not in reach.
			var other = words [0] == "enter" ? GameObject.Find (arg) : Engine.Contacts.FirstOrDefault (o => o.name == arg);
			if (other == null)
				Engine.Log (arg + " is not in reach");
			else
				Engine.Touch (other, words [0] == "enter");
			break;
		case "wait":
			// Seconds become frames of 0.02 s: "1" gives 50 frames, while "0.01" gives 0.5, which
			// Math.Round takes to 0, so no frame runs; wait skips the trailing frame.
			for (int i = (int)Math.Round (float.Parse (arg, CultureInfo.InvariantCulture) / 0.02f); i > 0 && !Engine.QuitCalled; i--)
				Engine.Frame ();
			return output.ToString ();
		case "set":
			// With no space in arg, IndexOf gives -1 and the value becomes the whole arg.
			Set (arg.Split (' ') [0], arg.Substring (arg.IndexOf (' ') + 1));
			break;
		case "show":
			// show returns before the trailing frame, so looking never advances the game.
			Engine.Log ($"scene {Engine.Scene}, time scale {Time.timeScale.ToString (CultureInfo.InvariantCulture)}");
			foreach (var root in Engine.Objects.Where (o => o.transform.parent == null))
				Show (root, "");
			Engine.Log ("prefs: " + string.Join (", ", Engine.Prefs.OrderBy (p => p.Key).Select (p => p.Key + "=" + Convert.ToString (p.Value, CultureInfo.InvariantCulture))));
			return output.ToString ();
		default:
			Engine.Log ("unknown command: " + line);
			return output.ToString ();
		}
		Engine.Frame ();
		return output.ToString ();
	}

	/// <summary>What the combat kit and the enemies would do: a static field, or the field of the first such component in the scene.</summary>
	static void Set (string path, string value)
	{
		var names = path.Split ('.');
		// Only the first and last parts of the path are used: "StatusC.health" looks up type
		// StatusC in the game's assembly and its field health.
		var field = typeof (QuestManager).Assembly.GetType (names [0])?.GetField (names.Last (), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
		var target = field == null || field.IsStatic ? null : UnityEngine.Object.FindObjectOfType (field.DeclaringType);
		if (field == null || !field.IsStatic && target == null) {
			Engine.Log ("nothing to set: " + path);
			return;
		}
		// A GameObject field gets the object named by the value (null if none exists); other types
		// are converted with the invariant culture, so "0.5" sets a float anywhere.
		field.SetValue (target, field.FieldType == typeof (GameObject) ? GameObject.Find (value) : Convert.ChangeType (value, field.FieldType, CultureInfo.InvariantCulture));
	}

	static void Show (GameObject go, string indent)
	{
		// An inactive object is left out together with all its children.
		if (!go.activeSelf)
			return;
		var line = indent + go.name;
		var text = go.GetComponent<Text> ();
		if (text != null)
			line += $" \"{text.text}\"";
		var image = go.GetComponent<Image> ();
		if (image != null)
			line += " fill " + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture) + (image.sprite != null ? " sprite " + image.sprite.name : "");
		var button = go.GetComponent<Button> ();
		if (button != null)
			line += button.interactable ? " (button)" : " (button, not interactable)";
		var renderer = go.GetComponent<Renderer> ();
		if (renderer != null)
			line += " texture " + renderer.material.mainTexture?.name;
		Engine.Log (line);
		foreach (var child in go.transform.children)
			Show (child.gameObject, indent + "  ");
	}
}
