// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): a plain scene of named objects and their components, run by PlayerLoop.cs. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static void Destroy (Object obj) {
			if (obj is GameObject) {
				((GameObject)obj).destroy();
			} else if (obj is Component && !(obj is Transform)) {
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		/// <summary>
		/// A copy named "name(Clone)" with copies of the original's components, at the position.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					copy.components.Add(c.copyTo(copy));
				}
			}
			copy.transform.position = position;
			return copy as T;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			PlayerLoop.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			if (!value) {
				PlayerLoop.stopInactiveCoroutines();
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// The components that the type's [RequireComponent] names come first, when missing.
		/// </summary>
		public Component AddComponent (Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.type) == null) {
					AddComponent(required.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// The first object with that name that is active in the hierarchy, else null.
		/// </summary>
		public static GameObject Find (string name) {
			return PlayerLoop.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return PlayerLoop.scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Calls the method on every MonoBehaviour of the object; no receiver is a logged error.
		/// </summary>
		public void SendMessage (string methodName) {
			if (!PlayerLoop.send(this, methodName)) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void destroy () {
			destroyed = true;
			foreach (Component c in components) {
				c.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.destroy();
			}
			if (transform.parent != null) {
				transform.parent.children.Remove(transform);
			}
			PlayerLoop.scene.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component copyTo (GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Runs the routine at once to its first yield; PlayerLoop resumes it.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			PlayerLoop.step(c);
			return c;
		}

		public void StopAllCoroutines () {
			PlayerLoop.stopCoroutines(c => c.owner == this);
		}

		internal override Component copyTo (GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.copyTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal int frame;
		internal float time;
		internal bool stopped, atEndOfFrame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}
	}

	/// <summary>
	/// World position = parent's world position + local position; rotation and scale don't enter it.
	/// </summary>
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}
	}
}
