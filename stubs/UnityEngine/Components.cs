// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: audio, camera, renderers (state only, nothing drawn), plain physics on boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;
		int startFrame;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public int priority { get; set; } = 128;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		// A clip that does not loop stops once its length has passed (it counts as playing during the frame it started).
		public bool isPlaying
		{
			get
			{
				return playing && clip != null && enabled && gameObject.activeInHierarchy
					&& (loop || Time.frameCount == startFrame || Time.realtimeSinceStartup < startedAt + clip.length);
			}
		}
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; startFrame = Time.frameCount; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Plays nothing and ignores both arguments; Unity plays the clip once, scaled by
		/// volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public int cullingMask { get; set; } = -1;
		public float fieldOfView { get; set; } = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.AllObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Texture : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with the given name; Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return props.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } set { props["_MainTex"] = value; } }
		public int renderQueue { get; set; } = 2000;
		public void SetColor(string name, Color c) { props[name] = c; }
		public Color GetColor(string name) { return props.TryGetValue(name, out object c) ? (Color)c : Color.white; }
		public void SetFloat(string name, float v) { props[name] = v; }
		public void SetVector(string name, Vector4 v) { props[name] = v; }
		public void SetTextureOffset(string name, Vector2 v) { props[name + "_ST_offset"] = v; }
		public void SetTextureScale(string name, Vector2 v) { props[name + "_ST_scale"] = v; }
	}

	public class Renderer : Component
	{
		Material[] mats;
		public bool enabled { get; set; } = true;
		public Material[] materials
		{
			get { return mats ?? (mats = new[] { new Material((Shader)null) }); }
			set { mats = value; }
		}
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
		/// <summary>
		/// Reads and writes the same object as material; in Unity, material makes a copy for this
		/// renderer, while sharedMaterial is the shared asset.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float time { get; private set; }
		/// <summary>
		/// Only keeps the time count and simulates no particles, unlike Unity.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
	}

	// Every collider is an axis-aligned box: its center and size scaled by its transform (boxes do not turn).
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		public Collider() { all.Add(this); }
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }

		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, Center), h = Vector3.Scale(s, Size) / 2f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h;
			max = c + h;
		}

		// The enabled colliders on live, active objects.
		internal static List<Collider> Live()
		{
			all.RemoveAll(c => c.destroyed);
			return all.FindAll(c => c.go != null && c.go.IsLive && c.enabled && c.go.activeInHierarchy);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>
		/// Always true here; Unity reports whether the controller touched the ground during its
		/// last Move.
		/// </summary>
		public bool isGrounded { get { return true; } }
		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }

		public CollisionFlags Move(Vector3 motion)
		{
			// Passes straight through other colliders and reports no collision; Unity stops the
			// motion at colliders and returns the sides it touched.
			transform.position += motion;
			return CollisionFlags.None;
		}

		public bool SimpleMove(Vector3 speed)
		{
			// Moves by the whole vector, including its vertical part, with no gravity; Unity
			// ignores the y speed and applies gravity.
			Move(speed * Time.deltaTime);
			return true;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The nearest enabled collider on the masked layers; a ray that starts inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (Collider c in Collider.Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out Vector3 min, out Vector3 max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-6f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (axis < 0 || near < 0 || near > far || near > distance || (hitInfo.collider != null && near >= hitInfo.distance)) continue;
				float[] n = new float[3];
				n[axis] = -Math.Sign(dir[axis]);
				hitInfo = new RaycastHit { point = origin + d * near, distance = near, normal = new Vector3(n[0], n[1], n[2]), collider = c };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Collider.Live().FindAll(c =>
			{
				c.Box(out Vector3 min, out Vector3 max);
				Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (p - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		// After the frame's updates: OnTriggerEnter to both objects when a moving body (a CharacterController)
		// starts to overlap a trigger.
		internal static void SendTriggers()
		{
			List<Collider> live = Collider.Live();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider body in live)
			{
				if (!(body is CharacterController)) continue;
				body.Box(out Vector3 bmin, out Vector3 bmax);
				foreach (Collider t in live)
				{
					if (!t.isTrigger || t.gameObject == body.gameObject) continue;
					t.Box(out Vector3 tmin, out Vector3 tmax);
					if (bmin.x > tmax.x || tmin.x > bmax.x || bmin.y > tmax.y || tmin.y > bmax.y || bmin.z > tmax.z || tmin.z > bmax.z) continue;
					now.Add((body, t));
					if (touching.Contains((body, t))) continue;
					// Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and
					// OnTriggerExit.
					t.gameObject.SendMessage("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
					body.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}

		internal static void Reset()
		{
			Collider.all.Clear();
			touching.Clear();
		}
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		/// <summary>
		/// Never reports a click; Unity returns true on the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}
}
