// The start: builds the scene over a save folder (the first argument, ./data by default), then reads typed
// commands, one per line, until the input ends. "help" lists them.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const string Help = @"commands:
  wait S                                  run S seconds of frames
  tap X Y                                 a finger down and up at pixel X,Y (0,0 is the bottom left)
  drag X1 Y1 X2 Y2                        a finger moved from one pixel to another over half a second
  pinch AX AY BX BY AX2 AY2 BX2 BY2       two fingers moved from A,B to A2,B2
  send OBJECT METHOD [ARG]                a button click or the camera app's message, e.g. send UIPanel OnFarmButton
  menu                                    the AR menu button
  orientation NAME                        Portrait, PortraitUpsideDown, LandscapeLeft or LandscapeRight
  result on|off                           whether the AR camera recognises its target
  ads on|off                              whether the ad network has an ad
  landmarks X Y Z [X Y Z ...]             the landmarks the AR camera recognises (none: no landmarks)
  face X Y SIZE                           the face the effector follows, at X,Y of the view (SIZE 0: none)
  show                                    what the player sees and hears";

	public static void Main(string[] args)
	{
		Game game = new Game(Path.GetFullPath(args.Length > 0 ? args[0] : "data"));
		Console.WriteLine("The scene is loaded. Type help for the commands.");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try
			{
				string answer = Run(game, w);
				if (answer != null) Console.WriteLine(answer);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + line + " (type help)");
			}
		}
	}

	static string Run(Game game, string[] w)
	{
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "wait": game.Wait(f(1)); return null;
			case "tap": game.Tap(f(1), f(2)); return null;
			case "drag": game.Drag(f(1), f(2), f(3), f(4)); return null;
			case "pinch": game.Pinch(new Vector2(f(1), f(2)), new Vector2(f(3), f(4)), new Vector2(f(5), f(6)), new Vector2(f(7), f(8))); return null;
			case "send": return game.Send(w[1], w[2], w.Length > 3 ? w[3] : null);
			case "menu": game.PressMenuButton(); return null;
			case "orientation": Input.deviceOrientation = (DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), w[1]); return null;
			case "result": game.HasResult = w[1] == "on"; return null;
			case "ads": miberen.InterstitialBackendAdColony.HasFill = w[1] == "on"; return null;
			case "landmarks":
				Vector3[] landmarks = new Vector3[(w.Length - 1) / 3];
				for (int i = 0; i < landmarks.Length; i++) landmarks[i] = new Vector3(f(1 + 3 * i), f(2 + 3 * i), f(3 + 3 * i));
				game.SetLandmarks(landmarks);
				return null;
			case "face": game.SetFace(f(1), f(2), f(3)); return null;
			case "show": return game.Show();
			case "help": return Help;
			default: return "? " + w[0] + " (type help)";
		}
	}
}
