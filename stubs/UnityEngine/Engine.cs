// A plain stand-in for the Unity engine, not the engine itself: the frame loop, scene loading, time,
// screen and input, which the host (player/) drives. Written for this project from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the active objects and scripts in creation order, the scene
	/// table and one frame at a time.
	/// </summary>
	static class Engine {
		internal class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float wake;
		}

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		public static readonly List<Object> destroying = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		public static string loading;
		public static float time;

		/// <summary>
		/// Empties the scene, kept objects too, for a new start.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				Object.Kill(go);
			}
			scripts.Clear();
			destroying.Clear();
			coroutines.Clear();
			loading = null;
			AndroidJavaObject.calls.Clear();
		}

		/// <summary>
		/// Takes an object and its children out of the scene: a prefab waits for Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			scripts.RemoveAll(m => m.gameObject == go);
			foreach (Transform child in go.transform.children) {
				Prefab(child.gameObject);
			}
			return go;
		}

		/// <summary>
		/// One frame: its touches and key, Start of new scripts, Update of each active script,
		/// coroutines, then destroys and a pending level load.
		/// </summary>
		public static void Frame(KeyCode key = KeyCode.None, params Touch[] touches) {
			Input.key = key;
			Input.touches = touches;
			time += Time.deltaTime;
			MonoBehaviour[] now = scripts.Where(Active).ToArray();
			foreach (MonoBehaviour m in now.Where(m => !m.started)) {
				m.started = true;
				Call(m, "Start", null);
			}
			foreach (MonoBehaviour m in now.Where(Active)) {
				Call(m, "Update", null);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner.destroyed) {
					coroutines.Remove(c);
				} else if (time >= c.wake) {
					Step(c);
				}
			}
			foreach (Object o in destroying.ToArray()) {
				Object.Kill(o);
			}
			destroying.Clear();
			if (loading != null) {
				string name = loading;
				loading = null;
				foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) {
					Object.Kill(go);
				}
				scenes[name]();
			}
		}

		static bool Active(MonoBehaviour m) {
			return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
		}

		internal static void Step(Coroutine c) {
			coroutines.Remove(c);
			if (c.routine.MoveNext()) {
				c.wake = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
				coroutines.Add(c);
			}
		}

		/// <summary>
		/// Calls a script's method by name, whatever its visibility, static too, with the value when
		/// it takes one.
		/// </summary>
		internal static void Call(MonoBehaviour m, string name, object value) {
			MethodInfo method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (method != null) {
				method.Invoke(method.IsStatic ? null : m, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public static class Application {
		/// <summary>
		/// At the end of the frame every object not kept by DontDestroyOnLoad goes and the named
		/// scene is built.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.loading = name;
		}
	}

	public static class Time {
		public static float deltaTime {
			get { return 1 / 60f; }
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode key;

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode k) {
			return k != KeyCode.None && k == key;
		}

		/// <summary>
		/// No mouse on a phone: only the scripts' isPC branch asks, and it is never taken.
		/// </summary>
		public static bool GetMouseButton(int button) {
			return false;
		}

		public static float GetAxis(string axisName) {
			return 0;
		}
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase {
		Began,
		Moved,
		Ended
	}

	public enum KeyCode {
		None,
		Escape
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
