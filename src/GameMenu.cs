using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Class that manager game menu
/// </summary>
public class GameMenu : MonoBehaviour
{
	public enum State
	{
		Normal,
		Pause,
		Complete
	}

	/// <summary>
	/// Static instance of GameMenu
	/// </summary>
	public static GameMenu Instance;

	/// <summary>
	/// Game Panel object
	/// Contain UI for Playing
	/// </summary>
	public GameObject gamePanel;

	/// <summary>
	/// Pause Panel object
	/// Contain UI for PAUSE state
	/// </summary>
	public GameObject pausePanel;

	/// <summary>
	/// End Panel object
	/// Contain UI for COMPLETE state
	/// </summary>
	public GameObject endPanel;

	/// <summary>
	/// User Panel object
	/// Contain User UI
	/// </summary>
	public GameObject userPanel;

	/// <summary>
	/// Text msg for end game
	/// </summary>
	public Text finalLabel;

	/// <summary>
	/// Message when player complete the level
	/// </summary>
	public string winMessage = "Complete";

	/// <summary>
	/// Message when player lost the level
	/// </summary>
	public string lostMessage = "Complete";

	/// <summary>
	/// Stars container object
	/// </summary>
	public GameObject starsContainer;

	/// <summary>
	/// Button for next level object
	/// </summary>
	public GameObject nextLevelButton;

	/// <summary>
	/// Stars array
	/// </summary>
	public Image[] stars;

	/// <summary>
	/// Star empty icon
	/// </summary>
	public Sprite empty;

	/// <summary>
	/// Star fill icon
	/// </summary>
	public Sprite fill;

	/// <summary>
	/// Text for scores label
	/// </summary>
	public Text scoresLabel;

	/// <summary>
	/// The scores in the end game panel
	/// </summary>
	private int scores;

	/// <summary>
	/// The progress in the end game panel
	/// </summary>
	private int progress;

	/// <summary>
	/// Delay before the end game panel become visible
	/// </summary>
	public float endDelay = 3.0f;

	/// <summary>
	/// State of GameMenu
	/// </summary>
	public State state;

	/// <summary>
	/// Init Instance
	/// </summary>
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Restart timeScale 
	/// Because when scene changed timeScale value saving
	/// </summary>
	void Start()
	{
		// Time.timeScale carries over between scenes, and both pause and the end panel set it to
		// 0, so a scene loaded from them would otherwise start frozen.
		Time.timeScale = 1;

	}

	/// <summary>
	/// Check if now is last level in scene
	/// </summary>
	bool isLastLevel
	{
		// True only in the last scene of Build Settings, where no next level is offered or
		// unlocked.
		get{ return Application.loadedLevel == Application.levelCount - 1;}
	}

	/// <summary>
	/// On Pause
	/// </summary>
	public void OnPause()
	{
		// This stops scaled time, so WaitForSeconds waits, including the end delay, do not count
		// down until play resumes.
		Time.timeScale = 0;
		gamePanel.SetActive(false);
		pausePanel.SetActive(true);
		userPanel.SetActive(false);

		state = State.Pause;
		MApplication.instance.pause = true;
	}

	/// <summary>
	/// On Back
	/// </summary>
	public void OnBack()
	{
		Time.timeScale = 1;
		gamePanel.SetActive(true);
		pausePanel.SetActive(false);
		userPanel.SetActive(true);
		state = State.Normal;
		MApplication.instance.pause = false;
	}
	
	/// <summary>
	/// On Restart level
	/// </summary>
	public void OnRestart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// On load next level
	/// </summary>
	public void OnNextLevel()
	{
		if(!isLastLevel)
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}

	/// <summary>
	/// Load Menu
	/// </summary>
	public void OnMenu()
	{
		Application.LoadLevel(0);
	}

	/// <summary>
	/// On end game
	/// </summary>
	/// <param name="won">if set to <c>true</c> [won].</param>
	public void OnEnd(bool won)
	{
		// The coroutine runs only up to its first wait before this call returns. Fields set just
		// after StartCoroutine are therefore in place when the panel reads them endDelay seconds
		// later.
		StartCoroutine(WaitForEndGame(won));
	}

	/// <summary>
	/// On end game
	/// </summary>
	/// <param name="scores">score count.</param>
	public void OnEnd(int scores)
	{
		StartCoroutine(WaitForEndGame(true));
		this.scores = scores;
	}

	/// <summary>
	/// On end game
	/// </summary>
	/// <param name="scores">score count.</param>
	/// <param name="progress">progress count</param>
	public void OnEnd(int scores, int progress)
	{
		StartCoroutine(WaitForEndGame(true));
		this.scores = scores;
		this.progress = progress;
	}

	/// <summary>
	/// Coroutine for end delay
	/// </summary>
	/// <param name="won">if set to <c>true</c> [won].</param>
	IEnumerator WaitForEndGame(bool won)
	{
		/// Waiting
		yield return new WaitForSeconds(endDelay);

		/// Change state
		state = State.Complete;
		/// Disable Panels
		gamePanel.SetActive(false);
		pausePanel.SetActive(false);
		userPanel.SetActive(false);
		/// Activate endPanel
		endPanel.SetActive(true);
		/// Setup UI
		nextLevelButton.SetActive(!isLastLevel && won);
		// Stars show only on a win in a game that uses them. UseStars is set by the level menu
		// scene.
		starsContainer.SetActive(LevelsInfo.UseStars && won);
		finalLabel.text = won ? winMessage : lostMessage;
		scoresLabel.text = scores.ToString();
		/// Set timescale to 0
		Time.timeScale = 0;
		/// Send AdsManager command for show interestial ad
		if(AdsManager.Instance != null)
		{
			// The ad is requested after timeScale is 0, so the game stays frozen behind it.
			AdsManager.Instance.ShowInterestial();
		}


		if(won)
		{
			/// Unlock next cevel
			if(!isLastLevel)
			{
				// Build index + 1 is the next level's ID, because level IDs start at 1 and index 0
				// is the menu.
				LevelsInfo.SetStatus(Application.loadedLevel + 1, true);
			}

			if(LevelsInfo.UseStars)
			{
				/// Setup stars
				for(int i = 0; i < stars.Length; i++)
				{
					// progress is the star count. With progress 2 and three stars, the first two
					// are filled. The saved value is clamped, so 5 saves as 3 and -1 as 0.
					stars[i].sprite = (i < progress) ? fill : empty;
				}
				/// Save progress
				LevelsInfo.SetProgress(Application.loadedLevel, Mathf.Clamp(progress, 0, stars.Length));
			}
		}
	}

}
