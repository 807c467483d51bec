/*
 * Toggles the shared ButtonsPanel. Each Action flips the panel's active flag, resets the lit room
 * button to the first one, swaps this button's texture and switches the Monitor to match.
 */
using UnityEngine;

public class ActivateButton : InteractiveObject {

	public Texture on;
	public Texture off;
	public Material mtl;
	ButtonsPanel bp;
	Monitor mntr;
	public AudioClip click;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		bp = FindObjectOfType<ButtonsPanel>();
		mntr = FindObjectOfType<Monitor>();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	public override void Action ()
	{
		if (interactable) {
			base.Action ();
			bp.isActive = !bp.isActive;
			bp.ChangeRoom(0);
			mtl.mainTexture = bp.isActive ? on : off;
			mntr.Switch(bp.isActive);
			SoundPlayer.Instance.Play (click);
		}
	}

	public override void Disable ()
	{
		// Turns the panel off through Action before the base Disable runs.
		if (bp.isActive) {
			Action();
		}
		base.Disable();
	}
}
