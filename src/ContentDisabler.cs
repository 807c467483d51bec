using UnityEngine;

public class ContentDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once inactive, Update stops running, so this object never reactivates itself.
		gameObject.SetActive(GameMenu.Instance.state == GameMenu.State.Normal);
	}
}
