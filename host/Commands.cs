/*
 * Turns console lines into game input for the host. Run(string) cleans and echoes a line, then the
 * private Run picks an action by its first word: an Engine call, a PlayerPrefs write, or Status.
 * Status prints the active objects' texts, sliders and animation states, then the fight widgets.
 * Status reads Scenes.panels, so it reports only what the latest Scenes.Build registered.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's commands: what the player's taps, keys and buttons would do, and the screen as text.
/// </summary>
public static class Commands
{
	public static void Run(string line)
	{
		// Everything after the first '#' is dropped and repeated spaces collapse, so "tap 1  2 #
		// left" becomes the words tap, 1 and 2. A blank or comment-only line returns without any
		// echo.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Console.WriteLine("> " + string.Join(" ", words));
		// Only parse failures and missing arguments are caught, so "tap 1" prints bad arguments
		// and the host keeps reading. Any other exception passes up to the caller.
		try
		{
			Run(words);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("bad arguments: " + line.Trim());
		}
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "scene":
				int index = int.Parse(words[1]);
				// Only indices 0 to 2 are accepted, the three scenes Scenes.Build knows how to
				// make.
				if (index < 0 || index > 2)
					Console.WriteLine("no scene " + index);
				else
					Engine.LoadScene(index);
				break;
			case "key":
				KeyCode key;
				// Names match regardless of case. As Enum.TryParse allows, a number parses too.
				// None is refused.
				if (Enum.TryParse(words[1], true, out key) && key != KeyCode.None)
					Engine.Press(key);
				else
					Console.WriteLine("unknown key: " + words[1]);
				break;
			case "tap":
				Engine.Tap(Number(words[1]), Number(words[2]));
				break;
			case "click":
				GameObject target = Engine.Objects.FirstOrDefault(g => g.name == words[1] && g.activeInHierarchy);
				if (target == null)
				{
					Console.WriteLine("no object " + words[1]);
					break;
				}
				// The object is looked up now, but the message is sent inside Engine.Step. A
				// fourth word goes as an int when it parses and as text otherwise; words after it
				// are ignored.
				Engine.Step(() =>
				{
					if (words.Length > 3)
						target.SendMessage(words[2], int.TryParse(words[3], out int number) ? number : words[3]);
					else
						target.SendMessage(words[2]);
				});
				break;
			case "set":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				PlayerPrefs.Save();
				break;
			case "wait":
				// Seconds become steps at 60 per second, rounded: wait 0.5 gives 30 steps, and
				// zero or a negative time gives none.
				for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 0; frames--)
					Engine.Step();
				break;
			case "status":
				Status();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string word)
	{
		// The invariant culture keeps "0.5" a half whatever the machine's locale is.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static string Show(float value)
	{
		// This prints at most two decimals and no trailing zeros: 2 prints as 2 and 0.333 as 0.33.
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints what the screen shows: scene, game state, texts, sliders, animations, ki bar,
	/// arrows and the panels shown.
	/// </summary>
	public static void Status()
	{
		GameObject[] shown = Engine.Objects.Where(g => g.activeInHierarchy).ToArray();
		string state = GameController.Instance != null ? ", state " + GameController.Instance.GSM.gameState : "";
		Console.WriteLine("scene " + Application.loadedLevel + state + ", time scale " + Show(Time.timeScale));
		foreach (GameObject g in shown)
		{
			if (g.GetComponent<Text>() is Text text)
				Console.WriteLine("text " + g.name + ": " + text.text);
			if (g.GetComponent<Slider>() is Slider slider)
				Console.WriteLine("slider " + g.name + ": " + Show(slider.value));
			if (g.GetComponent<Animator>() is Animator animator && animator.currentState != null)
				Console.WriteLine("anim " + g.name + ": " + animator.currentState);
		}
		// Marker and target are reported as world x positions, together with the width of the
		// target's collider.
		if (KiBar.instance != null && KiBar.instance.gameObject.activeInHierarchy)
			Console.WriteLine("ki bar: marker " + Show(KiBar.instance.movingPart.transform.position.x)
				+ ", target " + Show(KiBar.instance.targetPart.transform.position.x)
				+ " width " + Show(KiBar.instance.targetPart.GetComponent<BoxCollider2D>().bounds.size.x));
		// Only the first numArrow arrows are listed, each by its current direction.
		if (MoveListController.instance != null && MoveListController.instance.gameObject.activeInHierarchy)
			Console.WriteLine("arrows: " + string.Join(" ", MoveListController.instance.arrows.Take(MoveListController.instance.numArrow).Select(a => a.currentDirection))
				+ ", step " + MoveListController.instance.currentStep
				+ ", counter " + Show(MoveListController.instance.bossCounter.GetComponent<DefendCounter>().progress));
		// Panels print in the order Scenes registered them, with the sprite's name added when the
		// panel has a SpriteRenderer.
		Console.WriteLine("shown: " + string.Join(", ", Scenes.panels.Where(p => p.activeInHierarchy)
			.Select(p => p.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? p.name + " (" + sprite.sprite.name + ")" : p.name)));
	}
}
