using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Play energy: Play spends it, it is kept in PlayerPrefs, and while enabled one unit comes back
/// each restoreTime seconds, up to maxCount
/// </summary>
public class Energy : MonoBehaviour
{
	/// <summary>
	/// Static instance of Energy
	/// </summary>
	public static Energy Instance;

	/// <summary>
	/// Energy left
	/// </summary>
	public int count;

	/// <summary>
	/// Most energy
	/// </summary>
	public int maxCount = 5;

	/// <summary>
	/// Seconds for one unit to come back
	/// </summary>
	public float restoreTime = 60;

	/// <summary>
	/// Text of the energy bar
	/// </summary>
	public Text label;

	float timer;

	void Awake()
	{
		Instance = this;
		count = PlayerPrefs.GetInt("energy", maxCount);
		label.text = count.ToString();
	}

	void Update()
	{
		// Unscaled, since the menu may come back from a paused level with timeScale 0.
		timer = count < maxCount ? timer + Time.unscaledDeltaTime : 0;
		if (timer >= restoreTime)
		{
			timer -= restoreTime;
			ChangeEnergy(1);
		}
	}

	/// <summary>
	/// Adds to the energy, within 0 and maxCount, and saves it
	/// </summary>
	public void ChangeEnergy(int delta)
	{
		count = Mathf.Clamp(count + delta, 0, maxCount);
		PlayerPrefs.SetInt("energy", count);
		PlayerPrefs.Save();
		label.text = count.ToString();
	}
}
