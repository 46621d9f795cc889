// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts
// call, and what the host's part (the example, the tests) needs to add components to an object and
// send it messages by name, as Unity does. There are no scenes, frames or rendering.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public static void DontDestroyOnLoad (Object target) {
		}

		/// <summary>
		/// Destroys a GameObject at once, sending OnDestroy to its components.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = (GameObject)obj;
			Console.WriteLine ("Destroy " + gameObject.name);
			gameObject.SendMessage ("OnDestroy");
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag;
		private readonly List<Component> components = new List<Component> ();

		public GameObject (string name, string tag = "Untagged") {
			this.name = name;
			this.tag = tag;
		}

		/// <summary>
		/// Adds the component and calls its Awake.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Call (component, "Awake", null);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name, private ones included, on each component that has it.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				Call (component, methodName, value);
			}
		}

		private static void Call (Component component, string methodName, object value) {
			MethodInfo method = component.GetType ().GetMethod (methodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (component, method.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Collider2D : Component {
	}

	public class AudioSource : Component {

		public void Play () {
			Console.WriteLine ("Sound played on " + gameObject.name);
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Keeps the values in memory for the run.
	/// </summary>
	public static class PlayerPrefs {

		private static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}

		public static void Save () {
		}
	}
}

namespace UnityEngine.UI {
}
