/*
 * Clickable button selecting a room: a click switches both the game and the first ButtonsPanel
 * found at Start to roomIndex, and Switch sets its active state and colour.
 */
using UnityEngine;

public class RoomButton : InteractiveObject {
    public int roomIndex;
    public bool isActive;
    private ButtonsPanel bp;
    public Color activeColor, disableColor;
    public AudioClip click;

	// Use this for initialization
	protected override void Start () {
        base.Start();
        bp = FindObjectOfType<ButtonsPanel>();
	}
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
	}

    public override void Action()
    {
        // Only an active panel and a button not already active change rooms; the click sound plays
        // regardless.
        if (bp.isActive && !isActive)
        {
            base.Action();
            GameManager.Instance.ChangeRoom(roomIndex);
            bp.ChangeRoom(roomIndex);
        }
        SoundPlayer.Instance.Play(click);
    }

    public void Switch(bool enabled)
    {
        isActive = enabled;
        renderer.material.color = isActive ? activeColor : disableColor;  
    }
}
