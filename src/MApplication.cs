using UnityEngine;

/// <summary>
/// Application state shared by the menus
/// </summary>
public class MApplication : MonoBehaviour
{
	/// <summary>
	/// Static instance of MApplication
	/// </summary>
	public static MApplication instance;

	/// <summary>
	/// Set while the game is paused
	/// </summary>
	public bool pause;

	void Awake()
	{
		instance = this;
	}
}
