/*
 * Runs the night loop. A timer counts up to SPD seconds each night while energy drains; running
 * out of energy loses the game, and reaching SPD wins the night. A win shows a message and, after
 * a pause, starts the next night with more monsters. After the last night, the scene reloads once
 * a countdown ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public enum State {
		Normal,
		Complete
	}

	public Texture[] roomsImages;
	public Material roomImage;
	int currentRoom = 0;
	public GameObject[] monsters;
	public float maxEnergy;
	public float energy;
	public Image energyImg;
	
	float currentTime;
	public int currentNight = 0;
	public int monstersCount = 1;
	public float SPD = 100;
	public float nightsCount = 7;
	public Text timeLabel;
	public Text endMsg;
	public State state;

	public static GameManager Instance;

	public List<Room> startRooms = new List<Room>();

	string[] finishTexts = {
		"Congratulations! \n The 1st night is over. \n But not the game.......",
		"Well done! \n You are still alive. \n And it was the 2nd night.",
		"The 3rd night is over, \n but not our party!",
		"The 4th night is OVER!",
		"Did you have fun last night? \n It was the 5th night.",
		"They are still there, \n waiting for you. \n One more night. \n The 6th night is over.",
		"The 7th night, it was the 7th night. You survived!"
	};

	public InteractiveObject[] iObj;
	public GameObject monsterImg;
	public AudioClip monsterSound;

	public Room[] _rooms;
	public Monster[] _monsters;
	
	void Awake () {
		// Set in Awake so other scripts can use Instance from their Start.
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		energy = maxEnergy;
		foreach (Room r in _rooms) {
			if (r.type == Room.TYPE.Start) {
				startRooms.Add (r);
			}
		}
		monstersCount = 1;
		BornMonsters ();
	}
	
	void Update () {
		if (state != State.Normal) return;

		if (Input.GetKeyDown (KeyCode.Space))
			OnEnd();
		if (Input.GetKeyDown (KeyCode.E)) 
			OnWon ();

		// StartCoroutine runs WaitForEndGame up to its first yield at once, so state becomes
		// Complete this frame and the guard above stops repeat calls.
		if (energy < 0) EnergyNull();
		energyImg.fillAmount = energy / maxEnergy;
		if (currentTime < SPD) {
			currentTime += Time.deltaTime;
		} else {
			OnWon();
		}
		// With SPD 100 and currentTime 50, the hour is Floor(3.5), shown as 3:00 AM.
		timeLabel.text = "Night  " + (currentNight + 1).ToString() + "  " + Mathf.Floor(currentTime/SPD * 7) + ":00 AM";
		
	}
	
	public void ChangeRoom (int room) {
		currentRoom = room;
		roomImage.mainTexture = roomsImages [currentRoom];
		foreach (GameObject m in monsters) {
			m.SetActive (false);
		}
		RefreshDisplay ();
	}
	
	public void RefreshDisplay () {
		// Room data is read one past currentRoom, so _rooms must hold index currentRoom + 1.
		if (_rooms [currentRoom + 1].monster != null) {
			monsters [Random.Range (0, monsters.Length)].SetActive (true);
		}
	}
	
	public void EnergyNull () {
		foreach (InteractiveObject io in iObj) {
			io.Disable();
		}
		StartCoroutine (WaitForEndGame());
	}
	
	IEnumerator WaitForEndGame () {
		state = State.Complete;
		yield return new WaitForSeconds (5);
		GameOver();
	}

	IEnumerator WaitForRestart () {
		// currentNight is still the night just finished: one monster after night index 0, two
		// after index 1 or 2, then three.
		if (currentNight < 1) {
			monstersCount = 1;
		} else if (currentNight < 3) {
			monstersCount = 2;
		} else {
			monstersCount = 3;
		}
		DieMonsters ();
		yield return new WaitForSeconds (5);
		state = State.Normal;
		currentTime = 0;
		currentNight++;
		energy = maxEnergy;
		endMsg.gameObject.SetActive (false);
		timeLabel.gameObject.SetActive (true);
		BornMonsters ();
	}
	
	IEnumerator WaitForRestartGame () {
		yield return new WaitForSeconds (3);
		monsterImg.SetActive (false);
		int timer = 10;
		while (timer > 0) {
			endMsg.gameObject.SetActive (true);
			endMsg.text = "Restart game after " + timer.ToString () + " seconds...";
			yield return new WaitForSeconds (1);
			timer--;
		}
		// Reloads the current scene, which resets all state.
		Application.LoadLevel (Application.loadedLevel);
	}
	
	void BornMonsters () {
		// _monsters must hold at least monstersCount entries.
		for (int i = 0; i < monstersCount; i++) {
			_monsters[i].Born();
		}
	}
	
	void DieMonsters () {
		foreach (Monster m in _monsters)
			m.Die ();
	}
	
	void GameOver () {
		monsterImg.SetActive (true);
		SoundPlayer.Instance.Play (monsterSound);
		timeLabel.gameObject.SetActive (false);
		StartCoroutine (WaitForRestartGame ());
	}

	public void OnEnd () {
		StartCoroutine (WaitForEndGame ());
		foreach (Monster m in _monsters) {
			Destroy (m.gameObject);
		}
	}

	public void OnWon () {
		state = State.Complete;
		endMsg.gameObject.SetActive (true);
		endMsg.text = finishTexts[currentNight];
		timeLabel.gameObject.SetActive (false);
		// With nightsCount 7, night index 6 fails this test, so the monsters are destroyed and the
		// scene reloads after the countdown; finishTexts holds one entry per night.
		if (currentNight < nightsCount - 1) {
			StartCoroutine (WaitForRestart());
		} else {
			foreach (Monster m in _monsters) {
				Destroy (m.gameObject);
			}
			StartCoroutine (WaitForRestartGame());
		}
	}
}
