// Stand-in for the Unity engine (4.x API): the components the scripts use. Nothing is drawn or
// played; each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Color backgroundColor = Color.black;
		public float orthographicSize = 5f;

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera cam = go.GetComponent<Camera>();
					if (cam && cam.enabled) {
						return cam;
					}
				}
				return null;
			}
		}
	}

	public class Renderer : Component {
		Material ownMaterial;

		public bool enabled = true;
		public Material sharedMaterial;

		// The renderer's own copy of the shared material, made on first use or when set.
		public Material material {
			get {
				if (ownMaterial == null) {
					ownMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial = ownMaterial;
				}
				return ownMaterial;
			}
			set {
				ownMaterial = value == null ? null : new Material(value);
				sharedMaterial = ownMaterial;
			}
		}

		// Enabled on an active object whose bounds lie inside the main camera's view.
		public bool isVisible {
			get {
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) {
					return false;
				}
				float halfSize = transform.WorldScale() / 2f;
				float halfHeight = cam.orthographicSize + halfSize;
				float halfWidth = cam.orthographicSize * Screen.width / Screen.height + halfSize;
				Vector3 offset = transform.position - cam.transform.position;
				return Mathf.Abs(offset.x) <= halfWidth && Mathf.Abs(offset.y) <= halfHeight;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}

		public void SetWidth(float start, float end) {
			startWidth = start;
			endWidth = end;
		}
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Rigidbody2D : Component {
		public float mass = 1f;
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public float pitch = 1f;
	}

	// A circle whose radius grows with its object's largest scale.
	public class Collider2D : Behaviour {
		public float radius = 0.5f;
		public bool isTrigger;

		internal float WorldRadius() {
			return radius * transform.WorldScale();
		}
	}

	public class Sprite : Object {
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color value) {
			colors[propertyName] = value;
		}

		public Color GetColor(string propertyName) {
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : new Color(0f, 0f, 0f, 0f);
		}
	}
}
