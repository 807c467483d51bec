using UnityEngine;

public class Help : InteractiveObject {
    public GameObject helpPanel;

	// Use this for initialization
	protected override void Start () {
        // Clicking shows the help panel; Close hides it again.
        base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
	}

    public override void Action()
    {
        base.Action();
        helpPanel.SetActive(true);
    }

    public void Close()
    {
        helpPanel.SetActive(false);
    }
}
