// The host's part: registers the scenes, loads the menu and plays the commands typed on standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string usage = "commands: click NAME, key Space|E|Escape, wait SECONDS, look, quit";

	public static void Main(string[] args)
	{
		// The flag is read before Boot, so the scripts that Boot's first load wakes already see
		// the network as unreachable.
		if (args.Contains("--offline")) Application.internetReachability = NetworkReachability.NotReachable;
		Boot();
		// One frame runs before any input is read, so Start has run on the menu's behaviours
		// before the first command.
		Engine.Step();
		string line;
		// The loop ends on quit, which Application.Quit sets, or at the end of standard input,
		// where ReadLine gives null.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Splitting at the first space only keeps a name whole, so "click Level 1" gives the
			// command click and the name "Level 1".
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click":
					if (!Engine.Click(arg)) Console.WriteLine("no active object named '" + arg + "'");
					break;
				case "key":
					// TryParse also takes a number such as 7 and gives an undefined KeyCode, so
					// IsDefined turns it away.
					if (Enum.TryParse(arg, out KeyCode key) && Enum.IsDefined(key)) Engine.Key(key);
					else Console.WriteLine("no key '" + arg + "': Space, E or Escape");
					break;
				case "wait":
					// Negative seconds are refused, and Engine.Wait rounds to 0.1 s frames, so
					// wait 1 runs 10 frames.
					if (float.TryParse(arg, out float seconds) && seconds >= 0) Engine.Wait(seconds);
					else Console.WriteLine("wait takes seconds");
					break;
				case "look":
					Console.WriteLine("scene " + Application.loadedLevel);
					foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null)) Look(g, "  ");
					break;
				case "quit":
					return;
				case "":
					break;
				default:
					Console.WriteLine(usage);
					break;
			}
		}
	}

	/// Registers the scenes by build index and loads the menu.
	public static void Boot()
	{
		Engine.scenes.Add(Scenes.Menu);
		Engine.scenes.Add(Scenes.Night);
		Engine.Load(0);
	}

	/// Prints an active object with what it shows, then its children.
	static void Look(GameObject g, string indent)
	{
		// An inactive object is skipped together with its whole subtree.
		if (!g.activeSelf) return;
		string line = indent + g.name;
		Text text = g.GetComponent<Text>();
		Image image = g.GetComponent<Image>();
		Light light = g.GetComponent<Light>();
		Renderer renderer = g.GetComponent<Renderer>();
		Door door = g.GetComponent<Door>();
		if (text != null) line += " \"" + text.text + "\"";
		// Fill shows only below 1, and color only when it differs from opaque white, so a plain
		// full image prints as just image.
		if (image != null) line += " image" + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.##") : "")
			+ (image.color.Equals(new Color(1, 1, 1)) ? "" : " color " + image.color) + (image.sprite == null ? "" : " sprite " + image.sprite.name);
		if (light != null) line += " light " + (light.enabled ? "on " + light.color : "off");
		if (renderer != null) line += " material " + (renderer.material.mainTexture == null ? "" : renderer.material.mainTexture.name + " ") + renderer.material.color;
		if (door != null)
		{
			AnimationState clip = g.GetComponent<Animation>()[door.clip.name];
			line += " clip time " + clip.time + " speed " + clip.speed;
		}
		Console.WriteLine(line);
		for (int i = 0; i < g.transform.childCount; i++) Look(g.transform.GetChild(i).gameObject, indent + "  ");
	}
}
