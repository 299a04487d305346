// Stand-in for the Unity engine (UnityEngine), not the engine: game objects, components and
// transforms, with only the members the game's scripts call and the few the host needs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies a game object with its children and components; references inside the copy
		/// point at the copy. The copy is named "name(Clone)" and awoken.
		/// </summary>
		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a game object can be copied here. Unity's Instantiate also takes a component or
			// an asset, where this cast throws.
			GameObject copy = ((GameObject)original).Copy(map);
			copy.name += "(Clone)";
			foreach(Object o in map.Values) {
				for(System.Type t = o.GetType(); t != typeof(Component) && o is Component; t = t.BaseType) {
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(o) as Object;
						if(v != null && map.ContainsKey(v)) f.SetValue(o, map[v]);
					}
				}
			}
			if(copy.activeInHierarchy) Engine.Wake(copy);
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).keep = true;
		}
	}

	public class GameObject : Object {
		/// <summary>Every object of the loaded levels, in creation order.</summary>
		public static List<GameObject> all = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public string tag = "Untagged";
		internal bool keep, destroyed;

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) if(c is T) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unlike Unity, adding a script here calls neither Awake nor OnEnable, even on an
			// active object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) {
			if(activeSelf == value) return;
			// Turning an object off calls nothing here, where Unity sends OnDisable. Turning it on
			// wakes it and its active children.
			bool was = activeInHierarchy;
			activeSelf = value;
			if(!was && activeInHierarchy) Engine.Wake(this);
		}

		public void SendMessage(string methodName, object value = null) {
			foreach(Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if(b != null && b.enabled && activeInHierarchy) Engine.Call(b, methodName, value);
			}
		}

		public static GameObject FindWithTag(string tag) {
			// An unknown tag just gives null here, where Unity throws when the tag is not defined.
			foreach(GameObject g in all) if(g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>The shown object of that name, as the host looks it up.</summary>
		public static GameObject Find(string name) {
			// Only an exact name matches. Unity also takes a path with slashes, such as a/b, which
			// finds nothing here.
			foreach(GameObject g in all) if(g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal GameObject Copy(Dictionary<Object, Object> map) {
			GameObject c = new GameObject(name);
			c.tag = tag;
			c.activeSelf = activeSelf;
			c.transform.localPosition = transform.localPosition;
			c.transform.localRotation = transform.localRotation;
			c.transform.localScale = transform.localScale;
			map[this] = c;
			map[transform] = c.transform;
			foreach(Component k in components) {
				if(k is Transform) continue;
				Component n = k.Copy();
				n.gameObject = c;
				c.components.Add(n);
				map[k] = n;
			}
			foreach(Transform t in transform.children) t.gameObject.Copy(map).transform.SetParent(c.transform);
			return c;
		}

		/// <summary>Takes this object and its children out of the levels, as an asset.</summary>
		internal void Detach() {
			all.Remove(this);
			foreach(Transform t in transform.children) t.gameObject.Detach();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform p) {
			if(parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if(p != null) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(float x, float y, float z) {
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 p) {
			if(parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(target.position - position, worldUp);
		}
	}
}
