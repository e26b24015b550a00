// A plain stand-in for the Unity engine, not the engine itself: the objects, their components and
// transforms, with only the members that the game's scripts call and what the host needs to build
// scenes. Written for this project from the scripts' calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Copies the object with its children and components; a field of a copied component that
		/// pointed into the original points at the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original as GameObject, null, copies);
			foreach (Component c in copies.Values.OfType<Component>()) {
				for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object to)) {
							f.SetValue(c, to);
						}
					}
				}
			}
			foreach (MonoBehaviour m in copies.Values.OfType<MonoBehaviour>()) {
				copy.Attach(m);
			}
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return (T)(Object)copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(original.name);
			copies[original] = copy;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components) {
				Component twin = (Component)c.MemberwiseClone();
				twin.gameObject = copy;
				copy.components.Add(twin);
				copies[c] = twin;
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.destroying.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		internal static void Kill(Object obj) {
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour m) {
					Engine.scripts.Remove(m);
				}
			}
			if (obj is GameObject go) {
				Engine.objects.Remove(go);
				foreach (Component part in go.components.ToArray()) {
					Kill(part);
				}
				foreach (Transform child in go.transform.children.ToArray()) {
					Kill(child.gameObject);
				}
				go.transform.parent = null;
			}
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A new object belongs to the scene until Engine.Prefab takes it out.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) {
				Attach(m);
			}
			return c;
		}

		internal void Attach(MonoBehaviour m) {
			Engine.scripts.Add(m);
			Engine.Call(m, "Awake", null);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Calls the method of that name, whatever its visibility, on each of the object's scripts.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Call(m, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Runs the routine at once up to its first yield; Engine.Frame goes on with it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(new Engine.Coroutine { owner = this, routine = routine });
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Quaternion localRotation {
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	/// <summary>
	/// The art is missing, so the host gives each renderer its size.
	/// </summary>
	public class Renderer : Component {
		public Bounds bounds;
	}

	public struct Bounds {
		public Vector3 size;
	}
}
