// Plain stand-in for the Unity engine: objects, components and behaviours as src/ and the start call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || ReferenceEquals(a, b) && !IsNull(a); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Makes an empty GameObject named after the original plus (Clone); Unity copies its
			// components and children.
			return (T)(Object)new GameObject(((GameObject)(Object)original).name + "(Clone)");
		}

		// Removed at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		internal virtual void MarkDestroyed() { destroyed = true; }
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf { get; private set; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.AwakeAll(this);
		}

		internal override void MarkDestroyed()
		{
			base.MarkDestroyed();
			foreach (Component c in components) c.MarkDestroyed();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		/// <summary>
		/// A plain field here: setting it keeps localPosition, so the world position shifts;
		/// Unity's parent setter keeps the world position.
		/// </summary>
		public Transform parent;

		// The parent's position plus the local position.
		public Vector3 position
		{
			get
			{
				if (parent == null) return localPosition;
				Vector3 p = parent.position;
				return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z);
			}
			set
			{
				Vector3 p = parent == null ? new Vector3() : parent.position;
				localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition
		{
			// Plain localPosition here; in Unity it is measured from the anchors and depends on
			// the pivot.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Engine.Step(c);
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, false);
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++) args[i] = parameters[i].DefaultValue;
			if (hasValue) args[0] = value;
			return StartCoroutine((IEnumerator)method.Invoke(this, args));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Ignored here; in Unity, AddComponent on a class with this attribute also adds the
		/// required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
