// Stand-in for the Unity engine (4.x API): the object model. Not the engine; no drawing, no sound.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;

		public string name = string.Empty;

		public int GetInstanceID() {
			return id;
		}

		static bool Alive(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return o is Object other ? this == other : o == null && !Alive(this);
		}

		public override int GetHashCode() {
			return id;
		}

		public override string ToString() {
			return name;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, typeof(Component), map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Activate(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelf;
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
				}
			}
			for (int i = 0; i < source.transform.childCount; i++) {
				CloneTree(source.transform.GetChild(i).gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		// Copies what the engine serializes: public fields of plain values, engine objects and
		// [Serializable] classes, arrays of those; references into the copied tree are remapped.
		static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType) {
				// Only public fields are read, so a private field marked [SerializeField] keeps
				// the value its constructor gave it. Unity copies those fields too.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType)) {
						f.SetValue(to, CloneValue(f.GetValue(from), map));
					}
				}
			}
		}

		static bool Serialized(Type t) {
			if (t.IsArray) {
				return Serialized(t.GetElementType());
			}
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object value, Dictionary<Object, Object> map) {
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			if (value is Object o) {
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			}
			if (value is Array array) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CloneValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, typeof(object), map);
			return clone;
		}

		// Removes the object and its children at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.destroyQueue.Add(obj);
		}

		// Keeps a root object through scene loads.
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keepOnLoad = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;

		public string tag = "Untagged";

		public GameObject(string name = "New Game Object") {
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public bool activeSelf {
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy {
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		// At run time an active object's new component gets Awake and OnEnable at once; while a
		// scene is being built they wait until every object has its fields.
		public T AddComponent<T>() where T : Component, new() {
			T c = (T)Attach(new T());
			if (!Engine.building && activeInHierarchy && c is MonoBehaviour mb) {
				Engine.Wake(mb);
			}
			return c;
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!was && activeInHierarchy && !Engine.building) {
				Engine.Activate(this);
			}
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				received |= Engine.Call(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) {
			// Matches the whole name only. Unity's Find also reads a name containing '/' as a path
			// down the hierarchy.
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy && go);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that no object carries gives null here, and an empty array in
			// FindGameObjectsWithTag. Unity throws for a tag that is not defined in its tag list.
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy && go);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && go).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field, so setting it calls neither OnEnable nor OnDisable, unlike Unity's
		/// enabled property, which calls them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	// A 2D transform: world position (children follow their parent's moves), scale and a turn about z.
	public class Transform : Component {
		Vector3 worldPosition;
		float angle;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) {
					child.position = child.position + delta;
				}
			}
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(new Vector3(0f, 0f, angle)); }
			// Only this transform's angle changes: its children neither turn nor move round it. In
			// Unity they turn with their parent.
			set { angle = value.eulerZ; }
		}

		public Vector3 eulerAngles {
			get { return new Vector3(0f, 0f, ((angle % 360f) + 360f) % 360f); }
			set { angle = value.z; }
		}

		public Vector3 up {
			get { return new Vector3(-Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0f); }
			set {
				if (value.x != 0f || value.y != 0f) {
					angle = Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg;
				}
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Rotate(Vector3 axis, float angle) {
			// Only the axis's z part counts, and it scales the angle. Unity turns about the whole
			// axis, in local space by default.
			this.angle += angle * axis.z;
		}

		// The largest scale of the object in the world, through its parents.
		internal float WorldScale() {
			float scale = Mathf.Max(Mathf.Abs(localScale.x), Mathf.Abs(localScale.y));
			return parentTransform == null ? scale : scale * parentTransform.WorldScale();
		}
	}
}
