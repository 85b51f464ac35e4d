// Stand-in for the Unity engine: the UI (Text, Image, Button, Scrollbar) and UnityEvent. They hold
// state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Scrollbar : Behaviour
	{
		float barSize = 0.2f;

		/// <summary>Clamped to 0..1.</summary>
		public float size { get { return barSize; } set { barSize = Mathf.Clamp01(value); } }
	}
}
