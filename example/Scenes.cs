// The host's part: builds the two scenes as Unity would load them, with their inspector values.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static Sprite empty = new Sprite { name = "empty" }, fill = new Sprite { name = "fill" };
	static AudioClip click = new AudioClip { name = "click" };

	/// Build index 0: the main menu.
	public static void Menu()
	{
		// Load runs this with its loading flag set, so AddComponent and SetActive wake nothing
		// here; Awake runs only after the scene is built, when every field below is already set.
		MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
		menu.requireInternet = menu.useEnergy = true;
		menu.initPanel = Obj("InitPanel");
		menu.notify = Label("Notify", menu.initPanel);
		// Confirm is wired to BackButton, as are Exit and every Back and No.
		menu.confirmButton = Button("Confirm", menu.initPanel, menu.BackButton);
		menu.energyBar = Obj("EnergyBar");
		Energy energy = menu.energyBar.AddComponent<Energy>();
		energy.label = menu.energyBar.AddComponent<Text>();
		menu.mainPanel = Obj("MainPanel");
		Button("Play", menu.mainPanel, menu.PlayButton);
		Button("Levels", menu.mainPanel, menu.LevelsButton);
		Button("Settings", menu.mainPanel, menu.SettingsButton);
		Button("Exit", menu.mainPanel, menu.BackButton);
		menu.settingsPanel = Obj("SettingsPanel");
		Button("Back", menu.settingsPanel, menu.BackButton);
		menu.levelsPanel = Obj("LevelsPanel");
		// LevelsInfo sits at the root, not under LevelsPanel, so it stays live while that panel is
		// hidden.
		LevelsInfo levels = Obj("LevelsInfo").AddComponent<LevelsInfo>();
		levels.levelsCount = 1;
		levels.useStars = true;
		levels.container = Obj("Container", menu.levelsPanel);
		Button("Back", menu.levelsPanel, menu.BackButton);
		menu.exitPanel = Obj("ExitPanel");
		Button("Yes", menu.exitPanel, menu.ExitButton);
		Button("No", menu.exitPanel, menu.BackButton);
		// The loading panel is the only menu panel created inactive.
		menu.loadingPanel = Obj("LoadingPanel", null, false);

		// The level button is built like a scene object, then Engine.Prefab takes its tree out of
		// the scene, so it is never awoken, started or shown; only clones made by Instantiate run.
		GameObject prefab = Obj("LevelButton");
		prefab.AddComponent<Button>();
		// buttonPrefab holds the Level component, not the object, so Instantiate on it gives the
		// clone's Level through the copy map.
		Level level = levels.buttonPrefab = prefab.AddComponent<Level>();
		level.label = Label("Number", prefab);
		level.lockIcon = Obj("Lock", prefab);
		level.starsContainer = Obj("Stars", prefab);
		// The stars array points into the prefab, and Engine.Remap repoints a clone's array at the
		// clone's own Star images.
		level.stars = Stars(level.starsContainer);
		level.empty = empty;
		level.fill = fill;
		Engine.Prefab(prefab);
	}

	/// Build index 1: the night in the office.
	public static void Night()
	{
		GameManager gm = Obj("GameManager").AddComponent<GameManager>();
		gm.maxEnergy = 100;
		// There are four room textures, named after rooms, and the first is put on the screen's
		// material below.
		gm.roomsImages = new[] { "Stage", "West hall", "Kitchen", "East hall" }.Select(n => new Texture { name = n }).ToArray();
		Monitor monitor = Obj("Monitor").AddComponent<Monitor>();
		monitor.light = monitor.gameObject.AddComponent<Light>();
		monitor.light.enabled = false;
		monitor.enableDisplay = Obj("Screen", monitor.gameObject, false);
		// roomImage and the Screen's renderer share one Material, so changing
		// roomImage.mainTexture changes what the Screen shows.
		gm.roomImage = monitor.enableDisplay.AddComponent<Renderer>().material = new Material { mainTexture = gm.roomsImages[0] };
		monitor.disableDisplay = Obj("ScreenOff", monitor.gameObject);
		// MonsterPicture1 to 3 are children of the inactive Screen and start inactive themselves.
		gm.monsters = Enumerable.Range(1, 3).Select(i => Obj("MonsterPicture" + i, monitor.enableDisplay, false)).ToArray();
		gm.energyImg = Obj("PowerBar").AddComponent<Image>();
		gm.timeLabel = Label("TimeLabel", null);
		gm.endMsg = Label("EndMessage", null, false);
		gm.monsterImg = Obj("Screamer", null, false);
		gm.monsterImg.AddComponent<Image>();
		gm.monsterImg.AddComponent<MAnimatedSprite>().sprites = Enumerable.Range(1, 3).Select(i => new Sprite { name = "scream" + i }).ToArray();
		gm.monsterImg.AddComponent<PlayEnd>();
		gm.monsterImg.AddComponent<Screamer>();
		gm.monsterSound = new AudioClip { name = "monster" };

		Door left = Door("LeftDoor"), right = Door("RightDoor");
		// Rooms 1 and 3 are of type Start and name rooms 2 and 4 as next, which hold the left and
		// right doors; room 0 has neither.
		gm._rooms = new[] {
			new Room { roomID = 0 },
			new Room { roomID = 1, nextRoomID = 2, type = Room.TYPE.Start },
			new Room { roomID = 2, door = left },
			new Room { roomID = 3, nextRoomID = 4, type = Room.TYPE.Start },
			new Room { roomID = 4, door = right }
		};
		// Monster1 to 3 get monsterID 1 to 3 and moveDelay 10.
		gm._monsters = Enumerable.Range(1, 3).Select(i => {
			Monster m = Obj("Monster" + i).AddComponent<Monster>();
			m.monsterID = i;
			m.moveDelay = 10;
			return m;
		}).ToArray();

		ButtonsPanel panel = Obj("CameraPanel").AddComponent<ButtonsPanel>();
		panel.energyCount = 0.5f;
		// Cam1 to Cam4 get roomIndex 0 to 3, one per room texture.
		for (int i = 0; i < 4; i++)
		{
			RoomButton cam = Obj("Cam" + (i + 1), panel.gameObject).AddComponent<RoomButton>();
			cam.roomIndex = i;
			cam.click = click;
			cam.activeColor = new Color(1, 1, 0);
			cam.disableColor = new Color(0.3f, 0.3f, 0.3f);
			// Each cam's material starts in its disable color.
			cam.gameObject.AddComponent<Renderer>().material = new Material { color = cam.disableColor };
		}
		ActivateButton monitorButton = Obj("MonitorButton").AddComponent<ActivateButton>();
		monitorButton.on = new Texture { name = "on" };
		monitorButton.off = new Texture { name = "off" };
		// The renderer and mtl share one Material, which starts with the off texture.
		monitorButton.gameObject.AddComponent<Renderer>().material = monitorButton.mtl = new Material { mainTexture = monitorButton.off };
		monitorButton.click = click;
		// Only the two doors and the monitor button are passed as interactive objects.
		gm.iObj = new InteractiveObject[] { left, right, monitorButton };

		Help help = Obj("HelpSign").AddComponent<Help>();
		help.helpPanel = Obj("HelpPanel", null, false);
		Button("Close", help.helpPanel, help.Close);
		GameObject fade = Obj("Fade");
		// The color is black with alpha 0, so the fade starts fully transparent.
		fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		fade.AddComponent<Fade>();

		GameMenu menu = Obj("GameMenu").AddComponent<GameMenu>();
		menu.winMessage = "Level complete!";
		menu.lostMessage = "Level lost";
		menu.gamePanel = Obj("GamePanel");
		Button("Pause", menu.gamePanel, menu.OnPause);
		// The pause and end panels start inactive, unlike the game and user panels.
		menu.pausePanel = Obj("PausePanel", null, false);
		Button("Resume", menu.pausePanel, menu.OnBack);
		Button("Restart", menu.pausePanel, menu.OnRestart);
		Button("Menu", menu.pausePanel, menu.OnMenu);
		menu.endPanel = Obj("EndPanel", null, false);
		menu.finalLabel = Label("FinalLabel", menu.endPanel);
		menu.scoresLabel = Label("ScoreLabel", menu.endPanel);
		menu.starsContainer = Obj("Stars", menu.endPanel);
		menu.stars = Stars(menu.starsContainer);
		menu.nextLevelButton = Button("Next", menu.endPanel, menu.OnNextLevel);
		Button("Restart", menu.endPanel, menu.OnRestart);
		Button("Menu", menu.endPanel, menu.OnMenu);
		menu.userPanel = Obj("UserPanel");
		menu.empty = empty;
		menu.fill = fill;
		// Office content that hides with the in-game menu; the doors and the panel keep working.
		GameObject content = Obj("Content");
		content.AddComponent<ContentDisabler>();
		Obj("Props", content);

		GameObject sound = Obj("SoundPlayer");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundPlayer>();
		Obj("MApplication").AddComponent<MApplication>();
		Obj("AdsManager").AddComponent<AdsManager>();
	}

	static Door Door(string name)
	{
		Door door = Obj(name).AddComponent<Door>();
		// Each door gets its own clip and Animation, so both can use the name DoorClip;
		// Program.Look reads the state by that name.
		door.clip = new AnimationClip { name = "DoorClip", length = 1 };
		door.gameObject.AddComponent<Animation>().AddClip(door.clip, door.clip.name);
		door.indicator = Obj(name + "Light", door.gameObject).AddComponent<Light>();
		// The indicator light starts in the open color, green.
		door.openColor = door.indicator.color = new Color(0, 1, 0);
		door.closeColor = new Color(1, 0, 0);
		door.energyCount = 1;
		door.click = click;
		return door;
	}

	/// <summary>
	/// SetActive always runs Awaken, which does nothing while a scene loads.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Text>();
	}

	/// <summary>
	/// The listener is the given method bound to a component that already exists, so it is wired
	/// before any Awake.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Action onClick)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Button>().onClick.AddListener(onClick);
		return g;
	}

	static Image[] Stars(GameObject parent)
	{
		// This makes three images named Star1 to Star3 under the given parent, in that order.
		return Enumerable.Range(1, 3).Select(i => Obj("Star" + i, parent).AddComponent<Image>()).ToArray();
	}
}
