using UnityEngine;
using UnityEngine.UI;

public class MAnimatedSprite : MonoBehaviour {

	public Sprite[] sprites;
	public float frameTime = 0.1f;

	Image img;
	int frame;
	int step;
	int loops;
	float timer;
	bool playing;
	System.Action onComplete;

	void Awake () {
		img = GetComponent<Image>();
	}

	/// <summary>
	/// Shows the sprites in turn, step frames each frameTime (1 forward, -1 backward), loops times
	/// through (-1 for ever), from the first frame again if restart; onComplete, if any, is called at
	/// the end.
	/// </summary>
	public void play (int step, int loops, bool restart, System.Action onComplete) {
		this.step = step;
		this.loops = loops;
		this.onComplete = onComplete;
		if (restart) {
			frame = step > 0 ? 0 : sprites.Length - 1;
		}
		timer = 0;
		playing = true;
		img.sprite = sprites[frame];
	}

	void Update () {
		if (!playing) return;
		timer += Time.deltaTime;
		if (timer < frameTime) return;
		timer -= frameTime;
		frame += step;
		if (frame < 0 || frame >= sprites.Length) {
			frame = step > 0 ? 0 : sprites.Length - 1;
			if (loops > 0 && --loops == 0) {
				playing = false;
				if (onComplete != null) onComplete ();
				return;
			}
		}
		img.sprite = sprites[frame];
	}
}
