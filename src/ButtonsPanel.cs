/*
 * Drains GameManager energy by energyCount per second while active and switches the child room
 * buttons.
 */
using UnityEngine;

public class ButtonsPanel : MonoBehaviour {

	private RoomButton[] rbs;
	
	public bool isActive;
	
	int currentRoom;

	public float energyCount;

	// Use this for initialization
	void Start () {
		rbs = GetComponentsInChildren<RoomButton>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isActive) {
			GameManager.Instance.energy -= Time.deltaTime * energyCount;
		}
	}

	public void ChangeRoom(int index)
	{
		foreach (RoomButton rb in rbs)
		{
			// With index 0 and the panel active, only the first child button is lit; an inactive
			// panel switches every button off.
			rb.Switch(rb == rbs[index] && isActive);
		}
	}

	public void Switch (bool enabled)
	{
		foreach (RoomButton rb in rbs) {
			rb.Switch(enabled);
		}
	}
}
