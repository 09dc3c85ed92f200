// Stand-in for the Unity engine (not Unity itself): time, input, screen, files, logs and the bridge to the
// phone's Java side. The host sets the input, the screen size, the orientation and the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static float sDeltaTime;
		internal static float sFixedTime;

		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return sDeltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Input
	{
		internal static Vector2[] sTouches = new Vector2[0];
		internal static bool sMouseHeld;
		internal static bool sMouseDown;
		internal static bool sMousePrevious;
		internal static Vector3 sMousePosition;

		/// <summary>Set by the host.</summary>
		public static DeviceOrientation deviceOrientation { get; set; }

		public static int touchCount { get { return sTouches.Length; } }
		public static Touch GetTouch(int index) { return new Touch { position = sTouches[index] }; }
		public static Vector3 mousePosition { get { return sMousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown && !sMousePrevious; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sMouseDown && sMousePrevious; }
	}

	public static class Screen
	{
		/// <summary>Pixels, set by the host.</summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Application
	{
		/// <summary>The save folder, set by the host.</summary>
		public static string persistentDataPath { get; set; }

		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
	}

	/// <summary>Keeps the values in memory and writes them to PlayerPrefs.txt in the save folder on Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> sValues;
		static string sLoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values()
		{
			if (sValues == null || sLoadedFrom != FilePath)
			{
				sValues = new Dictionary<string, int>();
				sLoadedFrom = FilePath;
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int split = line.LastIndexOf('=');
						int value;
						if (split > 0 && int.TryParse(line.Substring(split + 1), out value)) sValues[line.Substring(0, split)] = value;
					}
				}
			}
			return sValues;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values()[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values()) lines.Add(pair.Key + "=" + pair.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>Reads the game's Resources folder, copied beside the build; it holds text files only.</summary>
	public static class Resources
	{
		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object
		{
			T[] found = LoadAll<T>(Path.GetDirectoryName(path));
			return Array.Find(found, o => o.name == Path.GetFileName(path));
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string folder = Path.Combine(Folder, path);
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder))
				{
					found.Add((T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) });
				}
			}
			return found.ToArray();
		}
	}

	public static class Debug
	{
		/// <summary>The example runs as a development build.</summary>
		public static bool isDebugBuild { get { return true; } }

		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>A Java class of the phone's side: static calls go to the C# class that has the Java class's full name (stubs/Backends).</summary>
	public class AndroidJavaClass
	{
		Type mType;

		public AndroidJavaClass(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				mType = mType ?? assembly.GetType(className);
			}
			if (mType == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		object Invoke(string methodName, object[] args)
		{
			foreach (MethodInfo method in mType.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != methodName || parameters.Length != args.Length) continue;
				object[] converted = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					converted[i] = args[i] == null ? null : Convert.ChangeType(args[i], parameters[i].ParameterType);
				}
				try
				{
					return method.Invoke(null, converted);
				}
				catch (TargetInvocationException e)
				{
					throw e.InnerException;
				}
			}
			throw new MissingMethodException("java.lang.NoSuchMethodError: " + mType.FullName + "." + methodName);
		}
	}

	/// <summary>A Java object; the raw JNI handles do not exist here and refuse.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public IntPtr GetRawClass() { throw new NotSupportedException("No Java VM in the engine stand-in."); }
		public IntPtr GetRawObject() { throw new NotSupportedException("No Java VM in the engine stand-in."); }
		public void Dispose() { }
	}

	public struct jvalue
	{
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { throw new NotSupportedException("No Java VM in the engine stand-in."); }
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { throw new NotSupportedException("No Java VM in the engine stand-in."); }
		public static jvalue[] CreateJNIArgArray(object[] args) { throw new NotSupportedException("No Java VM in the engine stand-in."); }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used (a using in IReceiver); there is one scene, built by the host.</summary>
	public static class SceneManager
	{
	}
}
