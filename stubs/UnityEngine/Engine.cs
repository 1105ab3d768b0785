// A plain stand-in for the game engine, not the engine itself: scenes, frames, coroutines,
// collisions and the log. The start (play/) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Object> destroys = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static string pendingScene;
		static double fixedTime;
		static long frames;

		/// <summary>Sounds, addresses opened and exceptions, in the order they came.</summary>
		public static readonly List<string> log = new List<string>();
		public static string scene { get; private set; }
		public static double time { get; private set; }
		/// <summary>How many scenes have been built since the program began.</summary>
		public static int loads { get; private set; }
		internal static double scaledTime;

		/// <summary>The objects of the scene, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> sceneObjects => objects;

		public static void Register(string name, Action builder) { builders[name] = builder; }

		/// <summary>Starts the program afresh at a scene, where one of that name is registered: saved values are read again, statics of the scripts stay.</summary>
		public static bool Begin(string name)
		{
			if (!builders.ContainsKey(name))
				return false;
			log.Clear();
			time = scaledTime = fixedTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.Reload();
			Build(name);
			return true;
		}

		static void Build(string name)
		{
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			destroys.Clear();
			scene = name;
			loads++;
			builders[name]();
		}

		internal static void Load(string name)
		{
			if (builders.ContainsKey(name))
				pendingScene = name;
			else
				log.Add("exception: no scene named " + name);
		}

		/// <summary>Takes a built object and its children out of the scene, to be kept as a prefab.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Component component in prefab.components)
				scripts.Remove(component as MonoBehaviour);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
			return prefab;
		}

		static bool Runs(MonoBehaviour script)
		{
			return script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
		}

		/// <summary>One frame of game time; input (a click, a toggle, a collision) comes after the Starts.</summary>
		public static void Frame(Action input = null)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
				if (!script.started && Runs(script))
				{
					script.started = true;
					if (Call(script, "Start") is IEnumerator routine)
						RunCoroutine(script, routine);
				}
			if (input != null)
				Guard("input", input);
			for (fixedTime += step * Time.timeScale; fixedTime >= step - 1e-6; fixedTime -= step)
			{
				foreach (GameObject o in objects.ToArray())
				{
					Rigidbody2D body = o.GetComponent<Rigidbody2D>();
					if (body != null && o.activeInHierarchy)
						o.transform.position += (Vector3)(body.velocity * step);
				}
				foreach (MonoBehaviour script in scripts.ToArray())
					if (script.started && Runs(script))
						Call(script, "FixedUpdate");
			}
			foreach (MonoBehaviour script in scripts.ToArray())
				if (script.started && Runs(script))
					Call(script, "Update");
			time += step;
			frames++;
			scaledTime += step * Time.timeScale;
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (routine.nextFrame ? frames > routine.frame : scaledTime >= routine.resumeAt - 1e-6)
					Step(routine);
			}
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (Object obj in destroys.ToArray())
			{
				if (obj is GameObject gone)
					Remove(gone);
				else if (obj is Component component)
				{
					component.destroyed = true;
					component.gameObject.components.Remove(component);
					scripts.Remove(component as MonoBehaviour);
				}
			}
			destroys.Clear();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Build(name);
			}
		}

		static void Remove(GameObject gone)
		{
			gone.destroyed = true;
			objects.Remove(gone);
			foreach (Component component in gone.components)
			{
				component.destroyed = true;
				scripts.Remove(component as MonoBehaviour);
			}
			gone.transform.parent?.children.Remove(gone.transform);
			foreach (Transform child in gone.transform.children.ToArray())
				Remove(child.gameObject);
		}

		/// <summary>The ball meets the other object: both scripts hear of it when both have a collider.</summary>
		public static bool Collide(GameObject ball, GameObject other)
		{
			if (ball.GetComponent<PolygonCollider2D>() == null || other.GetComponent<PolygonCollider2D>() == null)
				return false;
			Vector2 normal = ((Vector2)(ball.transform.position - other.transform.position)).normalized;
			if (normal.x == 0 && normal.y == 0)
				normal = new Vector2(0, 1);
			Tell(ball, other, normal);
			Tell(other, ball, normal);
			return true;
		}

		static void Tell(GameObject to, GameObject other, Vector2 normal)
		{
			var collision = new Collision2D(other, new ContactPoint2D(normal));
			foreach (Component component in to.components.ToArray())
				if (component is MonoBehaviour script && Runs(script))
					Call(script, "OnCollisionEnter2D", collision);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		static object Call(MonoBehaviour script, string name, params object[] args)
		{
			MethodInfo method = Method(script.GetType(), name);
			object result = null;
			if (method != null)
				Guard(script.GetType().Name + "." + name, () => result = method.Invoke(script, args.Length == 0 ? null : args));
			return result;
		}

		/// <summary>An exception thrown by a script is written to the log and the game goes on.</summary>
		static void Guard(string where, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				log.Add("exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
			}
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public bool nextFrame;
			public long frame;
		}

		internal static void RunCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			bool more = false;
			Guard(routine.owner.GetType().Name + " coroutine", () => more = routine.body.MoveNext());
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			routine.nextFrame = !(routine.body.Current is WaitForSeconds);
			routine.frame = frames;
			if (routine.body.Current is WaitForSeconds wait)
				routine.resumeAt = scaledTime + wait.seconds;
		}
	}
}
