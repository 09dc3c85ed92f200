using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh launch of the app: the static state of the game, the framework and the
/// engine stand-in is set back as a new process would have it, in a save folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "sheep-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter mOutput = new StringWriter();
	readonly TextWriter mConsole = Console.Out;
	protected Game Game;

	protected GameTest()
	{
		Console.SetOut(mOutput);
		SetCulture("en-US");
	}

	/// <summary>What the stand-ins printed: toasts, dialogs, opened addresses.</summary>
	protected string Output { get { return mOutput.ToString(); } }

	protected static void SetCulture(string name)
	{
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(name);
	}

	static readonly Assembly[] sAssemblies = { typeof(Host).Assembly, typeof(SaveData).Assembly, typeof(SonyMobile.AREffect.RecognitionResult).Assembly, typeof(Game).Assembly, typeof(GameTest).Assembly };
	static readonly List<KeyValuePair<FieldInfo, object>> sInitial = Snapshot();

	/// <summary>The static fields as the type initializers left them, before any test ran.</summary>
	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();
		HashSet<Type> seen = new HashSet<Type>();
		foreach (Type type in sAssemblies.SelectMany(a => a.GetTypes()))
		{
			if (type.ContainsGenericParameters || type.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
			for (Type t = type; t != null && seen.Add(t); t = t.BaseType)
			{
				if (t != type && !t.IsGenericType) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
				}
			}
		}
		return initial;
	}

	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is IList || value is IDictionary)
		{
			object copy = Activator.CreateInstance(value.GetType());
			if (value is IList) foreach (object item in (IList)value) ((IList)copy).Add(item);
			else foreach (DictionaryEntry e in (IDictionary)value) ((IDictionary)copy).Add(e.Key, e.Value);
			return copy;
		}
		return value;
	}

	/// <summary>A new process: every static field back to its initial value.</summary>
	protected static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> pair in sInitial) pair.Key.SetValue(null, Copy(pair.Value));
	}

	/// <summary>Launches the app over the test's save folder.</summary>
	protected Game Launch(int seed = 1)
	{
		ResetStatics();
		UnityEngine.Random.InitState(seed);
		Game = new Game(Folder);
		return Game;
	}

	/// <summary>Launches as a player who has accepted the terms and seen the tutorial, with that many shots saved.</summary>
	protected Game LaunchPlayed(int seed = 1, int shots = 5)
	{
		Launch(seed);
		PlayerPrefs.SetInt("TermsAccepted", 1);
		PlayerPrefs.Save();
		SaveDataController.saveData.seenTutorial = true;
		SaveDataController.saveData.shots = shots;
		SaveDataController.Save();
		return Launch(seed);
	}

	protected GameObject Find(string name) { return Game.Scene.Find(name); }

	protected void Send(string objectName, string method, string argument = null)
	{
		Assert.Null(Game.Send(objectName, method, argument));
	}

	protected string[] OpenPanels()
	{
		return new[] { "UIPanel", "WatchAdPanel", "TutorialPanel", "InfoPanel", "Terms" }.Where(p => Find(p).activeSelf).ToArray();
	}

	protected static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }

	/// <summary>The props and sheep of the world, clouds aside.</summary>
	protected Transform[] WorldObjects(string area = "_Core")
	{
		return Game.Scene.World.transform.Find(area).Cast<Transform>().Where(t => !t.GetComponent<Cloud>()).ToArray();
	}

	/// <summary>A pixel on the screen where a finger lands on the object (or one of its children), as the player sees it.</summary>
	protected Vector2 PointOn(Component target)
	{
		Camera camera = Camera.main;
		Bounds b = target.GetComponentInChildren<Collider>().bounds;
		for (int i = 0; i < 125; i++)
		{
			Vector3 p = b.min + Vector3.Scale(b.size, new Vector3(0.1f + 0.2f * (i % 5), 0.1f + 0.2f * (i / 5 % 5), 0.1f + 0.2f * (i / 25)));
			Vector2 pixel = camera.WorldToScreenPoint(p);
			RaycastHit hit;
			if (pixel.x >= 0 && pixel.x <= Screen.width && pixel.y >= 0 && pixel.y <= Screen.height && Physics.Raycast(camera.ScreenPointToRay(pixel), out hit) && (hit.transform == target.transform || hit.transform.parent == target.transform)) return pixel;
		}
		throw new InvalidOperationException(target.name + " can't be touched");
	}

	/// <summary>The first of them that a finger can touch.</summary>
	protected T Reachable<T>(IEnumerable<T> candidates) where T : Component
	{
		foreach (T candidate in candidates)
		{
			try
			{
				PointOn(candidate);
				return candidate;
			}
			catch (InvalidOperationException)
			{
			}
		}
		throw new InvalidOperationException("none of them can be touched");
	}

	protected void TapOn(Component target)
	{
		Vector2 p = PointOn(target);
		Game.Tap(p.x, p.y);
	}

	/// <summary>Presses a theme button until the world holds an object of that name.</summary>
	protected Transform BuildWorldWith(string themeButton, string objectName)
	{
		for (int i = 0; i < 20; i++)
		{
			Send("UIPanel", themeButton);
			Game.Wait(0.1f);
			Transform found = WorldObjects("_Core").Concat(WorldObjects("_Outer")).FirstOrDefault(t => t.name == objectName + "(Clone)");
			if (found != null) return found;
		}
		throw new InvalidOperationException("no " + objectName + " in 20 worlds");
	}

	public virtual void Dispose()
	{
		Console.SetOut(mConsole);
		List<Exception> errors = new List<Exception>(Host.Exceptions);
		if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
		Assert.Empty(errors);
	}
}
