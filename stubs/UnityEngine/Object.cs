// Stand-in for the Unity engine (not Unity itself): objects, components, the transform hierarchy and
// behaviours. The lifecycle, coroutines and cloning behind them are run by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool mDestroyed;

		public string name { get { return GetName(); } set { SetName(value); } }

		internal virtual string GetName() { return mName; }
		internal virtual void SetName(string value) { mName = value; }

		/// <summary>Destroyed objects count as null, as in Unity.</summary>
		internal static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Equals compares references only, so a destroyed object never equals null here, unlike
		/// Unity, whose Equals treats a destroyed object like the == operator does and finds it
		/// equal to null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// This gives the bare name, unlike Unity, which also adds the type in parentheses after
		/// it.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { Host.Destroy(obj, true); }

		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate(original, position, rotation);
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		/// <summary>Components of the type on active objects, in an array of that very type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				// Only components are searched, so asking for GameObject returns an empty array
				// here, unlike Unity, which returns the active GameObjects themselves.
				foreach (Component c in go.mComponents)
				{
					if (!c.mDestroyed && type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal Transform mTransform;
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			mActiveSelf = active;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Host.Register(this);
		}

		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy); }
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool before = activeInHierarchy;
			mActiveSelf = value;
			if (before != activeInHierarchy) Host.OnActiveChanged(this, !before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(mTransform is RectTransform)) mTransform.ReplaceWith(new RectTransform());
				return mTransform;
			}
			if (type == typeof(Transform)) return mTransform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			Host.OnComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
			{
				if (!c.mDestroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in mComponents)
			{
				if (!c.mDestroyed && c is T) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		/// <summary>Depth first, this object included; inactive objects are skipped unless asked for.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (go.mDestroyed || (!includeInactive && !go.activeInHierarchy)) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.mTransform.mChildren.ToArray()) Collect(child.mGameObject, includeInactive, found);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
			{
				T c = t.mGameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.LiveObjects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.mTransform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		internal override string GetName() { return mGameObject != null ? mGameObject.name : null; }
		internal override void SetName(string value) { mGameObject.name = value; }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return mParent != null ? mParent.TransformPoint(mLocalPosition) : mLocalPosition; }
			set { mLocalPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
			set { mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return mParent != null ? Vector3.Scale(mParent.lossyScale, mLocalScale) : mLocalScale; }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent != null) t = t.mParent;
				return t;
			}
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value); }
		}

		/// <summary>Changes the parent and keeps the world position, rotation and scale.</summary>
		public void SetParent(Transform newParent)
		{
			if (ReferenceEquals(newParent, mParent)) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = mGameObject.activeInHierarchy;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = newParent;
			if (newParent != null) newParent.mChildren.Add(this);
			position = pos;
			rotation = rot;
			if (newParent != null)
			{
				Vector3 p = newParent.lossyScale;
				scale = new Vector3(p.x != 0 ? scale.x / p.x : mLocalScale.x, p.y != 0 ? scale.y / p.y : mLocalScale.y, p.z != 0 ? scale.z / p.z : mLocalScale.z);
			}
			mLocalScale = scale;
			if (wasActive != mGameObject.activeInHierarchy) Host.OnActiveChanged(mGameObject, !wasActive);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, point);
			return mParent != null ? mParent.TransformPoint(local) : local;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = mParent != null ? mParent.InverseTransformPoint(point) : point;
			p = Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition);
			return new Vector3(Div(p.x, mLocalScale.x), Div(p.y, mLocalScale.y), Div(p.z, mLocalScale.z));
		}

		static float Div(float a, float b) { return b != 0 ? a / b : 0; }

		public void Rotate(Vector3 eulers) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }

		/// <summary>The child at a "name/name" path, inactive ones included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.mChildren.Find(c => !c.mDestroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		/// <summary>Puts another transform in this one's place (AddComponent of a RectTransform).</summary>
		internal void ReplaceWith(Transform other)
		{
			other.mGameObject = mGameObject;
			other.mParent = mParent;
			other.mChildren = mChildren;
			other.mLocalPosition = mLocalPosition;
			other.mLocalRotation = mLocalRotation;
			other.mLocalScale = mLocalScale;
			if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(this)] = other;
			foreach (Transform child in mChildren) child.mParent = other;
			mGameObject.mComponents[mGameObject.mComponents.IndexOf(this)] = other;
			mGameObject.mTransform = other;
		}

		internal void CopyPose(Transform from)
		{
			mLocalPosition = from.mLocalPosition;
			mLocalRotation = from.mLocalRotation;
			mLocalScale = from.mLocalScale;
		}
	}

	/// <summary>
	/// This adds nothing to Transform here, unlike Unity's RectTransform, which also holds anchors,
	/// a pivot and a size for layout.
	/// </summary>
	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		internal bool mEnableCalled;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				Host.OnEnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		/// <summary>Stops that very enumerator, as Unity does; a new enumerator of the same method stops nothing.</summary>
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, routine); }

		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal bool mDone;
		internal bool mStopped;
		internal int mResumeFrame;
		internal float mResumeTime;
		internal bool mEndOfFrame;
		internal Coroutine mWaitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are thrown away here, unlike Unity, which keeps them in the attribute's min
		/// and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is thrown away here, unlike Unity, which keeps it on the attribute for the
		/// editor's component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}
}
