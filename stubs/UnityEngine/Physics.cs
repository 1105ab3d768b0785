// A plain stand-in for the game engine, not the engine itself: bodies, colliders, animation and sound.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class PolygonCollider2D : Behaviour
	{
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
		public ContactPoint2D(Vector2 normal) { this.normal = normal; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; }
		public ContactPoint2D[] contacts { get; }
		public Collision2D(GameObject other, ContactPoint2D contact)
		{
			gameObject = other;
			contacts = new[] { contact };
		}
	}

	/// <summary>Keeps the name of the state last played.</summary>
	public class Animator : Behaviour
	{
		public string state = "";
		public void Play(string stateName) { state = stateName; }
	}

	/// <summary>Playing writes the sound's object name to the log.</summary>
	public class AudioSource : Behaviour
	{
		public void Play() { Engine.log.Add("sound " + name); }
	}
}
