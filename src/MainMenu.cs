using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu class
/// </summary>
public class MainMenu : MonoBehaviour
{
	public enum State
	{
		Init,
		Menu,
		Settings,
		Levels,
		Loading,
		Exit
	}


	/// <summary>
	/// Init panel GameObject
	/// </summary>
	public GameObject initPanel;

	/// <summary>
	/// Main panel GameObject
	/// </summary>
	public GameObject mainPanel;

	/// <summary>
	/// Settings panel GameObject
	/// </summary>
	public GameObject settingsPanel;

	/// <summary>
	/// Levels panel GameObject
	/// </summary>
	public GameObject levelsPanel;

	/// <summary>
	/// Exit panel GameObject
	/// </summary>
	public GameObject exitPanel;

	/// <summary>
	/// Loading panel GameObject
	/// </summary>
	public GameObject loadingPanel;

	/// <summary>
	/// Has game levels
	/// </summary>
	public bool hasLevels;

	/// <summary>
	/// For full functionality require internet connection
	/// </summary>
	public bool requireInternet;

	/// <summary>
	/// The use energy.
	/// </summary>
	public bool useEnergy;

	/// <summary>
	/// Text for debug
	/// </summary>
	public Text notify;

	/// <summary>
	/// Confirm Button
	/// </summary>
	public GameObject confirmButton;

	/// <summary>
	/// The energy bar
	/// </summary>
	public GameObject energyBar;

	/// <summary>
	/// Now state
	/// </summary>
	public State state;

	/// <summary>
	/// Instance of MainMenu class
	/// </summary>
	public static MainMenu Instance;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Init Loading
	/// </summary>
	void Start ()
	{
		// state starts at Init, the enum's first value unless set in the Inspector. Loading relies
		// on this so that BackButton moves to the main menu.
		Loading();
	}
	
	// Update is called once per frame
	void Update ()
	{
		/// If input key Backspace(Android) or Escape(PC) then back
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// On Android the back button arrives as Escape.
			BackButton();
		}
	}

	/// <summary>
	/// Loading functions
	/// </summary>
	void Loading()
	{
		/// Prevent to sleeping device when player not touch the screen
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		/// Init panels
		initPanel.SetActive(true);
		mainPanel.SetActive(false);
		settingsPanel.SetActive(false);
		levelsPanel.SetActive(false);
		exitPanel.SetActive(false);

		/// Setup debuge text
		notify.text = "Loading...";
		/// Hide confirm button
		confirmButton.SetActive(false);
		/// Setting visible energy bar regarding to usage
		energyBar.SetActive(useEnergy);
		/// For Energy Customizing Inspector 
		Energy.Instance.enabled = useEnergy;

		// Checked once at startup. If offline with requireInternet set, the init panel stays up
		// with the confirm button.
		if (requireInternet && Application.internetReachability == NetworkReachability.NotReachable)
		{
			notify.text = "For full functionality need internet connection.";
			confirmButton.SetActive(true);
		}
		else if (useEnergy && Energy.Instance.count <= 0)
		{
			// No button is shown, so the init panel stays up here.
			notify.text = "Low energy. Please wait...";
			confirmButton.SetActive(false);
		}
		else
		{
			// From Init this switches to the main panel.
			BackButton();
		}
	}


	/// <summary>
	/// Use when the button Play pressed
	/// </summary>
	public void PlayButton()
	{
		/// If no have levels
		if(!hasLevels)
		{
			/// Load level, index = 1(second level in Build Setting)
			LoadLevel(1);
		}
		else 
		{
			/// if hav levels chose level to play
			LevelsButton();
		}
		// Energy is spent on every press, whether a level loads or the level picker opens.
		if(useEnergy && Energy.Instance != null)
		{
			Energy.Instance.ChangeEnergy(-1);
		}
	}

	/// <summary>
	/// Launch level
	/// </summary>
	/// <param name="id">Level index in Build Setting</param>
	public void LoadLevel(int id)
	{
		// Loading has no case in BackButton, so Escape does nothing once a load starts.
		state = State.Loading;
		loadingPanel.SetActive(true);
		mainPanel.SetActive(false);
		levelsPanel.SetActive(false);
		Application.LoadLevel(id);
	}

	/// <summary>
	/// Use when the button Levels pressed
	/// </summary>
	public void LevelsButton()
	{
		mainPanel.SetActive(false);
		levelsPanel.SetActive(true);
		state = State.Levels;
	}

	/// <summary>
	/// Use when the button Settings pressed
	/// </summary>
	public void SettingsButton()
	{
		mainPanel.SetActive(false);
		settingsPanel.SetActive(true);
		state = State.Settings;
	}

	/// <summary>
	/// Use when the button Exit pressed
	/// </summary>
	public void ExitButton()
	{
		Application.Quit();
	}

	/// <summary>
	/// Use when the button Back pressed
	/// </summary>
	public void BackButton()
	{
		// Back returns every sub-panel to Menu, and from Menu opens the exit prompt. Back from the
		// prompt returns to the menu rather than quitting.
		switch(state)
		{
			/// From Init state
			case State.Init:
				/// Set active mainPanel
				mainPanel.SetActive(true);
				/// De active init panel
				initPanel.SetActive(false);
				/// Set state = Menu
				state = State.Menu;
				break;
			/// From Menu state
			case State.Menu:
				/// De active mainPanel
				mainPanel.SetActive(false);
				/// Set active exit panel
				exitPanel.SetActive(true);
				/// Set state = Exit
				state = State.Exit;
				break;
			/// From Levels state
			case State.Levels:
				/// Set active mainPanel
				mainPanel.SetActive(true);
				/// De active levels panel
				levelsPanel.SetActive(false);
				/// Set state = Menu
				state = State.Menu;
				break;
			case State.Settings:
				/// Set active mainPanel
				mainPanel.SetActive(true);
				/// De active settings panel
				settingsPanel.SetActive(false);
				/// Set state = Menu
				state = State.Menu;
				break;
			case State.Exit:
				/// Set active mainPanel
				mainPanel.SetActive(true);
				/// De active exit panel
				exitPanel.SetActive(false);
				/// Set state = Menu
				state = State.Menu;
				break;
		}
	}
}
