using UnityEngine;

public class PlayEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Starts the ending animation as soon as this object starts.
        GetComponent<MAnimatedSprite>().play(1, -1, true, null);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
