using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of one level in the level picker, cloned by LevelsInfo
/// </summary>
public class Level : MonoBehaviour
{
	/// <summary>
	/// Level ID, also its build index
	/// </summary>
	public int levelID;

	/// <summary>
	/// Show the level's stars
	/// </summary>
	public bool useStars;

	public Text label;
	public GameObject lockIcon;
	public GameObject starsContainer;
	public Image[] stars;
	public Sprite empty;
	public Sprite fill;

	bool unlocked;

	void Start()
	{
		// Level 1 is always open: nothing unlocks it, and a missing status reads as locked.
		unlocked = levelID == 1 || LevelsInfo.GetStatus(levelID);
		label.text = levelID.ToString();
		lockIcon.SetActive(!unlocked);
		starsContainer.SetActive(useStars);
		int progress = LevelsInfo.GetProgress(levelID);
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].sprite = (i < progress) ? fill : empty;
		}
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	/// <summary>
	/// Loads the level if it is open
	/// </summary>
	public void OnClick()
	{
		if (unlocked)
		{
			MainMenu.Instance.LoadLevel(levelID);
		}
	}
}
