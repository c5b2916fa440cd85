// A plain stand-in for the Unity engine's API (UnityEngine, UnityEngine.UI), not the API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static readonly List<Object> live = new List<Object>();
		public string name;

		public Object () {
			live.Add (this);
		}

		public static implicit operator bool (Object o) {
			// Only null counts as false here; Unity's test is also false for a destroyed object.
			return o != null;
		}

		// Copies a GameObject's name and position.
		public static GameObject Instantiate (GameObject original) {
			// The stub gives the copy only a Transform, while Unity's Instantiate clones every
			// component and child.
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = original.transform.position;
			return copy;
		}

		// The newest live object of the type.
		public static T FindObjectOfType<T> () where T : Object {
			return (T)live.FindLast (o => o is T);
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive (bool value) {
			// Only the flag changes here; Unity would also run OnEnable and a pending Awake on the
			// components.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}

		// Calls the method, of any visibility, on each component, as the engine calls Awake and Start.
		public void SendMessage (string methodName) {
			foreach (Component component in components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (component, null);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public struct Vector3 {
		public float x, y, z;

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		// The platform the game runs on, set by the host.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString (string key) {
			return values.TryGetValue (key, out string value) ? value : "";
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}
}
