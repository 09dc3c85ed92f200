// Stand-in for the Unity engine (not Unity itself): the player loop. The host program (the example, or a
// test) builds the scene, feeds input and calls RunFrame; this class calls the behaviours' messages by
// reflection in Unity's order, runs coroutines, clones objects and destroys them at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static List<GameObject> sObjects = new List<GameObject>();
		static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static List<Coroutine> sCoroutines = new List<Coroutine>();
		static List<Object> sPendingDestroy = new List<Object>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> sMessages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool sInEndOfFrame;

		/// <summary>Exceptions thrown by the game's code; each is also printed, and the frame goes on as in Unity.</summary>
		public static List<Exception> Exceptions = new List<Exception>();

		/// <summary>Fingers on the screen, in pixels; the first one also drives the mouse, as on a phone.</summary>
		public static void SetTouches(params Vector2[] positions)
		{
			Input.sTouches = positions;
			Input.sMouseHeld = positions.Length > 0;
			if (positions.Length > 0) Input.sMousePosition = positions[0];
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			Time.time += deltaTime;
			// realtimeSinceStartup moves with the deltaTime the host passes in, not with the wall
			// clock as in Unity.
			Time.realtimeSinceStartup += deltaTime;
			Time.sDeltaTime = deltaTime;
			Input.sMousePrevious = Input.sMouseDown;
			Input.sMouseDown = Input.sMouseHeld;

			RunStarts();
			// No cap limits the time caught up here. A deltaTime of 1 with a fixedDeltaTime of
			// 0.02 runs FixedUpdate 50 times in one frame, where Unity limits a frame's step to
			// Time.maximumDeltaTime.
			while (Time.sFixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.sFixedTime += Time.fixedDeltaTime;
				Time.sDeltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Time.sDeltaTime = deltaTime;
			}
			Send("Update");
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (!c.mDone && !c.mEndOfFrame && c.mWaitFor == null && Time.frameCount >= c.mResumeFrame && Time.time >= c.mResumeTime) Advance(c);
			}
			Send("LateUpdate");
			sInEndOfFrame = true;
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (!c.mDone && c.mEndOfFrame && Time.frameCount >= c.mResumeFrame) Advance(c);
			}
			sInEndOfFrame = false;
			while (sPendingDestroy.Count > 0)
			{
				Object[] batch = sPendingDestroy.ToArray();
				sPendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		internal static void Register(GameObject go) { sObjects.Add(go); }

		internal static GameObject[] LiveObjects() { return sObjects.ToArray(); }

		internal static void OnComponentAdded(Component c)
		{
			if (c is MonoBehaviour) sBehaviours.Add((MonoBehaviour)c);
			if (c.mGameObject.activeInHierarchy) Wake(c);
		}

		/// <summary>Awake once, then OnEnable, for each component of each object that became active.</summary>
		internal static void OnActiveChanged(GameObject go, bool active)
		{
			if (go.mDestroyed) return;
			foreach (Component c in go.mComponents.ToArray())
			{
				if (active != go.activeInHierarchy) return;
				if (active) Wake(c);
				else Sleep(c);
			}
			foreach (Transform child in go.mTransform.mChildren.ToArray())
			{
				if (child.mGameObject.mActiveSelf) OnActiveChanged(child.mGameObject, active);
			}
		}

		static void Wake(Component c)
		{
			if (c.mDestroyed) return;
			if (!c.mAwoken)
			{
				c.mAwoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.mEnabled && !b.mEnableCalled && b.mGameObject.activeInHierarchy)
			{
				b.mEnableCalled = true;
				Call(b, "OnEnable");
			}
		}

		/// <summary>OnDisable, and the end of its coroutines, for a component whose object became inactive.</summary>
		static void Sleep(Component c)
		{
			if (c is Behaviour) Disable((Behaviour)c);
			if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
		}

		static void Disable(Behaviour b)
		{
			if (!b.mEnableCalled) return;
			b.mEnableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			if (!b.mAwoken || !b.mGameObject.activeInHierarchy) return;
			if (b.mEnabled) Wake(b);
			else Disable(b);
		}

		/// <summary>Start once, before the first Update, in the order the components were created.</summary>
		static void RunStarts()
		{
			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour b in sBehaviours.ToArray())
				{
					if (b.mStarted || !b.mAwoken || b.mDestroyed || !b.mEnabled || !b.mGameObject.activeInHierarchy) continue;
					b.mStarted = true;
					started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null) StartCoroutine(b, routine);
				}
			}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in sBehaviours.ToArray())
			{
				if (b.mStarted && !b.mDestroyed && b.mEnabled && b.mGameObject.activeInHierarchy) Call(b, message);
			}
		}

		static object Call(Component c, string message)
		{
			if (!(c is MonoBehaviour)) return null;
			Type type = c.GetType();
			Dictionary<string, MethodInfo> messages;
			if (!sMessages.TryGetValue(type, out messages))
			{
				messages = new Dictionary<string, MethodInfo>();
				// Only these parameterless messages are ever sent. Others that Unity sends, such
				// as OnTriggerEnter, OnGUI or OnApplicationQuit, are never called here.
				foreach (string m in new[] { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy" })
				{
					for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					{
						MethodInfo mi = t.GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
						if (mi != null) { messages[m] = mi; break; }
					}
				}
				sMessages[type] = messages;
			}
			MethodInfo method;
			if (!messages.TryGetValue(message, out method)) return null;
			try
			{
				return method.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine("[Exception] " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { mOwner = owner, mRoutine = routine };
			sCoroutines.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (c.mStopped) return;
			if (!more)
			{
				c.mDone = true;
				sCoroutines.Remove(c);
				foreach (Coroutine waiter in sCoroutines.ToArray())
				{
					if (waiter.mWaitFor == c && !waiter.mDone)
					{
						waiter.mWaitFor = null;
						Advance(waiter);
					}
				}
				return;
			}
			object current = c.mRoutine.Current;
			c.mResumeFrame = Time.frameCount + 1;
			c.mResumeTime = 0;
			c.mEndOfFrame = false;
			c.mWaitFor = null;
			if (current is WaitForSeconds) c.mResumeTime = Time.time + ((WaitForSeconds)current).mSeconds;
			else if (current is WaitForEndOfFrame)
			{
				c.mEndOfFrame = true;
				if (!sInEndOfFrame) c.mResumeFrame = Time.frameCount;
			}
			else if (current is Coroutine && !((Coroutine)current).mDone) c.mWaitFor = (Coroutine)current;
		}

		/// <summary>Stops the owner's coroutines running that enumerator, or all of them when it is null.</summary>
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mOwner == (object)owner && (routine == null || ReferenceEquals(c.mRoutine, routine)))
				{
					c.mDone = true;
					c.mStopped = true;
					sCoroutines.Remove(c);
				}
			}
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			if (Object.IsNull(obj)) return;
			if (immediate) DestroyNow(obj);
			else if (!sPendingDestroy.Contains(obj)) sPendingDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.mTransform.mChildren.ToArray()) DestroyNow(child.mGameObject);
				foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
				if (go.mTransform.mParent != null) go.mTransform.mParent.mChildren.Remove(go.mTransform);
				go.mDestroyed = true;
				sObjects.Remove(go);
				return;
			}
			Component component = obj as Component;
			// A Transform is only marked destroyed, with nothing logged and its object left in
			// place. Unity refuses to destroy a Transform and logs an error.
			if (component == null || component is Transform)
			{
				obj.mDestroyed = true;
				return;
			}
			DestroyComponent(component);
			component.mGameObject.mComponents.Remove(component);
		}

		static void DestroyComponent(Component c)
		{
			if (c.mDestroyed) return;
			Sleep(c);
			if (c.mAwoken) Call(c, "OnDestroy");
			c.mDestroyed = true;
			if (c is MonoBehaviour) sBehaviours.Remove((MonoBehaviour)c);
		}

		/// <summary>Clones a whole object with its children and components; references into the clone are pointed at the clone.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.mGameObject : original as GameObject;
			// Unity can clone any Object, such as a material or a texture, but here anything other
			// than a game object or component throws.
			if (source == null) throw new NotSupportedException("The engine stand-in clones game objects and components only.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.mTransform.position = position ?? source.mTransform.position;
			clone.mTransform.rotation = rotation ?? source.mTransform.rotation;
			clone.SetActive(source.mActiveSelf);
			return component != null ? map[component] : clone;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, parent != null && source.mActiveSelf);
			go.tag = source.tag;
			go.layer = source.layer;
			if (parent != null) go.mTransform.SetParent(parent);
			if (source.mTransform is RectTransform) go.AddComponent(typeof(RectTransform));
			go.mTransform.CopyPose(source.mTransform);
			map[source] = go;
			map[source.mTransform] = go.mTransform;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component copy = go.AddComponent(c.GetType());
				if (c is Behaviour) ((Behaviour)copy).mEnabled = ((Behaviour)c).mEnabled;
				map[c] = copy;
			}
			foreach (Transform child in source.mTransform.mChildren)
			{
				if (!child.mDestroyed) Clone(child.mGameObject, go.mTransform, map);
			}
			return go;
		}

		/// <summary>Engine components copy all their state; scripts copy their serialized fields (public or [SerializeField]).</summary>
		static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (!engine && (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>))) continue;
					f.SetValue(target, CloneValue(f.GetValue(source), map));
				}
			}
		}

		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CloneValue(item, map));
				return copy;
			}
			// Any other value is copied as is, so an instance of a plain serializable class ends
			// up shared by the original and the clone. Unity's serialization gives the clone its
			// own copy.
			return value;
		}
	}
}
