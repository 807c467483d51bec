using UnityEngine;

/// <summary>
/// Class that filled Level panel with buttons depend on levels sounts
/// </summary>
public class LevelsInfo : MonoBehaviour
{
	/// <summary>
	/// Count of levels
	/// </summary>
	public int levelsCount;

	/// <summary>
	/// Use stars for progress
	/// </summary>
	public bool useStars;
	/// <summary>
	/// Global access
	/// </summary>
	public static bool UseStars;

	/// <summary>
	/// Level button prefab
	/// </summary>
	public Level buttonPrefab;

	/// <summary>
	/// Level panel
	/// </summary>
	public GameObject container;

	// Use this for initialization
	void Start ()
	{
		// Copied to a static so it outlives this scene and GameMenu can read it in level scenes.
		// It stays false if this menu has not started first.
		UseStars = useStars;

		SetupGrid();
	}

	/// <summary>
	/// Setup LevelPanel
	/// </summary>
	void SetupGrid ()
	{
		/// Init button
		buttonPrefab.useStars = useStars;

		/// Setup buttons
		for (int i = 1; i <= levelsCount; i++)
		{
			// The prefab was given useStars above, so every clone copies it.
			Level level = Instantiate(buttonPrefab) as Level;
			// false keeps the prefab's local layout values instead of its world position.
			level.transform.SetParent(container.transform, false);
			level.transform.localScale = new Vector3(1, 1, 1);
			level.name = "level" + i;
			// IDs run from 1 to levelsCount, matching build indices with the menu at index 0.
			level.levelID = i;
		}
	}

	/// <summary>
	/// Gets the status for level id
	/// </summary>
	/// <returns><c>true</c>, if status is unlocked<c>false</c> otherwise.</returns>
	/// <param name="levelID">Level I.</param>
	public static bool GetStatus(int levelID)
	{
		string key = "levelStatus" + levelID;
		// Status is stored as the string "true" or "false". A missing key reads as locked.
		if(PlayerPrefs.GetString(key, "false") == "true") {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the level's nunmber of stars
	/// </summary>
	/// <returns>Nunmber of stars.</returns>
	/// <param name="levelID">Level I.</param>
	public static int GetProgress(int levelID)
	{
		string key = "levelProgress" + levelID;
		// A level with no saved progress reads as 0 stars.
		return PlayerPrefs.GetInt(key, 0);
	}


	/// <summary>
	/// Sets the level's status
	/// </summary>
	/// <param name="levelID">Level I.</param>
	/// <param name="unlocked">If set to <c>true</c> [unlocked].</param>
	public static void SetStatus(int  levelID, bool unlocked)
	{
		string text = unlocked ? "true" : "false";
		PlayerPrefs.SetString("levelStatus" + levelID, text);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets the level's progress (nember of stars)
	/// </summary>
	/// <param name="levelID">Level I.</param>
	/// <param name="progress">Progress.</param>
	public static void SetProgress(int levelID, int progress)
	{
		// Overwrites any earlier star count for the level, higher or not. Save writes it out now,
		// so it is kept even if the app is killed before a normal quit.
		PlayerPrefs.SetInt("levelProgress" + levelID, progress );
		PlayerPrefs.Save();
	}


}
