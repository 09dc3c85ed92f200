// Stand-in for the framework's Java class com.hg.framework.FrameworkWrapper on the phone, reached
// through the engine stand-in's AndroidJavaClass: the methods that galrerel.Framework calls, each
// printing one tagged line or answering from this machine.
using System;
using System.Globalization;

namespace com.hg.framework
{
	public static class FrameworkWrapper
	{
		/// <summary>
		/// Prints "[Toast] message (long)" for duration 1, "(short)" otherwise.
		/// </summary>
		public static void showToast(string message, int duration)
		{
			Console.WriteLine("[Toast] " + message + (duration == 1 ? " (long)" : " (short)"));
		}

		/// <summary>
		/// The machine's culture as "ll_CC", e.g. "th_TH"; "" for the invariant culture.
		/// </summary>
		public static string getCurrentLocale()
		{
			return CultureInfo.CurrentCulture.Name.Replace('-', '_');
		}

		/// <summary>
		/// Prints "[Dialog] title: message [button] [button]", the message on one line (" / " for
		/// line breaks) and only the buttons that have a text.
		/// </summary>
		public static void displaySystemDialog(int receiverId, int eventId, string title, string message, string defaultButton, string cancelButton)
		{
			string line = "[Dialog] " + title + ": " + message.TrimEnd('\n').Replace("\n", " / ");
			if(defaultButton != null)
			{
				line += " [" + defaultButton + "]";
			}
			if(cancelButton != null)
			{
				line += " [" + cancelButton + "]";
			}
			Console.WriteLine(line);
		}

		/// <summary>
		/// Prints "[RateMe] market://details?id=packageName", the store page it would open.
		/// </summary>
		public static void openRateMe(string packageName)
		{
			Console.WriteLine("[RateMe] market://details?id=" + packageName);
		}

		public static string getVersionNumber()
		{
			return "1.0";
		}

		public static string getPackageName()
		{
			return "com.example.sheepworld";
		}
	}
}
