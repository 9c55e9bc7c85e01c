// Stand-in for the Unity engine: scene objects, components and the host's frame step. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		internal static readonly List<GameObject> scene = new List<GameObject>();

		public string name;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		/// <summary>Every object of the scene, active or not, in the order made (for the host).</summary>
		public static IEnumerable<GameObject> all => scene.ToArray();

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>Calls the method of that name, public or not, on each behaviour of this object, as Unity does.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				Engine.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class SerializeField : Attribute { }

	/// <summary>What the host calls: the frame step and a fresh scene.</summary>
	public static class Engine {

		/// <summary>Start on each new active behaviour, then FixedUpdate, then Update on each active one.</summary>
		public static void Step() {
			foreach (GameObject g in GameObject.scene) {
				foreach (Rigidbody body in g.GetComponents<Rigidbody>()) { body.ClearForces(); }
			}
			foreach (string method in new[] { "Start", "FixedUpdate", "Update" }) {
				foreach (GameObject g in GameObject.scene.ToArray()) {
					foreach (MonoBehaviour behaviour in g.GetComponents<MonoBehaviour>()) {
						if (!g.activeInHierarchy || (method == "Start") == behaviour.started) { continue; }
						if (method == "Start") { behaviour.started = true; }
						Call(behaviour, method, new object[0]);
					}
				}
			}
			Time.time += Time.deltaTime;
			Input.EndStep();
		}

		/// <summary>Empties the scene, before the host builds the next one.</summary>
		public static void Clear() { GameObject.scene.Clear(); }

		/// <summary>The engine as a new program finds it: no scene, no saved settings, no input.</summary>
		public static void Reset() {
			Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Time.time = 0;
			Time.timeScale = 1;
			Application.Reset();
			Screen.SetResolution(1920, 1080, true);
			QualitySettings.SetQualityLevel(0, true);
			AudioListener.volume = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}

		internal static void Call(MonoBehaviour behaviour, string name, object[] args) {
			MethodInfo method = behaviour.GetType()
				.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method == null) { return; }
			try {
				method.Invoke(behaviour, args);
			} catch (TargetInvocationException e) {
				// Unity logs a script's exception and goes on with the next one.
				Debug.Log(e.InnerException);
			}
		}
	}
}
