// Stand-in for Unity's UI and events (see Engine.cs): only what the scripts and the scenes use.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action listeners = delegate { };
		public void AddListener(Action call) { listeners += call; }
		public void Invoke() { listeners(); }
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1);
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Text : MonoBehaviour { public string text = ""; }

	public class Button : MonoBehaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}
