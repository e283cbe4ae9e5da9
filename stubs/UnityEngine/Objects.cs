// Stand-in for part of the Unity engine, not Unity's code: the objects, components and messages
// that this project's scripts call, written from their calls.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;

		public static implicit operator bool (Object o) {
			return (object)o != null;
		}
	}

	public sealed class GameObject : Object {
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		// An inactive parent hides its children.
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		// Unity's serializer makes every public GUIStyle field of a component, so none is null.
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			foreach (FieldInfo f in typeof(T).GetFields ())
				if (f.FieldType == typeof(GUIStyle) && f.GetValue (c) == null)
					f.SetValue (c, new GUIStyle ());
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		// Calls the method of that name (private ones too) on every script of this object; none on an inactive one.
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && ((MonoBehaviour)c).Call (methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			gameObject.SendMessage (methodName, null, options);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			gameObject.SendMessage (methodName, value, options);
		}
	}

	// Keeps the world position; the local one is taken from the parent's.
	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		public Vector3 localPosition {
			get { return parent == null ? position : position - parent.position; }
			set { position = parent == null ? value : parent.position + value; }
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((Engine.now + time, this, methodName));
		}

		// Runs a message of this script by name; false when it has none. Like Unity, an exception is logged and play goes on.
		internal bool Call (string methodName, object value) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return true;
		}
	}
}
