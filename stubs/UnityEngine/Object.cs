// A plain stand-in for the game engine, not the engine itself: objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, where a destroyed object compares equal to null, this stub has no equality
	/// operator, so a destroyed object still tests non-null.
	/// </summary>
	public abstract class Object
	{
		[NonSerialized] internal bool destroyed;

		public abstract string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (var pair in copies)
				if (pair.Key is Component from)
					CopyFields(from, (Component)pair.Value, copies);
			return (T)copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.parent = parent;
			parent?.children.Add(copy.transform);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component component in source.components)
				if (!(component is Transform))
					copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute)))
						continue;
					object value = field.GetValue(from);
					if (value is Object reference && copies.TryGetValue(reference, out Object inCopy))
						value = inCopy;
					field.SetValue(to, value);
				}
		}

		/// <summary>Takes the object out at the end of the frame; a GameObject also loses its children and coroutines.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.destroys.Add(obj);
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public override string name { get; set; }
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag here; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script)
				Engine.scripts.Add(script);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get => owner; internal set => owner = value; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		/// <summary>Finds the method by name and runs it at once up to its first yield.</summary>
		public void StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.Method(GetType(), methodName);
			Engine.RunCoroutine(this, (IEnumerator)method.Invoke(this, null));
		}
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 localPosition;

		/// <summary>
		/// Parents add only their offset here; Unity also applies the parents' rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}
	}
}
