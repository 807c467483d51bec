/*
 * A door that drains energy by energyCount per second while closed. Action toggles it, recolours
 * the indicator light and plays its clip in the matching direction.
 */
using UnityEngine;

public class Door : InteractiveObject {

	Animation anim;
	public AnimationClip clip;
	public bool isClosed;
	public float energyCount;

	public Light indicator;
	public Color openColor;
	public Color closeColor;

	public AudioClip click;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		anim = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		if (isClosed) {
			GameManager.Instance.energy -= Time.deltaTime * energyCount;
		}
	}

	public override void Action ()
	{
		if (interactable) {
			base.Action ();
			isClosed = !isClosed;
			indicator.color = isClosed ? closeColor : openColor;
			float length = anim[clip.name].length;
			// Closing plays the clip backward from its end and opening plays it forward from zero,
			// so the clip runs from the closed pose to the open one.
			anim[clip.name].time = isClosed ? length : 0;
			anim[clip.name].speed = isClosed ? -1 : 1;
			anim.Play ();
			SoundPlayer.Instance.Play (click);
		}
	}

	public override void Disable()
	{
		if (isClosed) {
			Action();
		}
		base.Disable();
	}
}
