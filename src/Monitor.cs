using UnityEngine;

public class Monitor : MonoBehaviour {
    public GameObject enableDisplay;
    public GameObject disableDisplay;
    public Light light;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Exactly one of the two displays is visible, and the light follows the enabled one.
    /// </summary>
    public void Switch(bool enabled)
    {
        enableDisplay.SetActive(enabled);
        disableDisplay.SetActive(!enabled);

        light.enabled = enabled;
    }
}
