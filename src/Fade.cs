using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	Image img;
	public float targetAlpha;
	float currentAlpha;
	Color clr;

	// Use this for initialization
	void Start () {
		img = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		// The screen fades to black whenever the night is not running.
		targetAlpha = GameManager.Instance.state == GameManager.State.Normal ? 0 : 1;
		// At 0.3 per second, a full fade takes about 3.3 seconds.
		currentAlpha = Mathf.MoveTowards (currentAlpha, targetAlpha, 0.3f*Time.deltaTime);
		clr = new Color (0, 0, 0, currentAlpha);
		img.color = clr;
	}
}
