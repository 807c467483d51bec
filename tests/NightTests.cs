/*
 * Runs a night through a simulated engine and checks the clock, power drain, doors, cameras,
 * monsters, night changes, game over and fade against timed waits. Night() starts a night and
 * returns its GameManager. Lit and Screen read the camera-button colours and the monitor texture,
 * and the log text tells where monsters are. The E key wins the night and Space ends the game.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NightTests : GameTest
{
	/// <summary>
	/// A camera button counts as lit when its material colour equals its activeColor. Returns one
	/// flag per camera, Cam1 to Cam4.
	/// </summary>
	static bool[] Lit()
	{
		return Enumerable.Range(1, 4).Select(i => Get<Renderer>("Cam" + i).material.color.Equals(Get<RoomButton>("Cam" + i).activeColor)).ToArray();
	}

	static string Screen() { return Get<Renderer>("Screen").material.mainTexture.name; }

	[Fact]
	public void Clock_shows_the_hour_and_the_bar_the_power_left()
	{
		GameManager gm = Night();
		Click("LeftDoor");
		Click("RightDoor");
		// Two closed doors for 30 seconds drain 60 of the 100 units. The next 20 open seconds
		// drain next to nothing, which leaves 39 to 40.
		Engine.Wait(30);
		Click("LeftDoor");
		Click("RightDoor");
		Engine.Wait(20);
		Assert.Equal("Night  1  3:00 AM", Text("TimeLabel"));
		Assert.InRange(gm.energy, 39, 40);
		Assert.Equal(gm.energy / gm.maxEnergy, Get<Image>("PowerBar").fillAmount);
	}

	[Fact]
	public void Closed_door_drains_one_unit_and_lit_panel_half_a_unit_a_second()
	{
		GameManager gm = Night();
		Click("LeftDoor");
		float before = gm.energy;
		Engine.Wait(10);
		// Allows 0.2 of slack, since the wait does not land exactly on frame boundaries.
		Assert.Equal(before - 10, gm.energy, 0.2f);
		Click("LeftDoor");
		Click("MonitorButton");
		before = gm.energy;
		Engine.Wait(10);
		Assert.Equal(before - 5, gm.energy, 0.2f);
	}

	[Fact]
	public void Won_night_shows_its_text_then_the_next_night_runs_with_full_power()
	{
		GameManager gm = Night();
		WaitFor(() => log.ToString().Contains("Monster1 was born"));
		// The win is forced only once the first monster is out, so the check below can show the
		// monster left its room.
		Engine.Key(KeyCode.E);
		Assert.False(Shown("TimeLabel"));
		Assert.StartsWith("Congratulations!", Text("EndMessage"));
		Engine.Wait(5.1f);
		Assert.Equal("Night  2  0:00 AM", Text("TimeLabel"));
		Assert.False(Shown("EndMessage"));
		Assert.Equal(100, gm.energy);
		// The monsters of the night before left their rooms.
		Assert.All(gm._rooms, r => Assert.Null(r.monster));
		log.GetStringBuilder().Clear();
		// The next night spawns its monster again.
		WaitFor(() => log.ToString().Contains("Monster1 was born"));
	}

	[Fact]
	public void Seventh_night_counts_down_then_the_game_starts_again_at_night_one()
	{
		GameManager gm = Night();
		var counts = new List<int>();
		for (int night = 2; night <= 7; night++)
		{
			Engine.Key(KeyCode.E);
			Engine.Wait(5.1f);
			counts.Add(gm.monstersCount);
		}
		// Nights 2 to 7 run with 1, 2, 2, 3, 3 and 3 monsters.
		Assert.Equal(new[] { 1, 2, 2, 3, 3, 3 }, counts);
		Engine.Key(KeyCode.E);
		Assert.StartsWith("The 7th night", Text("EndMessage"));
		Assert.False(Shown("Monster1"));
		Engine.Wait(3);
		// The countdown begins 3 seconds after the seventh night ends and drops one each second
		// from 10 to 1. A little over a second later a new GameManager starts at currentNight 0.
		Assert.Equal("Restart game after 10 seconds...", Text("EndMessage"));
		Engine.Wait(9);
		Assert.Equal("Restart game after 1 seconds...", Text("EndMessage"));
		Engine.Wait(1.1f);
		Assert.NotSame(gm, GameManager.Instance);
		Assert.Equal(0, GameManager.Instance.currentNight);
	}

	[Fact]
	public void Power_out_opens_the_doors_stops_the_monitor_then_the_screamer_shows()
	{
		GameManager gm = Night();
		Click("LeftDoor");
		Click("MonitorButton");
		// Door and monitor together drain 1.5 units a second, so 0.5 runs out within a frame or
		// two.
		gm.energy = 0.5f;
		WaitFor(() => gm.state == GameManager.State.Complete);
		Assert.False(Get<Door>("LeftDoor").isClosed);
		Assert.Equal(new Color(0, 1, 0), Get<Light>("LeftDoorLight").color);
		Assert.False(Shown("Screen"));
		Assert.False(Get<Light>("Monitor").enabled);
		Assert.Equal(new bool[4], Lit());
		// Once the power is out, clicking the door or monitor changes nothing.
		Click("LeftDoor");
		Click("MonitorButton");
		Assert.False(Get<Door>("LeftDoor").isClosed);
		Assert.False(Shown("Screen"));
		Engine.Wait(4.8f);
		Assert.True(Shown("Screamer"));
		Assert.False(Shown("TimeLabel"));
		Sprite sprite = Get<Image>("Screamer").sprite;
		Engine.Step();
		// The screamer sprite changes each step.
		Assert.NotSame(sprite, Get<Image>("Screamer").sprite);
		Engine.Wait(3);
		Assert.False(Shown("Screamer"));
		Assert.Equal("Restart game after 10 seconds...", Text("EndMessage"));
	}

	[Fact]
	public void Door_closes_red_playing_back_and_opens_green_playing_forward()
	{
		Night();
		Door door = Get<Door>("LeftDoor");
		AnimationState clip = Get<Animation>("LeftDoor")["DoorClip"];
		Click("LeftDoor");
		Assert.True(door.isClosed);
		Assert.Equal(door.closeColor, door.indicator.color);
		// Closing plays the door clip backwards from its end; opening plays it forwards from the
		// start.
		Assert.Equal((1f, -1f), (clip.time, clip.speed));
		Click("LeftDoor");
		Assert.False(door.isClosed);
		Assert.Equal(door.openColor, door.indicator.color);
		Assert.Equal((0f, 1f), (clip.time, clip.speed));
	}

	[Fact]
	public void Monitor_button_lights_the_first_camera_then_clears_them_all()
	{
		Night();
		Click("MonitorButton");
		Assert.Equal(new[] { true, false, false, false }, Lit());
		Assert.False(Shown("ScreenOff"));
		Assert.True(Get<Light>("Monitor").enabled);
		Assert.Equal("on", Get<Renderer>("MonitorButton").material.mainTexture.name);
		Click("MonitorButton");
		Assert.Equal(new bool[4], Lit());
		Assert.False(Shown("Screen"));
		Assert.Equal("off", Get<Renderer>("MonitorButton").material.mainTexture.name);
	}

	[Fact]
	public void Camera_shows_its_room_and_the_monster_standing_there_only_while_the_monitor_is_on()
	{
		GameManager gm = Night();
		Click("LeftDoor");
		Click("RightDoor");
		WaitFor(() => log.ToString().Contains("Monster1 was born"));
		int room = int.Parse(Regex.Match(log.ToString(), @"born in room(\d)").Groups[1].Value);
		Click("Cam3");
		// Camera buttons do nothing while the monitor is off.
		Assert.Equal(new bool[4], Lit());
		Click("MonitorButton");
		Click("Cam4");
		Click("Cam" + room);
		Assert.Equal(gm.roomsImages[room - 1].name, Screen());
		Assert.Equal(Enumerable.Range(1, 4).Select(i => i == room).ToArray(), Lit());
		Assert.Single(gm.monsters, m => m.activeSelf);
		// Monsters spawn in room 1 or 3, so 4 - room is the other spawn room, which is empty.
		Click("Cam" + (4 - room));
		Assert.DoesNotContain(gm.monsters, m => m.activeSelf);
		Click("Cam3");
		Assert.Equal("Kitchen", Screen());
	}

	[Fact]
	public void Monster_walks_to_a_hall_and_dies_at_its_closed_door()
	{
		Night();
		Click("LeftDoor");
		Click("RightDoor");
		Engine.Wait(10);
		// Each stage takes 10 seconds: born in room 1 or 3, moved to hall room 2 or 4, then
		// destroyed at the closed door, and the night goes on.
		Assert.Matches("Monster1 was born in room[13]", log.ToString());
		Engine.Wait(10);
		Assert.Matches("Monster1 was moved to room[24]", log.ToString());
		Engine.Wait(10);
		Assert.Contains("Monster1 was destroyed.", log.ToString());
		Assert.Equal(GameManager.State.Normal, GameManager.Instance.state);
	}

	[Fact]
	public void Monster_at_an_open_door_ends_the_game()
	{
		GameManager gm = Night();
		// With both doors open, the first monster reaches a door and ends the game.
		WaitFor(() => gm.state == GameManager.State.Complete);
		Assert.Contains("Monster1 was moved to room", log.ToString());
		Assert.False(Shown("Monster1"));
		Engine.Wait(5);
		Assert.True(Shown("Screamer"));
	}

	[Fact]
	public void Space_ends_the_game_and_the_screamer_shows_five_seconds_later()
	{
		GameManager gm = Night();
		Engine.Key(KeyCode.Space);
		Assert.Equal(GameManager.State.Complete, gm.state);
		Assert.False(Shown("Monster1"));
		Engine.Wait(4.9f);
		Assert.False(Shown("Screamer"));
		Engine.Step();
		Assert.True(Shown("Screamer"));
	}

	[Fact]
	public void Help_sign_shows_the_help_and_close_hides_it()
	{
		Night();
		Click("HelpSign");
		Assert.True(Shown("HelpPanel"));
		Click("Close");
		Assert.False(Shown("HelpPanel"));
	}

	[Fact]
	public void Screen_fades_out_while_the_night_is_over_and_back_in_when_the_next_runs()
	{
		Night();
		Engine.Key(KeyCode.E);
		Engine.Wait(1);
		// The fade darkens over the first 4 seconds after the win, and lightens once the next
		// night starts at 5.1 seconds until it is clear at 9.
		Assert.Equal(0.3f, Get<Image>("Fade").color.a, 1);
		Engine.Wait(3);
		Assert.Equal(1, Get<Image>("Fade").color.a);
		Engine.Wait(2);
		Assert.Equal(0.7f, Get<Image>("Fade").color.a, 1);
		Engine.Wait(3);
		Assert.Equal(0, Get<Image>("Fade").color.a);
	}

	[Fact]
	public void Clicks_and_the_monster_sound_play_through_the_sound_player()
	{
		Night();
		Click("LeftDoor");
		Click("MonitorButton");
		Click("Cam2");
		Click("HelpSign");
		// Four clicks give three click sounds, so at least one of these clickables plays none.
		Assert.Equal(3, Sounds("click"));
		Engine.Key(KeyCode.Space);
		Engine.Wait(5);
		Assert.Equal(1, Sounds("monster"));
	}
}
