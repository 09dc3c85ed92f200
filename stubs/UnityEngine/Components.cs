// Stand-in for the Unity engine (not Unity itself): cameras, physics, renderers, sound and animation.
// Nothing is drawn or played: renderers, animators, sounds and particles record their state, which the
// host can read (the members marked "host" are the stand-in's own, not Unity's).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public class Camera : Behaviour
	{
		static List<Camera> sCameras = new List<Camera>();

		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public TransparencySortMode transparencySortMode;

		public Camera() { sCameras.Add(this); }

		/// <summary>Enabled cameras on active objects, in creation order.</summary>
		public static Camera[] allCameras
		{
			get { return sCameras.FindAll(c => !c.mDestroyed && c.mEnabled && c.mGameObject.activeInHierarchy).ToArray(); }
		}

		public static Camera main
		{
			get { return Array.Find(allCameras, c => c.tag == "MainCamera"); }
		}

		float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = p.z * TanHalfFov;
			return new Vector3((p.x / (h * Aspect) + 1f) * 0.5f * Screen.width, (p.y / h + 1f) * 0.5f * Screen.height, p.z);
		}

		/// <summary>The point at depth position.z under the pixel position.x, position.y.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3(
				(position.x / Screen.width * 2f - 1f) * TanHalfFov * Aspect * position.z,
				(position.y / Screen.height * 2f - 1f) * TanHalfFov * position.z,
				position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}

		/// <summary>Whether a corner or the centre of the box is in the view.</summary>
		internal bool Sees(Bounds b)
		{
			// Only the eight corners and the centre are tested. A box larger than the view, with
			// all nine of those points outside it, therefore counts as unseen here, while Unity's
			// culling tests the whole box against the view.
			for (int i = 0; i < 9; i++)
			{
				Vector3 p = i == 8 ? b.center : new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z);
				Vector3 s = WorldToScreenPoint(p);
				if (s.z > nearClipPlane && s.z < farClipPlane && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) return true;
			}
			return false;
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingLayerID;
		public int sortingOrder;
		Material mMaterial;

		public Material material
		{
			// The getter returns the same material that sharedMaterial holds, so a change made
			// through it reaches every renderer sharing that material. Unity's material getter
			// gives this renderer its own copy on first use.
			get { return mMaterial ?? (mMaterial = new Material(Shader.Find("Sprites/Default"))); }
			set { mMaterial = value; }
		}

		public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; } }

		public Bounds bounds { get { return WorldBounds(transform, LocalBounds()); } }

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

		internal virtual bool Draws() { return true; }

		/// <summary>Enabled, on an active object, with something to draw, and in the view of an enabled camera.</summary>
		public bool isVisible
		{
			get { return enabled && gameObject.activeInHierarchy && Draws() && Array.Exists(Camera.allCameras, c => c.Sees(bounds)); }
		}

		internal static Bounds WorldBounds(Transform t, Bounds local)
		{
			Bounds world = new Bounds(t.TransformPoint(local.min), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? local.min.x : local.max.x, (i & 2) == 0 ? local.min.y : local.max.y, (i & 4) == 0 ? local.min.z : local.max.z);
				world.Encapsulate(new Bounds(t.TransformPoint(corner), Vector3.zero));
			}
			return world;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override Bounds LocalBounds() { return sprite != null ? sprite.bounds : base.LocalBounds(); }

		internal override bool Draws() { return sprite != null; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public int[] triangles;
	}

	/// <summary>
	/// Find never returns null here, while Unity returns null for a shader name it does not know.
	/// </summary>
	public class Shader : Object
	{
		/// <summary>No shader assets exist here: any name gives a shader record of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public byte[] EncodeToJPG() { return EncodeToJPG(75); }

		/// <summary>
		/// This always throws, while Unity returns the texture's pixels as JPG bytes.
		/// </summary>
		public byte[] EncodeToJPG(int quality) { throw new NotSupportedException("The engine stand-in holds no pixels to encode."); }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect textureRect { get; private set; }
		public Bounds bounds { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);
			Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0);
			return new Sprite { texture = texture, textureRect = rect, bounds = new Bounds(center, size) };
		}
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text) { this.text = text; }
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public Bounds bounds { get { return Renderer.WorldBounds(transform, LocalBounds()); } }

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<BoxCollider> Colliders()
		{
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider c in go.GetComponents<BoxCollider>())
				{
					if (c.enabled) yield return c;
				}
			}
		}

		/// <summary>The nearest box hit in front of the ray's origin; boxes the ray starts in, and the Ignore Raycast layer, are left out as in Unity.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Colliders())
			{
				Transform t = box.transform;
				Vector3 scale = t.lossyScale;
				if (box.gameObject.layer == IgnoreRaycastLayer || scale.x == 0 || scale.y == 0 || scale.z == 0) continue;
				Vector3 origin = t.InverseTransformPoint(ray.origin);
				Vector3 o = origin - box.center;
				Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - origin;
				float enter = float.MinValue, exit = float.MaxValue;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
					float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float half = Math.Abs(axis == 0 ? box.size.x : axis == 1 ? box.size.y : box.size.z) * 0.5f;
					if (Math.Abs(da) < 1E-09f)
					{
						miss = Math.Abs(oa) > half;
						continue;
					}
					float t1 = (-half - oa) / da, t2 = (half - oa) / da;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (miss || exit < enter || enter < 0 || enter >= nearest) continue;
				nearest = enter;
				hitInfo = new RaycastHit { point = ray.GetPoint(enter), distance = enter, collider = box };
			}
			return nearest < float.MaxValue;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (BoxCollider box in Colliders())
			{
				// The sphere is tested against the box's upright world bounds, so a rotated box is
				// found as soon as the sphere reaches that larger enclosure. Unity tests the
				// collider's own shape.
				Bounds b = box.bounds;
				Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				if ((closest - position).sqrMagnitude <= radius * radius) found.Add(box);
			}
			return found.ToArray();
		}
	}

	public class AnimationClip : Object
	{
		/// <summary>Seconds; set by the host, as the clip's curves would give it.</summary>
		public float length { get; set; }
	}

	public struct AnimatorStateInfo
	{
		string mName;

		internal AnimatorStateInfo(string name) { mName = name; }

		public bool IsName(string name) { return mName == name; }
	}

	/// <summary>Records what the game asks of it: the last state cross-faded to, triggers and parameters.</summary>
	public class Animator : Behaviour
	{
		/// <summary>Host: the current state, the last CrossFade's.</summary>
		public string currentStateName { get; private set; }
		/// <summary>Host: the last trigger set.</summary>
		public string lastTrigger { get; private set; }
		[NonSerialized] Dictionary<string, object> mParameters = new Dictionary<string, object>();

		/// <summary>
		/// transitionDuration is ignored and the state switches at once, so
		/// GetCurrentAnimatorStateInfo reports it right away for any layerIndex. Unity fades over
		/// the duration and keeps a state per layer.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { currentStateName = stateName; }
		public void SetTrigger(string name) { lastTrigger = name; mParameters[name] = true; }
		public void ResetTrigger(string name) { mParameters[name] = false; }
		public void SetFloat(string name, float value) { mParameters[name] = value; }
		public void SetInteger(string name, int value) { mParameters[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentStateName); }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	/// <summary>Plays nothing: a clip counts as playing from Play until its length has passed, unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float mVolume = 1f;
		bool mPlaying;
		float mStartTime;
		/// <summary>Host: the last clip played with PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }
		public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }

		public bool isPlaying
		{
			get { return mPlaying && clip != null && (loop || Time.time < mStartTime + clip.length); }
		}

		public void Play() { PlayDelayed(0); }

		public void PlayDelayed(float delay)
		{
			mPlaying = true;
			mStartTime = Time.time + delay;
		}

		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }

		public void Stop() { mPlaying = false; }
	}

	/// <summary>Emits nothing: it counts particles while it plays and its start delay has passed.</summary>
	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public float startDelay;
		public bool loop = true;
		bool mPlaying;
		float mPlayTime;

		public bool isPlaying { get { return mPlaying; } }

		public int particleCount
		{
			// The count is fixed at one or more from the end of the start delay, and loop is never
			// read, so a non-looping system keeps counting until Stop. In Unity the count follows
			// emission, and a non-looping system ends after its duration.
			get { return mPlaying && Time.time >= mPlayTime + startDelay ? Math.Max(1, (int)emissionRate) : 0; }
		}

		public void Play()
		{
			mPlaying = true;
			mPlayTime = Time.time;
		}

		public void Stop() { mPlaying = false; }
	}

	public class GUIText : Behaviour
	{
	}
}
