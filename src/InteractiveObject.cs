/*
 * Base for clickable scene objects: Unity's OnMouseDown on the object's collider forwards each
 * click to the virtual Action, which subclasses override, while Disable clears the interactable
 * flag.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour {
    protected RaycastHit hit;
    public bool interactable = true;

	// Use this for initialization
	protected virtual void Start () {
	}
	
	// Update is called once per frame
	protected virtual void Update () {
        if (GameManager.Instance.state != GameManager.State.Normal)
        {
            return;
        }
	}

    private void OnMouseDown()
    {
        Action();
    }
    public virtual void Action()
    {
    }
    public virtual void Disable()
    {
        interactable = false;
    }
}
