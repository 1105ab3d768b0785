// A plain stand-in for the game engine, not the engine itself: the UI components the scripts use.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 1);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		/// <summary>What a press calls; the start joins it to the scripts.</summary>
		public Action onClick;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Empty: the scripts import this namespace and use nothing from it.</summary>
	public class Social
	{
	}
}
