/*
 * Turns one typed line into input for a frame, then prints the screen. Start registers the scenes,
 * begins one and runs a first frame so its Starts have run. Run splits the line, checks that the
 * named button, toggle or object exists and is usable, passes the action to Frame, and returns
 * Screen. logShown carries over between calls, so each log line is printed once.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The typed commands, and the screen printed after each.</summary>
public static class Shell
{
	/// <summary>
	/// Index of the first log line not yet printed; Start resets it because Engine.Begin clears the
	/// log.
	/// </summary>
	static int logShown;

	public static string Start(string scene)
	{
		Scenes.Register();
		logShown = 0;
		if (!Engine.Begin(scene))
			return "no scene named " + scene + "\n";
		Engine.Frame();
		return Screen();
	}

	public static string Run(string line)
	{
		// At most two parts, so a name may itself contain spaces.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		string name = words.Length > 1 ? words[1].Trim() : "";
		switch (command)
		{
		case "look":
			break;
		case "wait":
			if (!double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) || seconds < 0)
				return "wait takes seconds, as in: wait 2\n";
			// wait 2 runs 2 / 0.02 = 100 frames; wait 0.01 gives Round(0.5), which rounds to even
			// 0, so no frame runs.
			for (int i = (int)Math.Round(seconds / Engine.step); i > 0; i--)
				Frame(null);
			break;
		case "click":
			Button button = Find<Button>(name);
			if (button == null)
				return "no button named " + name + "\n";
			if (!button.interactable || !button.enabled)
				return name + " is not " + (button.interactable ? "enabled" : "interactable") + "\n";
			Frame(button.onClick);
			break;
		case "toggle":
			Toggle toggle = Find<Toggle>(name);
			if (toggle == null)
				return "no toggle named " + name + "\n";
			Frame(() => toggle.isOn = !toggle.isOn);
			break;
		case "ball":
			// Clones are added to the end and the prefab is out of the list, so this is the newest
			// ball.
			GameObject ball = Engine.sceneObjects.LastOrDefault(o => o.GetComponent<Rigidbody2D>() != null);
			// A name is tried first, then a tag, so "ball 4" finds a target and "ball Player" the
			// batter.
			GameObject other = Find<Transform>(name)?.gameObject ?? GameObject.FindGameObjectWithTag(name);
			if (ball == null)
				return "no ball in play\n";
			if (other == null)
				return "nothing named or tagged " + name + "\n";
			bool met = false;
			Frame(() => met = Engine.Collide(ball, other));
			if (!met)
				return "no collision: " + ball.name + " and " + other.name + " need a collider each\n" + Screen();
			break;
		default:
			return "unknown command: " + line.Trim() + "\n";
		}
		return Screen();
	}

	/// <summary>One frame; a scene just loaded gets its first frame too, as the engine shows it.</summary>
	static void Frame(Action input)
	{
		// A scene loaded during this frame is built at its end, so one more frame runs its Starts
		// before the screen is printed.
		int made = Engine.loads;
		Engine.Frame(input);
		if (Engine.loads != made)
			Engine.Frame();
	}

	/// <summary>That component of the first active object of that name that has one.</summary>
	static T Find<T>(string name) where T : Component
	{
		return Engine.sceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<T>() != null)?.GetComponent<T>();
	}

	public static string Screen()
	{
		var screen = new StringBuilder();
		screen.Append("== ").Append(Engine.scene).Append("   time ").Append(Engine.time.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
		foreach (GameObject o in Engine.sceneObjects)
		{
			if (!o.activeInHierarchy)
				continue;
			if (o.GetComponent<Text>() is Text text)
				screen.Append("Text ").Append(o.name).Append(": ").Append(text.text).Append('\n');
			if (o.GetComponent<Button>() is Button button)
				screen.Append("Button ").Append(o.name).Append(button.interactable ? "" : " (not interactable)").Append(button.enabled ? "" : " (not enabled)").Append('\n');
			if (o.GetComponent<Toggle>() is Toggle toggle)
				screen.Append("Toggle ").Append(o.name).Append(toggle.isOn ? ": on" : ": off").Append('\n');
			if (o.GetComponent<Image>() is Image image)
				screen.Append("Image ").Append(o.name).Append(": ").Append(image.sprite == null ? "none" : image.sprite.name).Append('\n');
			if (o.GetComponent<Animator>() is Animator animator)
				screen.Append("Animator ").Append(o.name).Append(": ").Append(animator.state).Append('\n');
		}
		for (; logShown < Engine.log.Count; logShown++)
			screen.Append("log: ").Append(Engine.log[logShown]).Append('\n');
		return screen.ToString();
	}
}
