using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts the program afresh with its own PlayerPrefs file, and keeps what it writes out.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		Console.SetOut(log);
		PlayerPrefs.path = prefs;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	/// A start of the program as Program.Main does it; PlayerPrefs are kept. setup runs before Start.
	protected static void Boot(Action setup = null)
	{
		Engine.Reset();
		Program.Boot();
		setup?.Invoke();
		Engine.Step();
	}

	/// The night scene, reached with Play on the menu.
	protected static GameManager Night()
	{
		Boot();
		Click("Play");
		Engine.Step();
		return GameManager.Instance;
	}

	protected static void Click(string name)
	{
		Assert.True(Engine.Click(name), name + " is not shown");
	}

	protected static void WaitFor(Func<bool> done)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < 600, "nothing happened in 60 s");
			Engine.Step();
		}
	}

	protected static bool Shown(string name) { return Engine.Find(name) != null; }

	protected static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

	protected static string Text(string name) { return Get<Text>(name).text; }

	protected int Sounds(string clip) { return log.ToString().Split('\n').Count(l => l.Trim() == "sound: " + clip); }
}
