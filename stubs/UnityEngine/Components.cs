// Stand-in for part of the Unity engine, not Unity's code: the components and assets that this
// project's scripts call, written from their calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	// An orthographic camera looking along +z over the whole screen; its screen/world mapping goes through projectionMatrix.
	public class Camera : Behaviour {
		public float orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		Matrix4x4? projection;

		public Matrix4x4 projectionMatrix {
			get {
				float halfWidth = orthographicSize * Screen.width / Screen.height;
				return projection ?? Matrix4x4.Ortho (-halfWidth, halfWidth, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
			}
			set { projection = value; }
		}

		public static Camera main {
			get {
				foreach (GameObject o in Engine.objects) {
					Camera c = o.GetComponent<Camera> ();
					if (c && o.activeInHierarchy) return c;
				}
				return null;
			}
		}

		// z of the screen point is the distance in front of the camera.
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Matrix4x4 m = projectionMatrix;
			Vector3 v = position - transform.position;
			return new Vector3 ((m.m00 * v.x + m.m03 + 1) / 2 * Screen.width, (m.m11 * v.y + m.m13 + 1) / 2 * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Matrix4x4 m = projectionMatrix;
			float x = (position.x * 2 / Screen.width - 1 - m.m03) / m.m00;
			float y = (position.y * 2 / Screen.height - 1 - m.m13) / m.m11;
			return transform.position + new Vector3 (x, y, position.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray (ScreenToWorldPoint (new Vector3 (position.x, position.y, nearClipPlane)), new Vector3 (0, 0, 1));
		}
	}

	// A box of the given size around the object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				float low = transform.position[i] - size[i] / 2, high = transform.position[i] + size[i] / 2;
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0) {
					if (o < low || o > high) return false;
					continue;
				}
				float t1 = (low - o) / d, t2 = (high - o) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
				if (near > far) return false;
			}
			hitInfo.distance = near;
			return true;
		}
	}

	public class BoxCollider : Collider { }

	// A box of the given size around the object's position, in the x-y plane.
	public class Collider2D : Component {
		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs (a.x - b.x) * 2 < size.x + other.size.x && Math.Abs (a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class Renderer : Component {
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			bools.TryGetValue (name, out value);
			return value;
		}
	}

	public class Sprite : Object { }

	public class Texture2D : Object { }

	public class Font : Object { }
}
