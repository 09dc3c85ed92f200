// The host's part of a run: Unity's player loop at 30 frames a second over the built scene, with the
// player's fingers, the camera app's messages and the AR camera's results fed in, and what the player
// would see written out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using SonyMobile.AREffect;
using SonyMobile.AREffect.Theme.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
	public const float FrameTime = 1f / 30f;

	public SceneBuilder Scene;

	/// <summary>Whether the AR camera recognises its target; fed to CaptureController.hasResult every frame.</summary>
	public bool HasResult;

	/// <summary>Starts the game over the save folder, as a launch of the app does, and runs its first frames.</summary>
	public Game(string saveFolder)
	{
		Application.persistentDataPath = saveFolder;
		System.IO.Directory.CreateDirectory(saveFolder);
		Scene = SceneBuilder.Build();
		Wait(0.1f);
	}

	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
		{
			if (HasResult && CaptureController.Instance != null) CaptureController.Instance.hasResult = true;
			Host.RunFrame(FrameTime);
		}
	}

	/// <summary>A finger down and up at a pixel.</summary>
	public void Tap(float x, float y)
	{
		Host.SetTouches(new Vector2(x, y));
		Wait(0.1f);
		Host.SetTouches();
		Wait(0.1f);
	}

	/// <summary>A finger down, moved over half a second, and lifted.</summary>
	public void Drag(float x1, float y1, float x2, float y2)
	{
		Pinch(new Vector2(x1, y1), null, new Vector2(x2, y2), null);
	}

	/// <summary>Fingers moved from their first to their second positions over half a second; a second finger makes a pinch.</summary>
	public void Pinch(Vector2 a, Vector2? b, Vector2 a2, Vector2? b2)
	{
		const int steps = 15;
		for (int i = 0; i <= steps; i++)
		{
			float t = (float)i / steps;
			Vector2 first = Vector2.Lerp(a, a2, t);
			if (b.HasValue) Host.SetTouches(first, Vector2.Lerp(b.Value, b2.Value, t));
			else Host.SetTouches(first);
			Wait(FrameTime);
		}
		Host.SetTouches();
		Wait(0.1f);
	}

	/// <summary>Calls a method on the named object's components, as a button click or the camera app's message does.</summary>
	public string Send(string objectName, string method, string argument)
	{
		GameObject go = Scene.Find(objectName);
		if (go == null) return "no object " + objectName;
		if (!go.activeInHierarchy) return objectName + " is not on screen";
		foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) continue;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = i == 0 && argument != null
					? (parameters[0].ParameterType.IsEnum ? Enum.Parse(parameters[0].ParameterType, argument) : Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture))
					: parameters[i].DefaultValue;
			}
			m.Invoke(behaviour, args);
			return null;
		}
		return "no method " + method + " on " + objectName;
	}

	public void PressMenuButton() { Scene.Client.PressMenuButton(); }

	public void SetLandmarks(params Vector3[] positions)
	{
		Scene.Client.RecognitionResult = new RecognitionResult(Array.ConvertAll(positions, p => new Landmark { Position = p }));
	}

	/// <summary>A face around a point of the view (x, y from -1 to 1), one point per region; size 0 takes it away.</summary>
	public void SetFace(float x, float y, float size)
	{
		if (size <= 0)
		{
			Scene.Effector.TargetFace = null;
			return;
		}
		Func<float, float, AREffectClient.Face.RegionPoint[]> at = (dx, dy) => new[] { new AREffectClient.Face.RegionPoint { Position = new Vector3(x + dx * size, y + dy * size, 0) } };
		Scene.Effector.TargetFace = new AREffectClient.Face
		{
			LeftEyebrowRegion = at(-0.2f, 0.25f), RightEyebrowRegion = at(0.2f, 0.25f),
			LeftEyeRegion = at(-0.2f, 0.15f), RightEyeRegion = at(0.2f, 0.15f),
			NoseRegion = at(0, 0), NoseTopRegion = at(0, 0.1f), MouthRegion = at(0, -0.25f),
			Size = new Vector2(size, size)
		};
	}

	/// <summary>What the player sees and hears.</summary>
	public string Show()
	{
		StringBuilder s = new StringBuilder();
		List<string> open = new List<string>();
		foreach (string panel in new[] { "UIPanel", "WatchAdPanel", "TutorialPanel", "InfoPanel", "Terms" })
		{
			if (Scene.Find(panel).activeSelf) open.Add(panel);
		}
		if (Scene.Find("BlockPanel").GetComponent<Canvas>().enabled)
		{
			open.Add("BlockPanel (" + (Scene.Find("Portrait").activeSelf ? "portrait" : "landscape") + ")");
		}
		s.AppendLine("panels: " + (open.Count > 0 ? string.Join(", ", open) : "none") + (Scene.MainCamera.farClipPlane < 1 ? "; the world is hidden" : ""));
		foreach (string panel in open)
		{
			foreach (Text label in Scene.Find(panel.Split(' ')[0]).GetComponentsInChildren<Text>())
			{
				Outline outline = label.GetComponent<Outline>();
				s.AppendLine("  label " + label.name + ": " + label.text + " (" + (label.font != null ? label.font.name : "no font") + (outline != null && outline.enabled ? ", outline)" : ", no outline)"));
			}
		}
		s.AppendLine("shots: " + Text("Counter") + "; watch ad: " + Text("From") + " -> " + Text("To"));
		string[] themes = { "Farm", "Pirate", "Western" };
		int theme = WorldCreator.activeScenario;
		AudioSource music = Scene.World.GetComponent<AudioSource>();
		s.AppendLine("theme: " + (theme < 0 ? "none" : themes[theme] + ", selected button " + Array.Find(themes, t => Scene.Find("Button_" + t).GetComponent<Image>().sprite.name == t + "Button_Selected"))
			+ "; music: " + (music.isPlaying ? music.clip.name + " at volume " + (music.volume * AudioListener.volume).ToString("F2", CultureInfo.InvariantCulture) : "none"));
		List<string> sounds = new List<string>();
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
		{
			if (source.isPlaying) sounds.Add(source.clip.name);
		}
		s.AppendLine("sounds: " + (sounds.Count > 0 ? string.Join(", ", sounds) : "none"));
		s.AppendLine("gravity: " + Point(Physics.gravity));
		foreach (string area in new[] { "_Core", "_Outer" })
		{
			foreach (Transform t in Scene.World.transform.Find(area))
			{
				s.AppendLine("  " + Describe(t));
			}
		}
		foreach (KeyValuePair<string, string> markers in new Dictionary<string, string> { { "Landmarks", "landmark" }, { "RegionPoints", "face point" } })
		{
			foreach (Transform t in Scene.Find(markers.Key).transform)
			{
				if (t.gameObject.activeSelf && t.localScale != Vector3.zero) s.AppendLine("  " + markers.Value + " at " + Point(t.position));
			}
		}
		return s.ToString();
	}

	static string Point(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "{0:F2} {1:F2} {2:F2}", p.x, p.y, p.z); }

	string Text(string name) { return Scene.Find(name).GetComponent<Text>().text; }

	string Describe(Transform t)
	{
		Vector3 screen = Scene.MainCamera.WorldToScreenPoint(t.position);
		string line = string.Format(CultureInfo.InvariantCulture, "{0} at {1:F0} {2:F0}", t.name, screen.x, screen.y);
		if (!t.gameObject.activeSelf) line += ", inactive";
		Animator animator = t.GetComponent<Animator>();
		string state = animator != null ? animator.currentStateName ?? animator.lastTrigger : null;
		if (state != null) line += ", " + state;
		Cloud cloud = t.GetComponent<Cloud>();
		if (cloud != null) line += ", " + cloud.type + (t.GetComponentInChildren<ParticleSystem>().isPlaying ? ", raining" : "");
		AudioSource audio = t.GetComponent<AudioSource>();
		if (audio != null && audio.lastOneShot != null) line += ", sound " + audio.lastOneShot.name;
		return line;
	}
}
