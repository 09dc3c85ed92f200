/*
 * Checks the smaller rules that the player-facing tests rely on. These are the XOR-scrambled save
 * file, which panel the canvas controller opens, the shot counter, the world creator's weighted
 * pools and caps, the tap-versus-drag threshold, the property parsers, language and locale
 * fallback, and the info text. Most tests launch the scene through GameTest, while the last few
 * reset statics and start only the framework or plugin registry they need. The Xor helper changes
 * its array in place and is its own inverse, so it both builds files for the game to read and
 * reads the files the game wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using galrerel;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// A serializable type other than the game's save data, with a shots value of 99, used to forge
	/// a save file that is scrambled the right way but holds the wrong type.
	/// </summary>
	[Serializable]
	public class ForeignData
	{
		public int shots = 99;
	}

	/// <summary>
	/// XORs byte i with i % 10 + 1, so bytes 0 to 9 use keys 1 to 10 and byte 10 starts again at 1.
	/// It changes the given array and returns it, and applying it twice restores the input.
	/// </summary>
	static byte[] Xor(byte[] data)
	{
		for (int i = 0; i < data.Length; i++) data[i] ^= (byte)(i % 10 + 1);
		return data;
	}

	[Fact]
	public void SaveFile_IsReadBackThroughItsXorAndADamagedOrForeignFileGivesFreshData()
	{
		string file = Path.Combine(Folder, "saveData");
		Launch();
		SaveDataController.saveData.shots = 3;
		SaveDataController.Save();
		// Undoing the XOR must give a first byte of 0, and a relaunch must read back the 3 shots.
		Assert.Equal(0, Xor(File.ReadAllBytes(file))[0]);
		Launch();
		Assert.Equal(3, SaveDataController.saveData.shots);

		// Three stray bytes and a properly scrambled object of the foreign type must both make the
		// launch start over with the fresh five shots, not 99.
		File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		Launch();
		Assert.Equal(5, SaveDataController.saveData.shots);

		MemoryStream forged = new MemoryStream();
		new BinaryFormatter().Serialize(forged, new ForeignData());
		File.WriteAllBytes(file, Xor(forged.ToArray()));
		Launch();
		Assert.Equal(5, SaveDataController.saveData.shots);
	}

	[Fact]
	public void CanvasController_OpensOnlyThePanelAskedFor()
	{
		LaunchPlayed();
		Game.Wait(1);
		Canvas block = Find("BlockPanel").GetComponent<Canvas>();
		var cases = new[]
		{
			(CanvasController.Panels.WatchAdPanel, "WatchAdPanel"), (CanvasController.Panels.Tutorial, "TutorialPanel"),
			(CanvasController.Panels.Info, "InfoPanel"), (CanvasController.Panels.Terms, "Terms"),
			(CanvasController.Panels.UIPanel, "UIPanel"), (CanvasController.Panels.Block, null), (CanvasController.Panels.None, null),
		};
		foreach (var (panel, name) in cases)
		{
			// Opening each panel in turn must leave only that panel listed. Block and None list no
			// panel, and the block canvas is enabled only for Block.
			CanvasController.Instance.SetPanelActive(panel, true);
			Assert.Equal(name == null ? new string[0] : new[] { name }, OpenPanels());
			Assert.Equal(panel == CanvasController.Panels.Block, block.enabled);
		}
	}

	[Fact]
	public void CaptureCounter_CountsAResultThatComesDuringTheCaptureNeverGoesBelowZeroAndAShotStopsTheAdPrompt()
	{
		LaunchPlayed(shots: 2);
		// The AR result arrives only 0.2 seconds into the capture and still costs a shot, taking
		// the count from 2 to 1. Five quiet seconds later UIPanel is still open, unlike the
		// watch-ad prompt that JobTests sees at two shots.
		Send("CaptureController", "OnBeginCapture");
		Game.Wait(0.2f);
		Game.HasResult = true;
		Game.Wait(0.2f);
		Send("CaptureController", "OnEndCapture");
		Assert.Equal(1, SaveDataController.saveData.shots);
		Game.Wait(5);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());

		LaunchPlayed(shots: 0);
		// At zero shots, a capture with a result leaves the count at 0 rather than going negative.
		Game.HasResult = true;
		Send("CaptureController", "OnBeginCapture");
		Game.Wait(0.2f);
		Send("CaptureController", "OnEndCapture");
		Assert.Equal(0, SaveDataController.saveData.shots);
	}

	[Fact]
	public void WorldCreator_WeighsThePoolsAndKeepsToTheInstanceCaps()
	{
		LaunchPlayed();
		WorldCreator world = Game.Scene.World;
		// GenerateBalancedPool is private and is reached by reflection. For the three big farm
		// objects, weights 2, 0 and -3 give index 0 twice, index 1 never and index 2 three times.
		MethodInfo balance = typeof(WorldCreator).GetMethod("GenerateBalancedPool", BindingFlags.Instance | BindingFlags.NonPublic);
		List<GameObject> three = world.ObjectsPool_Big_Farm;
		Assert.Equal(new[] { 0, 0, 2, 2, 2 }, (List<int>)balance.Invoke(world, new object[] { three, new List<int> { 2, 0, -3 } }));

		// With weights 1, 100 and 0 and caps -1, 2 and 1, the farm gets exactly two lamps and no
		// windmill, and building leaves the cap list as it was.
		world.WeightsPool_Big_Farm = new List<int> { 1, 100, 0 };
		world.InstancesPool_Big_Farm = new List<int> { -1, 2, 1 };
		Send("UIPanel", "OnFarmButton");
		Transform[] props = WorldObjects().Where(t => !t.name.StartsWith("Sheep")).ToArray();
		Assert.Equal(2, props.Count(t => t.name == "Lamp(Clone)"));
		Assert.DoesNotContain(props, t => t.name == "Windmill(Clone)");
		Assert.Equal(new[] { -1, 2, 1 }, world.InstancesPool_Big_Farm);

		// When only the second pool entry has weight, the props are just the two capped lamps,
		// while the four sheep are still placed.
		world.WeightsPool_Big_Farm = new List<int> { 0, 1, 0 };
		Send("UIPanel", "OnFarmButton");
		Game.Wait(0.1f);
		Assert.Equal(new[] { "Lamp(Clone)", "Lamp(Clone)" }, WorldObjects().Where(t => !t.name.StartsWith("Sheep")).Select(t => t.name));
		Assert.Equal(4, WorldObjects().Count(t => t.name.StartsWith("Sheep")));
	}

	[Fact]
	public void WorldCreator_TheBigGridLosesAColumnOnlySomeOfTheTime()
	{
		LaunchPlayed();
		HashSet<int> counts = new HashSet<int>();
		// Twelve farm builds must show prop counts of 4 and 6 and nothing else, so both grid sizes
		// occur.
		for (int i = 0; i < 12; i++)
		{
			Send("UIPanel", "OnFarmButton");
			Game.Wait(0.1f);
			counts.Add(WorldObjects().Count(t => !t.name.StartsWith("Sheep")));
		}
		Assert.Equal(new[] { 4, 6 }, counts.OrderBy(c => c));
	}

	[Fact]
	public void TouchTest_AShortMoveIsATapAndALongerOneADrag()
	{
		LaunchPlayed();
		Transform lamp = BuildWorldWith("OnFarmButton", "Lamp");
		Vector2 p = PointOn(lamp);
		Vector3 position = lamp.position;
		// A 10 pixel move still counts as a tap and turns the lamp on without moving it; a 40
		// pixel move drags the lamp and triggers nothing new.
		Game.Drag(p.x, p.y, p.x + 10, p.y);
		Assert.Equal("LampOn", lamp.GetComponent<Animator>().lastTrigger);
		Assert.Equal(position, lamp.position);
		Game.Drag(p.x, p.y, p.x + 40, p.y);
		Assert.Equal("LampOn", lamp.GetComponent<Animator>().lastTrigger);
		Assert.NotEqual(position, lamp.position);
	}

	[Fact]
	public void Utility_FallsBackToTheDefaultForMissingOrUnreadableProperties()
	{
		Dictionary<string, string> data = new Dictionary<string, string> { { "n", "12" }, { "text", "abc" }, { "f", "3.5" }, { "b", "True" }, { "yes", "yes" } };
		Assert.Equal("x", Utility.GetStringProperty("missing", data, "x"));
		// Integers come only from whole-number text, so abc and 3.5 give the default 7. Floats
		// parse 3.5 the same way under de-DE, where the comma is the decimal mark. A missing key
		// gives the default.
		Assert.Equal(12, Utility.GetIntegerProperty("n", data, 7));
		Assert.Equal(7, Utility.GetIntegerProperty("text", data, 7));
		Assert.Equal(7, Utility.GetIntegerProperty("f", data, 7));
		Assert.Equal(7, Utility.GetIntegerProperty("missing", data, 7));
		Assert.Equal(3.5f, Utility.GetFloatProperty("f", data, 1));
		SetCulture("de-DE");
		Assert.Equal(3.5f, Utility.GetFloatProperty("f", data, 1));
		Assert.Equal(1, Utility.GetFloatProperty("text", data, 1));
		Assert.True(Utility.GetBooleanProperty("b", data, false));
		Assert.True(Utility.GetBooleanProperty("yes", data, true));
		Assert.False(Utility.GetBooleanProperty("missing", data, false));
	}

	[Fact]
	public void Language_FallsBackToEnglishThenToTheKeyAndFillsInParameters()
	{
		ResetStatics();
		Framework.Startup();
		Language.Load("Localization");
		SetCulture("de-DE");
		// German has its own entry, Thai returns the English app name, an unknown key comes back
		// unchanged, and GetStringWithParams puts 7 into the number parameter.
		Assert.Equal("Ja", Language.Get("T_RATING_YES"));
		SetCulture("th-TH");
		Assert.Equal("Sheep World AR", Language.Get("T_APPNAME"));
		Assert.Equal("T_NOT_THERE", Language.Get("T_NOT_THERE"));
		SetCulture("en-GB");
		Assert.Equal("You got 7 more shots!", Language.GetStringWithParams("T_REWARD", "number", "7"));
	}

	[Fact]
	public void Framework_ReadsTheLanguageOfTheLocaleAndTakesUSForAShortOrMissingOne()
	{
		ResetStatics();
		Framework.Startup();
		// A full tag such as de-AT yields its language code; a bare de or an empty culture both
		// give the shared Locale.US instance.
		SetCulture("de-AT");
		Assert.Equal("de", Framework.GetCurrentLocale().LanguageCode);
		SetCulture("de");
		Assert.Same(Locale.US, Framework.GetCurrentLocale());
		SetCulture("");
		Assert.Same(Locale.US, Framework.GetCurrentLocale());
	}

	[Fact]
	public void InfoText_ShowsEachPluginDisclaimerOnceAfterTheCustomText()
	{
		ResetStatics();
		PluginRegistry.Startup();
		Language.Load("Localization");
		PluginRegistry.RegisterPlugin(new PluginDescriptor("A", "1", "T_INFO_DISCLAIMER_GOOGLE"));
		PluginRegistry.RegisterPlugin(new PluginDescriptor("B", "1", "T_INFO_DISCLAIMER_FLURRY"));
		PluginRegistry.RegisterPlugin(new PluginDescriptor("C", "1", "T_INFO_DISCLAIMER_GOOGLE"));
		// The three plugins register two disclaimer keys, one of them twice. The info text must
		// end with the custom text followed by each key once, in registration order, with the keys
		// shown as raw key strings.
		string text = Framework.GetDefaultInfoText("Custom");
		Assert.StartsWith("Copyright © Example Developer\n", text);
		Assert.EndsWith("v.1.0\n\nCustom\n\nT_INFO_DISCLAIMER_GOOGLE\n\nT_INFO_DISCLAIMER_FLURRY", text);
	}
}
