// Stand-in for the Unity engine's built-in components (renderers, BoxCollider, AudioSource, ParticleSystem,
// Camera) and Physics.Raycast: nothing is drawn or heard; each keeps the state the scripts set. Not Unity.
using System;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer {
	}

	public class ParticleSystemRenderer : Renderer {
	}

	public class BoxCollider : Component {
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The world box; empty when the collider is disabled or its object inactive, as Unity documents.
		/// </summary>
		public Bounds bounds {
			get { return enabled && gameObject.activeInHierarchy ? new Bounds(transform.position + center, size) : new Bounds(); }
		}
	}

	/// <summary>
	/// A clip plays for clipLength seconds of game time.
	/// </summary>
	public class AudioSource : Behaviour {
		public float clipLength = 1;
		float endTime = -1;

		public bool isPlaying { get { return Time.time < endTime; } }

		public void Play () {
			endTime = Time.time + clipLength;
		}

		public void Stop () {
			endTime = -1;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float unit { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// x and y from pixels about the screen's centre; z is the camera's z plus the given z.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / unit + Screen.width / 2f, (position.y - eye.y) / unit + Screen.height / 2f, position.z - eye.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public BoxCollider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled collider of an active object that the ray meets; rays run along +z, as the
		/// cameras here look.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject o in PlayerLoop.scene) {
				foreach (BoxCollider c in o.components.OfType<BoxCollider>()) {
					Bounds b = c.bounds;
					Vector3 p = ray.origin;
					if (!c.enabled || !o.activeInHierarchy || p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y || b.max.z < p.z) {
						continue;
					}
					float distance = Math.Max(b.min.z - p.z, 0);
					if (distance < hit.distance) {
						hit.collider = c;
						hit.distance = distance;
					}
				}
			}
			return hit.collider != null;
		}
	}
}
