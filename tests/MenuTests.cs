/*
 * Drives the menu scene through a simulated engine and checks which panels show, which scene loads
 * and how energy is spent and kept. Each test calls Boot, then acts only by clicks, key presses
 * and engine steps or waits, and reads the result from panel visibility, label text, Application
 * state and the log. Energy starts at five per boot, as the energy tests show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Start_leads_to_the_main_panel_unless_offline_or_out_of_energy()
	{
		Boot();
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("InitPanel"));

		// Offline, the notice must be confirmed before the main panel appears.
		Application.internetReachability = NetworkReachability.NotReachable;
		Boot();
		Assert.Equal("For full functionality need internet connection.", Text("Notify"));
		Assert.False(Shown("MainPanel"));
		Click("Confirm");
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("InitPanel"));

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// At zero energy the notice has no Confirm button, so the menu stays blocked.
		PlayerPrefs.SetInt("energy", 0);
		Boot();
		Assert.Equal("Low energy. Please wait...", Text("Notify"));
		Assert.False(Shown("Confirm"));
		Assert.False(Shown("MainPanel"));
	}

	[Fact]
	public void Back_and_escape_return_to_the_menu_which_opens_the_exit_prompt()
	{
		Boot();
		Click("Settings");
		Assert.True(Shown("SettingsPanel"));
		Assert.False(Shown("MainPanel"));
		Click("Back");
		Assert.True(Shown("MainPanel"));
		Click("Levels");
		Assert.True(Shown("LevelsPanel"));
		// Escape steps back one level: from a sub-panel to the menu, from the menu to the exit
		// prompt, and from the prompt back to the menu.
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown("MainPanel"));
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown("ExitPanel"));
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown("MainPanel"));
		Click("Exit");
		Click("No");
		Assert.True(Shown("MainPanel"));
		Assert.False(Engine.quit);
		Click("Exit");
		Click("Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Play_loads_the_night_or_opens_the_level_picker_and_spends_energy()
	{
		Boot();
		// PlayButton shows the loading panel first; scene 1 is loaded only after the next engine
		// step.
		MainMenu.Instance.PlayButton();
		Assert.True(Shown("LoadingPanel"));
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
		Click("Pause");
		Click("Menu");
		Engine.Step();
		Assert.Equal("4", Text("EnergyBar"));
		// With hasLevels set, Play opens the picker and loads nothing, yet still takes a unit of
		// energy: 5, then 4, then 3.
		MainMenu.Instance.hasLevels = true;
		Click("Play");
		Assert.True(Shown("LevelsPanel"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("3", Text("EnergyBar"));
	}

	[Fact]
	public void Level_picker_shows_each_level_open_or_locked_with_its_stars()
	{
		// Level 1 gets two stars, so level 2 stays locked. levelsCount is set in the Boot callback
		// so the picker builds two entries.
		LevelsInfo.SetProgress(1, 2);
		Boot(() => Object.FindObjectOfType<LevelsInfo>().levelsCount = 2);
		Click("Levels");
		Level one = Get<Level>("level1"), two = Get<Level>("level2");
		Assert.Equal(("1", false), (one.label.text, one.lockIcon.activeSelf));
		Assert.Equal(("2", true), (two.label.text, two.lockIcon.activeSelf));
		Assert.Equal(new[] { "fill", "fill", "empty" }, one.stars.Select(s => s.sprite.name));
		// Clicking a locked level does nothing, and the picker stays open.
		Click("level2");
		Assert.True(Shown("LevelsPanel"));
		Click("level1");
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Energy_is_kept_across_restarts_and_comes_back_one_unit_an_interval()
	{
		Boot();
		// Five plays spend the five starting units.
		for (int i = 0; i < 5; i++)
		{
			Click("Play");
			Click("Pause");
			Click("Menu");
		}
		Engine.Step();
		Assert.Equal("0", Text("EnergyBar"));
		Boot();
		Assert.Equal("Low energy. Please wait...", Text("Notify"));
		// The unit comes back after more than 59 and at most 61 seconds.
		Engine.Wait(59);
		Assert.Equal("0", Text("EnergyBar"));
		Engine.Wait(2);
		Assert.Equal("1", Text("EnergyBar"));
		Boot();
		Assert.Equal("1", Text("EnergyBar"));
		Assert.True(Shown("MainPanel"));
		// Going from 1 to 5 takes four intervals, fewer than 600 seconds allow, so the count stops
		// at 5.
		Engine.Wait(600);
		Assert.Equal("5", Text("EnergyBar"));
	}

	[Fact]
	public void Pause_stops_the_night_and_back_runs_it_again()
	{
		Night();
		Engine.Wait(10);
		Click("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		Assert.False(Shown("GamePanel") || Shown("UserPanel"));
		Assert.Equal(GameMenu.State.Pause, GameMenu.Instance.state);
		// The clock label and the log are saved so the checks below can show that nothing moves
		// while paused.
		Assert.True(MApplication.instance.pause);
		string clock = Text("TimeLabel"), said = log.ToString();
		Engine.Wait(20);
		Assert.Equal(clock, Text("TimeLabel"));
		Assert.Equal(said, log.ToString());
		Assert.False(Shown("Props"));
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("GamePanel") && Shown("UserPanel"));
		Assert.False(Shown("PausePanel"));
		Assert.False(MApplication.instance.pause);
		Engine.Wait(5);
		// Only 15 unpaused seconds have passed, so the clock reads 1:00 AM. The 20 paused seconds
		// do not count.
		Assert.Equal("Night  1  1:00 AM", Text("TimeLabel"));
		Assert.True(Shown("Props"));
	}

	[Fact]
	public void Restart_reloads_the_night_next_loads_the_next_scene_and_menu_the_menu()
	{
		// A second night scene is added, so scene index 2 exists for OnNextLevel.
		Boot(() => Engine.scenes.Add(Scenes.Night));
		Click("Play");
		Engine.Step();
		GameManager gm = GameManager.Instance;
		Click("Pause");
		Click("Restart");
		Engine.Step();
		Assert.NotSame(gm, GameManager.Instance);
		// Restart makes a new GameManager and brings timeScale back from the paused 0 to 1.
		Assert.Equal((1, 1f), (Application.loadedLevel, Time.timeScale));
		GameMenu.Instance.OnNextLevel();
		Engine.Step();
		Assert.Equal(2, Application.loadedLevel);
		// On the last scene, OnNextLevel stays at index 2.
		GameMenu.Instance.OnNextLevel();
		Engine.Step();
		Assert.Equal(2, Application.loadedLevel);
		Click("Pause");
		Click("Menu");
		Engine.Step();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Level_end_shows_after_its_delay_with_the_score_stars_and_an_ad()
	{
		Night();
		GameMenu.Instance.OnEnd(7, 5);
		// The end panel waits 3 seconds: it is hidden at 2.9 and shown at 3.0.
		Engine.Wait(2.9f);
		Assert.False(Shown("EndPanel"));
		Engine.Wait(0.1f);
		Assert.Equal("Level complete!", Text("FinalLabel"));
		Assert.Equal("7", Text("ScoreLabel"));
		// With no scene after this one, Next stays hidden.
		Assert.False(Shown("Next"));
		Assert.All(GameMenu.Instance.stars, s => Assert.Equal("fill", s.sprite.name));
		Assert.Equal(3, LevelsInfo.GetProgress(1));
		Assert.Contains("AdsManager: interstitial ad asked for", log.ToString());
	}

	[Fact]
	public void Level_end_unlocks_the_next_level_on_a_win_and_shows_no_stars_on_a_loss()
	{
		LevelsInfo.SetProgress(1, 2);
		Boot(() => Engine.scenes.Add(Scenes.Night));
		Click("Play");
		Engine.Step();
		GameMenu.Instance.OnEnd(4, -1);
		Engine.Wait(3);
		Assert.True(Shown("Next"));
		Assert.True(LevelsInfo.GetStatus(2));
		// A -1 second argument leaves every star empty and overwrites the saved two stars with 0,
		// but a win still unlocks level 2.
		Assert.Equal(0, LevelsInfo.GetProgress(1));
		Assert.All(GameMenu.Instance.stars, s => Assert.Equal("empty", s.sprite.name));
		Click("Restart");
		Engine.Step();
		GameMenu.Instance.OnEnd(false);
		Engine.Wait(3);
		Assert.Equal("Level lost", Text("FinalLabel"));
		Assert.False(Shown("Next") || Shown("Stars"));
	}
}
