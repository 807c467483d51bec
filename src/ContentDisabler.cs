using UnityEngine;

public class ContentDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Hides the children rather than this object, so Update keeps running and shows them again.
		foreach (Transform child in transform) {
			child.gameObject.SetActive(GameMenu.Instance.state == GameMenu.State.Normal);
		}
	}
}
