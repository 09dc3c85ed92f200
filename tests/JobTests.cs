/*
 * Drives the whole game scene through the GameTest helpers, one fact per player action: launch and
 * first run, theme buttons, taps, drags, pinches, captures, ads, the info panel, labels,
 * orientation and AR markers. Each test starts the game with Launch or LaunchPlayed and feeds
 * input through Send, TapOn, Host.SetTouches or the Game helpers. It then lets time pass with
 * Game.Wait and reads components, open panels and Output. Timing matters, because most checks are
 * only expected to hold after the waited interval. The nested Recorder logs ad callbacks as
 * strings for counting. TestNetwork is a test ad network that only the ad-choice test registers,
 * and it keeps its request log in a shared static list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galrerel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the player does, through the scene as the example builds it.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Reads the string of the UI Text component on the object found by name; used for the counter,
	/// labels and the values on the ad panel.
	/// </summary>
	string Text(string name) { return Find(name).GetComponent<Text>().text; }

	/// <summary>
	/// Every world object whose name starts with Sheep, whether or not it has a DummySheepVR yet;
	/// the theme and reset tests expect four of them.
	/// </summary>
	Transform[] Sheep() { return WorldObjects().Where(t => t.name.StartsWith("Sheep")).ToArray(); }

	/// <summary>
	/// Waits five seconds first, then offers Reachable only those sheep that already carry a
	/// DummySheepVR; the Where filter relies on Unity's implicit bool on the returned component,
	/// which is false when it is missing.
	/// </summary>
	Transform GrownSheep()
	{
		Game.Wait(5);
		return Reachable(Sheep().Where(t => t.GetComponent<DummySheepVR>()));
	}

	/// <summary>A cloud the finger can reach, made of the given kind.</summary>
	Cloud TouchableCloud(Cloud.Size size, Cloud.Type type)
	{
		// Takes whichever existing cloud Reachable picks, then forces its size and type so the
		// rest of the test does not depend on what kind of cloud the world spawned.
		Cloud cloud = Reachable(All<Cloud>());
		cloud.SetSize(size, type);
		return cloud;
	}

	[Fact]
	public void Launch_FirstStartShowsTheTermsAndASecondOpensTheMainPanelWithTheSavedShots()
	{
		// A first launch with no save file creates saveData holding five shots and opens only the
		// Terms panel; 3.5 seconds later an ad is expected to be ready.
		Launch();
		Assert.True(File.Exists(Path.Combine(Folder, "saveData")));
		Assert.Equal(5, SaveDataController.saveData.shots);
		Assert.Equal(new[] { "Terms" }, OpenPanels());
		Assert.NotNull(PluginRegistry.GetModuleType(typeof(InterstitialManager), "adcolony"));
		Assert.Equal("Privacy policy", Text("TermsText"));
		Game.Wait(3.5f);
		Assert.True(PluginManager.Instance.adReady);

		// Marking the terms accepted in PlayerPrefs and the tutorial as seen in the save data,
		// then saving seven shots, lets the relaunch skip both first-run panels and show the saved
		// count instead of the starting five.
		PlayerPrefs.SetInt("TermsAccepted", 1);
		PlayerPrefs.Save();
		SaveDataController.saveData.seenTutorial = true;
		SaveDataController.saveData.shots = 7;
		SaveDataController.Save();
		Launch();
		Game.Wait(1);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());
		Assert.Equal("7", Text("Counter"));
	}

	[Fact]
	public void FirstRun_AcceptingTheTermsOpensTheTutorialAndConfirmingItTheMainPanel()
	{
		Launch();
		Send("Terms", "OnAcceptButton");
		Game.Wait(1);
		Assert.Equal(new[] { "TutorialPanel" }, OpenPanels());
		Send("TutorialPanel", "onConfirm");
		Game.Wait(1);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());

		// The relaunch goes straight to UIPanel, so the acceptance and the confirmation are kept
		// across launches without the test setting any pref itself.
		Launch();
		Game.Wait(1);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());
	}

	[Fact]
	public void Theme_AButtonBuildsThatThemesWorldAndAnotherReplacesIt()
	{
		LaunchPlayed();
		SceneColorController colors = Game.Scene.World.GetComponent<SceneColorController>();
		AudioSource music = Game.Scene.World.GetComponent<AudioSource>();
		// The farm world is expected to have four to six big props of three kinds within 3 units
		// of the centre in x and 2 in z, at most one lamp and one windmill, four to eight outer
		// objects with at most one reset sign, and four sheep.
		Send("UIPanel", "OnFarmButton");
		Game.Wait(0.5f);
		Transform[] props = WorldObjects().Where(t => !t.name.StartsWith("Sheep")).ToArray();
		Transform[] small = WorldObjects("_Outer");
		Assert.InRange(props.Length, 4, 6);
		Assert.All(props, t => Assert.Contains(t.name, new[] { "Grass(Clone)", "Lamp(Clone)", "Windmill(Clone)" }));
		Assert.All(props, t => Assert.True(Mathf.Abs(t.localPosition.x) <= 3 && Mathf.Abs(t.localPosition.z) <= 2));
		Assert.True(props.Count(t => t.name == "Lamp(Clone)") <= 1 && props.Count(t => t.name == "Windmill(Clone)") <= 1);
		Assert.InRange(small.Length, 4, 8);
		Assert.All(small, t => Assert.Contains(t.name, new[] { "Flowers(Clone)", "ResetSign(Clone)" }));
		Assert.True(small.Count(t => t.name == "ResetSign(Clone)") <= 1);
		Assert.Equal(4, Sheep().Length);
		// Ground colour, music clip and the sprites of both theme buttons follow the selected
		// theme.
		Assert.Equal(colors.grasCol_Farm, Find("_Ground").GetComponent<SpriteRenderer>().sharedMaterial.color);
		Assert.Equal("FarmMusic", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal("FarmButton_Selected", Find("Button_Farm").GetComponent<Image>().sprite.name);
		Assert.Equal("WesternButton_UnSelected", Find("Button_Western").GetComponent<Image>().sprite.name);

		// Switching theme replaces the props: after the western button only western names remain
		// among props and outer objects, while the sheep count stays at four.
		Send("UIPanel", "OnWesternButton");
		Game.Wait(0.1f);
		Assert.All(WorldObjects().Where(t => !t.name.StartsWith("Sheep")), t => Assert.Contains(t.name, new[] { "Grass_Cactus(Clone)", "Saloon(Clone)", "Lamp(Clone)" }));
		Assert.All(WorldObjects("_Outer"), t => Assert.Contains(t.name, new[] { "Rock(Clone)", "ResetSign(Clone)" }));
		Assert.Equal(4, Sheep().Length);
		Assert.Equal(colors.stoneCol_Western, Find("_Stones").GetComponent<SpriteRenderer>().sharedMaterial.color);
		Assert.Equal("WesternMusic", music.clip.name);
		Assert.Equal("WesternButton_Selected", Find("Button_Western").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void Tap_OnAPropBouncesIt()
	{
		LaunchPlayed();
		Transform windmill = BuildWorldWith("OnFarmButton", "Windmill");
		Transform sprite = windmill.Find("Sprite");
		// The first tap and the five second wait leave the sprite at rest with a y scale of 1 to
		// three decimals; the second tap must raise it at once, and a second later it is back at
		// that height.
		TapOn(windmill);
		Game.Wait(5);
		float height = sprite.localScale.y;
		Assert.Equal(1, height, 3);
		TapOn(windmill);
		Assert.True(sprite.localScale.y > height);
		Game.Wait(1);
		Assert.Equal(height, sprite.localScale.y, 3);
	}

	[Fact]
	public void Tap_OnASheepPlaysItsClickReaction()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Transform sheep = GrownSheep();
		// The reaction is read straight after the tap with no wait, so the animator state and the
		// last one-shot clip must already have changed.
		TapOn(sheep);
		Assert.Equal("man_click_jump", sheep.GetComponent<Animator>().currentStateName);
		Assert.Equal("sheep_OnClickSounds", sheep.GetComponent<AudioSource>().lastOneShot.name);
	}

	[Fact]
	public void Tap_OnTheLampSwitchesItOnAndOff()
	{
		LaunchPlayed();
		Transform lamp = BuildWorldWith("OnFarmButton", "Lamp");
		// Each tap toggles the lamp, so two taps leave the triggers LampOn and then LampOff.
		TapOn(lamp);
		Assert.Equal("LampOn", lamp.GetComponent<Animator>().lastTrigger);
		TapOn(lamp);
		Assert.Equal("LampOff", lamp.GetComponent<Animator>().lastTrigger);
	}

	[Fact]
	public void Tap_OnTheParrotMakesItTalk()
	{
		LaunchPlayed();
		// The parrot is built with the pirate theme; half a second after the tap its animator
		// state and audio clip both come from the talk sets, and the clip is playing.
		Transform parrot = BuildWorldWith("OnPirateButton", "Parrot");
		TapOn(parrot);
		Game.Wait(0.5f);
		Assert.StartsWith("parrot_talk_", parrot.GetComponent<Animator>().currentStateName);
		Assert.StartsWith("talk_", parrot.GetComponent<AudioSource>().clip.name);
		Assert.True(parrot.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Tap_OnARainCloudMakesItRain()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Game.Wait(4);
		Cloud cloud = TouchableCloud(Cloud.Size.Medium, Cloud.Type.rain);
		// The object owning the first sprite in the outer ring is lifted 100 units, unless it is
		// the chosen cloud itself, so that it cannot sit in the way of the tap.
		Transform first = Game.Scene.World.transform.Find("_Outer").GetComponentInChildren<SpriteRenderer>().transform.parent;
		if (first != cloud.transform) first.position += new Vector3(0, 100, 0);
		TapOn(cloud);
		Game.Wait(0.5f);
		Assert.True(cloud.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.Equal("rain", cloud.GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void Tap_OnAThunderCloudStrikesTheSheepBelowIt()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Transform sheep = GrownSheep();
		// Polls every 0.2 seconds, at most 100 times or 20 seconds, for a grown sheep in
		// man_walking_happy. It switches to any such sheep it finds and otherwise keeps the
		// previous one; if none appears, the test goes on with the last sheep.
		for (int i = 0; i < 100 && sheep.GetComponent<Animator>().currentStateName != "man_walking_happy"; i++)
		{
			Game.Wait(0.2f);
			sheep = Sheep().FirstOrDefault(t => t.GetComponent<DummySheepVR>() && t.GetComponent<Animator>().currentStateName == "man_walking_happy") ?? sheep;
		}
		Cloud cloud = TouchableCloud(Cloud.Size.Large, Cloud.Type.thunder);
		// The cloud is placed 3 units straight above the sheep. Within 0.3 seconds the sheep must
		// show its HitByThunder child and play the lightning sound, and exactly one
		// ThunderGroundHitController must exist.
		cloud.transform.position = sheep.position + new Vector3(0, 3, 0);
		TapOn(cloud);
		Game.Wait(0.3f);
		Assert.True(sheep.Find("HitByThunder").gameObject.activeSelf);
		Assert.Equal("sheep_LightningHitSounds", sheep.GetComponent<AudioSource>().lastOneShot.name);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<ThunderGroundHitController>());
		// The player walks round to the other side: the walk that the strike cut short stays stopped.
		Game.Scene.World.transform.Rotate(new Vector3(0, 180, 0));
		Game.Wait(0.8f);
		Assert.Equal("animation_landing", sheep.GetComponent<Animator>().currentStateName);
	}

	[Fact]
	public void Tap_OnTheResetObjectRebuildsTheWorldAndStopsTheSoundsOnce()
	{
		LaunchPlayed(seed: 3);
		Transform reset = BuildWorldWith("OnFarmButton", "ResetSign");
		// Collects every prop, sheep and outer object so that one tap can be checked to destroy
		// them all; a destroyed Unity object compares equal to null.
		Transform[] before = WorldObjects().Concat(WorldObjects("_Outer")).ToArray();
		TapOn(reset);
		Game.Wait(0.1f);
		Assert.All(before, t => Assert.True(t == null));
		Assert.Equal(4, Sheep().Length);
		Assert.False(Game.Scene.World.GetComponent<AudioSource>().isPlaying);

		// A second tap on the new reset sign is expected to destroy nothing, checked right after
		// the tap.
		Transform[] rebuilt = WorldObjects().Concat(WorldObjects("_Outer")).ToArray();
		TapOn(rebuilt.Single(t => t.name == "ResetSign(Clone)"));
		Assert.All(rebuilt, t => Assert.True(t != null));
	}

	[Fact]
	public void Drag_CarriesASheepAndDropsItBackToTheGround()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Transform sheep = GrownSheep();
		// Sixteen touch frames, one per Game.FrameTime, move the finger from the sheep 10 pixels
		// at a time, 150 pixels in all. This must lift the sheep above 0.5 in local y and put it
		// in the carry state.
		Vector2 from = PointOn(sheep);
		for (int i = 0; i <= 15; i++)
		{
			Host.SetTouches(from + new Vector2(10 * i, 0));
			Game.Wait(Game.FrameTime);
		}
		Assert.True(sheep.localPosition.y > 0.5f);
		Assert.Equal("body_carry", sheep.GetComponent<Animator>().currentStateName);
		// SetTouches with no points lifts the finger; two seconds later the sheep must be back at
		// y 0 in its landing state.
		Host.SetTouches();
		Game.Wait(2);
		Assert.Equal(0, sheep.localPosition.y);
		Assert.Equal("animation_landing", sheep.GetComponent<Animator>().currentStateName);
	}

	[Fact]
	public void Drag_MovesAPropToWhereTheFingerLeftItOnTheGround()
	{
		LaunchPlayed();
		Transform grass = BuildWorldWith("OnFarmButton", "Grass");
		Vector2 from = PointOn(grass);
		RaycastHit hit;
		// The ray from the touch point finds where the finger meets the grass. Its height above
		// the grass pivot is kept so that the pivot plus that height can be projected back to the
		// screen after the drag.
		Physics.Raycast(Camera.main.ScreenPointToRay(from), out hit);
		float height = hit.point.y - grass.position.y;
		Vector2 to = from + new Vector2(60, -150);
		Game.Drag(from.x, from.y, to.x, to.y);
		// The grabbed point must end within 2 pixels of where the finger let go, which is 60
		// pixels right of the start and 150 down.
		Vector2 now = Camera.main.WorldToScreenPoint(grass.position + new Vector3(0, height, 0));
		Assert.True((now - to).magnitude < 2, "the grass is at " + now + ", the finger left at " + to);
	}

	[Fact]
	public void Drag_ARainCloudRainsWhileHeld()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Game.Wait(4);
		Cloud cloud = TouchableCloud(Cloud.Size.Medium, Cloud.Type.rain);
		Vector2 from = PointOn(cloud);
		// Eleven frames move the finger up 5 pixels each, 50 pixels in all, which is more than the
		// 40 pixel move that RuleTests already treats as a drag.
		for (int i = 0; i <= 10; i++)
		{
			Host.SetTouches(from + new Vector2(0, 5 * i));
			Game.Wait(Game.FrameTime);
		}
		ParticleSystem rain = cloud.GetComponentInChildren<ParticleSystem>();
		Assert.True(rain.isPlaying && rain.particleCount > 0);
		Assert.True(cloud.GetComponent<AudioSource>().isPlaying);
		Host.SetTouches();
		Game.Wait(1);
		Assert.True(rain.isPlaying);
	}

	[Fact]
	public void Pinch_ZoomsRotatesAndMovesTheWorld()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Transform world = Game.Scene.World.transform;
		// Pinch takes both fingers' start points, then both end points. Spreading from 200 to 400
		// pixels doubles the scale to 2. Spreading from 400 to 1000 would give 5, but the scale
		// stops at 3. Closing from 1000 to 100 would take 3 down to 0.3, but the scale stops at
		// 0.33.
		Game.Pinch(new Vector2(440, 900), new Vector2(640, 900), new Vector2(340, 900), new Vector2(740, 900));
		Assert.Equal(2, world.localScale.x, 2);
		Game.Pinch(new Vector2(340, 900), new Vector2(740, 900), new Vector2(40, 900), new Vector2(1040, 900));
		Assert.Equal(3, world.localScale.x, 2);
		Game.Pinch(new Vector2(40, 900), new Vector2(1040, 900), new Vector2(490, 900), new Vector2(590, 900));
		Assert.Equal(0.33f, world.localScale.x, 2);

		float angle = world.localEulerAngles.y;
		// The fingers turn from a horizontal pair to a vertical pair still 400 pixels apart, so
		// the world rotates by more than 30 degrees while its scale stays at 0.33.
		Game.Pinch(new Vector2(340, 900), new Vector2(740, 900), new Vector2(540, 700), new Vector2(540, 1100));
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(angle, world.localEulerAngles.y)) > 30);
		Assert.Equal(0.33f, world.localScale.x, 2);

		Vector3 position = world.position;
		// Both fingers move 200 pixels up the screen at the same spacing, which must shift the
		// world by more than one unit in z.
		Game.Pinch(new Vector2(340, 900), new Vector2(740, 900), new Vector2(340, 1100), new Vector2(740, 1100));
		Assert.True(world.position.z - position.z > 1);
	}

	[Fact]
	public void TheWorldLives_SheepWalkEatAndTurnCloudsComeAndGoAndTheSoundsStart()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		AudioSource music = Game.Scene.World.GetComponent<AudioSource>();
		Game.Wait(0.1f);
		// Right after building, the music volume is still below 0.5; after the minute it must be
		// at least 1, so the music fades in.
		Assert.True(music.volume < 0.5f);
		Transform[] sheep = Sheep();
		Vector3[] start = sheep.Select(t => t.localPosition).ToArray();
		Cloud[] clouds = All<Cloud>();
		float cloudX = clouds[0].transform.localPosition.x;
		HashSet<string> states = new HashSet<string>();
		bool turned = false;
		// Samples once a second for 60 seconds: every animator state seen is collected, and any
		// negative x scale counts as a turn.
		for (int second = 0; second < 60; second++)
		{
			Game.Wait(1);
			foreach (Transform t in sheep)
			{
				states.Add(t.GetComponent<Animator>().currentStateName);
				turned |= t.localScale.x < 0;
				// An eating sheep must face the nearest grass: its x scale is negative exactly
				// when that grass is to its right on screen.
				if (!t.GetComponent<Animator>().currentStateName.Contains("eat")) continue;
				Transform grass = WorldObjects().Where(g => g.name.StartsWith("Grass")).OrderBy(g => (g.localPosition - t.localPosition).magnitude).First();
				Assert.Equal(Camera.main.WorldToScreenPoint(grass.position).x > Camera.main.WorldToScreenPoint(t.position).x, t.localScale.x < 0);
			}
			// The check runs after the third wait, so after three seconds the first cloud must
			// have drifted to a smaller local x.
			if (second == 2) Assert.True(clouds[0].transform.localPosition.x < cloudX);
		}
		Assert.Contains(sheep, t => (t.localPosition - start[Array.IndexOf(sheep, t)]).magnitude > 0.5f);
		Assert.Contains(states, s => s.EndsWith("walk") || s.EndsWith("walking_happy"));
		Assert.Contains(states, s => s.Contains("eat"));
		Assert.True(turned);
		// By the end, the clouds sampled at the start include a destroyed one, and the current
		// clouds include one that was not there at the start.
		Assert.Contains(clouds, c => c == null);
		Assert.Contains(All<Cloud>(), c => !clouds.Contains(c));
		AudioSource boot = Find("BootSound").GetComponent<AudioSource>();
		Assert.True(boot.clip.name == "boot_loop" && boot.loop && boot.isPlaying);
		Assert.True(music.volume >= 1 && AudioListener.volume == 1);
	}

	[Fact]
	public void Capture_CostsAShotWithTheARResultOnlyAndAtNoShotsBlocksAndHidesTheWorld()
	{
		LaunchPlayed();
		// With an AR result the capture costs a shot, taking the counter from 5 to 4. Without a
		// result the counter stays at 4, and the relaunch shows that the 4 was saved.
		Game.HasResult = true;
		Send("CaptureController", "OnBeginCapture");
		Game.Wait(0.5f);
		Send("CaptureController", "OnEndCapture");
		Assert.Equal("4", Text("Counter"));
		Game.HasResult = false;
		Send("CaptureController", "OnBeginCapture");
		Game.Wait(0.5f);
		Send("CaptureController", "OnEndCapture");
		Assert.Equal("4", Text("Counter"));

		Launch();
		Assert.Equal(4, SaveDataController.saveData.shots);
		// At zero shots a capture enables the block canvas, closes all panels and shrinks the far
		// clip plane below 1, which hides the world; ending the capture restores UIPanel and the
		// far plane of 1000.
		LaunchPlayed(shots: 0);
		Send("CaptureController", "OnBeginCapture");
		Game.Wait(0.5f);
		Assert.True(Find("BlockPanel").GetComponent<Canvas>().enabled);
		Assert.Empty(OpenPanels());
		Assert.True(Camera.main.farClipPlane < 1);
		Send("CaptureController", "OnEndCapture");
		Game.Wait(0.5f);
		Assert.False(Find("BlockPanel").GetComponent<Canvas>().enabled);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());
		Assert.Equal(1000, Camera.main.farClipPlane);
	}

	[Fact]
	public void Ads_WatchingOneAddsTheRewardAndWithoutOneTheButtonSaysSo()
	{
		LaunchPlayed();
		// The 3.5 second wait lets an ad become ready, as in the launch test, before the shots
		// button opens the watch-ad panel offering 5 to 10.
		Game.Wait(3.5f);
		Send("UIPanel", "OnShotsButton");
		Game.Wait(1);
		Assert.Equal(new[] { "WatchAdPanel" }, OpenPanels());
		Assert.Equal("5", Text("From"));
		Assert.Equal("10", Text("To"));
		// Fill is switched off after the panel has opened. Watching still grants five shots, but
		// the next press of the shots button finds no video, stays on UIPanel and shows the toast.
		miberen.InterstitialBackendAdColony.HasFill = false;
		Send("WatchAdPanel", "OnWatchAdButton");
		Game.Wait(1);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());
		Assert.Equal("10", Text("Counter"));
		Assert.Contains("[Toast] You got 5 more shots!", Output);
		Assert.Equal(1000, Camera.main.farClipPlane);

		Send("UIPanel", "OnShotsButton");
		Game.Wait(1);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());
		Assert.Contains("[Toast] No videos available right now. Please try again later.", Output);
		// However often the requests were restarted, one loop asks again, after 3, 6, 12 and 24 seconds.
		Recorder recorder = new Recorder();
		// The recorder listens on the game's ad module and counts its failure callbacks over the
		// next 30 seconds.
		InterstitialManager.Instance.AddDelegate(recorder, "MyAdcolony");
		Game.Wait(30);
		Assert.Equal(4, recorder.Heard.Count(h => h == "failed MyAdcolony"));
		// A relaunch reads ten shots, so the reward was saved.
		Launch();
		Assert.Equal(10, SaveDataController.saveData.shots);
	}

	[Fact]
	public void Ads_AtTwoShotsOrFewerTheWatchAdPanelOpensByItself()
	{
		// With two shots and no capture, five seconds are enough for the watch-ad panel to open by
		// itself; RuleTests shows that a shot taken during the capture stops this.
		LaunchPlayed(shots: 2);
		Game.Wait(5);
		Assert.Equal(new[] { "WatchAdPanel" }, OpenPanels());
	}

	[Fact]
	public void Info_TheMenuButtonOpensThePanelWhoseButtonsShowTheDialogsAndPages()
	{
		LaunchPlayed();
		// Each info button writes its dialog, store link or URL to Output, which the test
		// searches; the three social buttons must add exactly three https OpenURL lines.
		Game.PressMenuButton();
		Game.Wait(1);
		Assert.Equal(new[] { "InfoPanel" }, OpenPanels());
		Send("InfoPanel", "OnInfoButton");
		Assert.Contains("[Dialog] Info: Copyright © Example Developer", Output);
		Send("InfoPanel", "OnRateMeButton");
		Assert.Contains("[Dialog] Please rate!: Do you like our game? Please leave a review! [Yes] [Later]", Output);
		Assert.Contains("[RateMe] market://details?id=com.example.sheepworld", Output);
		Send("InfoPanel", "OnFBButton");
		Send("InfoPanel", "OnYTButton");
		Send("InfoPanel", "OnGooglePlusButton");
		Assert.Equal(3, Output.Split('\n').Count(l => l.StartsWith("[OpenURL] https://")));
		Send("InfoPanel", "OnCloseButton");
		Game.Wait(1);
		Assert.Equal(new[] { "UIPanel" }, OpenPanels());
	}

	[Theory]
	[InlineData("en-US", "Privacy policy", "DefaultFont", true)]
	[InlineData("th-TH", "นโยบายความเป็นส่วนตัว", "ThaiFont", false)]
	[InlineData("tr-TR", "Gizlilik politikası", "FallbackFont", false)]
	[InlineData("ru-RU", null, "DefaultFont", false)]
	[InlineData("ja-JP", null, "DefaultFont", false)]
	public void Labels_ShowTheTableTextForTheLanguageInItsFont(string culture, string text, string font, bool outlined)
	{
		// The culture is set before launch, so the label picks its table text, font and outline on
		// start. A null text means only the font and outline are checked, and only the en-US case
		// keeps the outline.
		SetCulture(culture);
		Launch();
		GameObject label = Find("TermsText");
		if (text != null) Assert.Equal(text, label.GetComponent<Text>().text);
		Assert.Equal(font, label.GetComponent<Text>().font.name);
		Assert.Equal(outlined, label.GetComponent<Outline>().enabled);
	}

	[Fact]
	public void Orientation_TurnsTheBlockPanelLayoutAndTheEarsGravity()
	{
		LaunchPlayed();
		Send("UIPanel", "OnFarmButton");
		Transform portrait = Find("Portrait").transform, landscape = Find("Landscape").transform;
		var cases = new[]
		{
			(DeviceOrientation.LandscapeLeft, landscape, 1f, new Vector3(0, -9.81f, 0)),
			(DeviceOrientation.LandscapeRight, landscape, -1f, new Vector3(0, 9.81f, 0)),
			(DeviceOrientation.Portrait, portrait, 1f, new Vector3(9.81f, 0, 0)),
			(DeviceOrientation.PortraitUpsideDown, portrait, -1f, new Vector3(-9.81f, 0, 0)),
		};
		foreach (var (orientation, layout, scale, gravity) in cases)
		{
			// Each orientation is held for 1.2 seconds. Then only its layout is active, flipped to
			// scale -1 when the device is upside down or turned right, and gravity points along
			// the matching screen axis.
			Input.deviceOrientation = orientation;
			Game.Wait(1.2f);
			Assert.True(layout.gameObject.activeSelf);
			Assert.False((layout == portrait ? landscape : portrait).gameObject.activeSelf);
			Assert.Equal(new Vector3(scale, scale, 1), layout.localScale);
			Assert.Equal(gravity, Physics.gravity);
		}
	}

	[Fact]
	public void ARMarkers_FollowTheLandmarksAndTheFace()
	{
		LaunchPlayed();
		// With a world scale of 2, the landmark at (-1, 0, 5) is expected at (-2, 0, 10), and
		// hiding the markers deactivates their children.
		Game.Scene.Client.WorldScale = 2;
		Game.SetLandmarks(new Vector3(1, 2, 3), new Vector3(-1, 0, 5));
		Game.Wait(0.1f);
		Transform landmarks = Find("Landmarks").transform;
		Assert.Equal(2, landmarks.childCount);
		Assert.Equal(new Vector3(-2, 0, 10), landmarks.GetChild(1).position);
		Find("Landmarks").GetComponent<LandmarksController>().SetShow(false);
		Assert.False(landmarks.GetChild(0).gameObject.activeSelf);

		// A face at (0.1, 0.2) with 0.5 gives seven region points. Point 4 has its x scaled by
		// 1080/1920, so 0.1 becomes 0.05625, while y stays at 0.2 and z is 20.
		Game.SetFace(0.1f, 0.2f, 0.5f);
		Game.Wait(0.1f);
		Transform points = Find("RegionPoints").transform;
		Assert.Equal(7, points.childCount);
		Assert.Equal(new Vector3(0.1f * 1080 / 1920, 0.2f, 20), points.GetChild(4).position);
	}

	/// <summary>
	/// Turns every ad callback into a short tagged string in Heard, so tests can compare the order
	/// or count how often one module failed.
	/// </summary>
	class Recorder : InterstitialManager.Delegate
	{
		public List<string> Heard = new List<string>();
		public void OnInterstitialReceived(string module) { Heard.Add("received " + module); }
		public void OnRewardedInterstitialReceived(string module, int reward) { Heard.Add("rewarded " + module); }
		public void OnRewardedInterstitialFinished(string module, int reward) { Heard.Add("reward " + reward + " " + module); }
		public void OnFailedToReceiveInterstitial(string module, InterstitialManager.Error error) { Heard.Add("failed " + module); }
		public void OnPresentInterstitial(string module) { Heard.Add("present " + module); }
		public void OnInterstitialDismissed(string module) { Heard.Add("dismissed " + module); }
		public void OnLeaveApplication(string module) { Heard.Add("left " + module); }
	}

	/// <summary>A network of the test's own, filled or not by its backend data.</summary>
	class TestNetwork : miberen.InterstitialConnector
	{
		/// <summary>
		/// Shared by every instance and cleared by the test, so it records which networks were
		/// asked across the whole ad choice.
		/// </summary>
		public static List<string> Requests = new List<string>();
		bool mReady;

		public TestNetwork(string id, string type) : base(id, type, type) { }
		public override bool Create() { return true; }
		public override void Init() { }
		public override void Dispose() { }
		public override bool IsInterstitialReady() { return mReady; }
		public override void ShowInterstitial() { }

		/// <summary>
		/// The network is ready exactly when its backend data has a fill key, whatever the value.
		/// The result is reported back through a native callback as a receive or a failure, tagged
		/// with the module identifier.
		/// </summary>
		public override void RequestInterstitial()
		{
			Requests.Add(ModuleIdentifier);
			mReady = InterstitialManager.Instance.GetBackendData(ModuleIdentifier).ContainsKey("fill");
			miberen.NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(),
				(int)(mReady ? InterstitialManager.Event.OnReceive : InterstitialManager.Event.OnFailedToReceive), ModuleIdentifier, new[] { "2" });
		}
	}

	[Fact]
	public void AdChoice_TheMetaconfigPicksByWeightAndFallsBackToTheOtherNetwork()
	{
		// Statics are reset and the plugin registry is started afresh; then the testnet type is
		// registered so that CreateModule can build TestNetwork instances.
		ResetStatics();
		TestNetwork.Requests.Clear();
		PluginRegistry.Startup();
		PluginRegistry.RegisterModuleType(new ModuleDescriptor("testnet", (id, type) => new TestNetwork(id, type)), typeof(InterstitialManager));
		InterstitialManager ads = InterstitialManager.Instance;
		// Empty has no fill, while Filled and Unweighted do; Meta lists all three but gives
		// weights only to Empty and Filled.
		foreach (string network in new[] { "Empty", "Filled", "Unweighted" }) ads.CreateModule(network, "testnet", Platform.ALL);
		ads.SetBackendData("Filled", "fill", "yes");
		ads.SetBackendData("Unweighted", "fill", "yes");
		ads.CreateModule("Meta", "metaconfig", Platform.ALL);
		ads.SetBackendData("Meta", "backend.0", "Empty");
		ads.SetBackendData("Meta", "backend.1", "Filled");
		ads.SetBackendData("Meta", "backend.2", "Unweighted");
		ads.SetBackendData("Meta", "Empty.weight", "1");
		ads.SetBackendData("Meta", "Filled.weight", "1");
		// Twice a network without fill and once a filled one: wherever the shuffle puts them, the filled one is found.
		for (int i = 0; i < 30; i++)
		{
			ads.CreateModule("Dry" + i, "testnet", Platform.ALL);
			ads.CreateModule("Wet" + i, "testnet", Platform.ALL);
			ads.SetBackendData("Wet" + i, "fill", "yes");
			ads.CreateModule("Shuffled" + i, "metaconfig", Platform.ALL);
			ads.SetBackendData("Shuffled" + i, "backend.0", "Dry" + i);
			ads.SetBackendData("Shuffled" + i, "backend.1", "Wet" + i);
			ads.SetBackendData("Shuffled" + i, "Dry" + i + ".weight", "2");
			ads.SetBackendData("Shuffled" + i, "Wet" + i + ".weight", "1");
		}
		Recorder recorder = new Recorder();
		ads.AddDelegate(recorder, "Meta");
		ads.Init();

		ads.RequestInterstitial("Meta");
		ads.RequestInterstitial("Meta");
		// Both requests must end in a receive, Empty must be asked at least once on the way, and
		// Unweighted, which has no weight, must never be asked.
		Assert.Equal(new[] { "received Meta", "received Meta" }, recorder.Heard);
		Assert.True(ads.IsInterstitialReady("Meta"));
		Assert.Contains("Empty", TestNetwork.Requests);
		Assert.DoesNotContain("Unweighted", TestNetwork.Requests);
		for (int i = 0; i < 30; i++)
		{
			ads.RequestInterstitial("Shuffled" + i);
			Assert.True(ads.IsInterstitialReady("Shuffled" + i));
		}
	}
}
