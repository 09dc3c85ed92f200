using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using galrerel;

namespace galrerel
{
	/// <summary>
	/// Framework API class
	/// </summary>
	internal class Framework
	{
		static AndroidJavaClass sFrameworkClass;
	
		
		public Framework()
		{
		}
		
		static bool sIsInitialized = false;
		public static void Startup()
		{
			if(!sIsInitialized)
			{
				sFrameworkClass = new AndroidJavaClass("com.hg.framework.FrameworkWrapper");
				
				sIsInitialized = true;
			}
		}
		

		/// <summary>
		/// Returns the platform the game is currently running on
		/// </summary>
		public static Platform GetPlatform()
		{
			return Platform.ANDROID;
		}
		
		/// <summary>
		/// Displays a simple, standardized system dialog to the user and waits until he closes it
		/// </summary>
		/// <param name='title'>
		/// dialog title
		/// </param>
		/// <param name='message'>
		/// dialog message
		/// </param>
		public static void DisplaySystemDialog(string title, string message)
		{
			DisplaySystemDialog(title, message, 
			                    Language.Get("T_INFO_OK"), null, 
			                    null, null);
		}

		/// <summary>
		/// Displays a simple, standardized system dialog to the user and waits until he closes it
		/// </summary>
		/// <param name='title'>
		/// dialog title
		/// </param>
		/// <param name='message'>
		/// dialog message
		/// </param>
		/// <param name='buttonText'>
		/// text to be used on the default dialog button
		/// </param>
		/// <param name='buttonAction'>
		/// action to be invoked when the dialog button is clicked
		/// </param>
		public static void DisplaySystemDialog(string title, string message,
		                                       string buttonText, Action buttonAction)
		{
			DisplaySystemDialog(title, message, 
			                    buttonText, buttonAction, 
			                    null, null);
		}

		/// <summary>
		/// Displays a simple, standardized system dialog to the user and waits until he closes it
		/// </summary>
		/// <param name='title'>
		/// dialog title
		/// </param>
		/// <param name='message'>
		/// dialog message
		/// </param>
		/// <param name='defaultButtonText'>
		/// text to be used on the default dialog button
		/// </param>
		/// <param name='defaultButtonAction'>
		/// action to be invoked when the default dialog button is clicked
		/// </param>
		/// <param name='cancelButtonText'>
		/// text to be used on the cancel (back) dialog button
		/// </param>
		/// <param name='cancelButtonAction'>
		/// action to be invoked when the cancel (back) button is clicked
		/// </param>
		public static void DisplaySystemDialog(string title, string message, 
		                                       string defaultButtonText, Action defaultButtonAction,
		                                       string cancelButtonText, Action cancelButtonAction)
		{
			int receiverId = 0;
			int eventId = 0;
			
			if(defaultButtonAction != null || cancelButtonAction != null)
			{
				// A receiver id and event id are registered only when at least one action exists;
				// otherwise both stay 0, and the native dialog gets no callback target.
				receiverId = miberen.LambdaReceiver.Instance.GetReceiverId();
				eventId = miberen.LambdaReceiver.CreateReceiver((args, data) => 
				                                                {
					// A missing result argument leaves -1, so neither action runs.
					int result = -1;
					if(args.Length > 0)
					{
						result = System.Convert.ToInt32(args[0]);
					}
					
					// Result 0 maps to the cancel action and 1 to the default action; any other
					// value is ignored.
					if(result == 0 && cancelButtonAction != null)
					{
						cancelButtonAction();
					}
					else if(result == 1 && defaultButtonAction != null)
					{
						defaultButtonAction();
					}
				},
				true
					);
			}
			
			// The dialog is shown with both ids, 0 and 0 when no action was given, and the
			// button texts may be null.
			sFrameworkClass.CallStatic("displaySystemDialog", receiverId, eventId, 
			                           title, message, 
			                           defaultButtonText, cancelButtonText);
		}
		
		/// <summary>
		/// Formats a date to a localized string (medium length)
		/// </summary>
		/// <returns>
		/// The formatted date string
		/// </returns>
		/// <param name='pointInTime'>
		/// The date and time to format
		/// </param>
		public static string FormatTimestampToLocalizedDate(System.DateTime pointInTime)
		{
            // Unix seconds since 1970-01-01, truncated to whole seconds; for example 1970-01-02
            // 00:00:30 UTC gives 86430.
            long timestamp = (pointInTime.ToUniversalTime().Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond;
            // The native side receives milliseconds, so the truncated seconds are scaled by 1000;
            // 86430 becomes 86430000, and any sub-second part is lost.
            return sFrameworkClass.CallStatic<string>("formatTimestampToLocalizedDate", timestamp * 1000);
		}

		/// <summary>
		/// Formats a date to a localized string (long length)
		/// </summary>
		/// <returns>
		/// The formatted date string
		/// </returns>
		/// <param name='pointInTime'>
		/// The date and time to format
		/// </param>
		public static string FormatTimestampToLocalizedDateLong(System.DateTime pointInTime)
		{
            long timestamp = (pointInTime.ToUniversalTime().Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond;
            return sFrameworkClass.CallStatic<string>("formatTimestampToLocalizedDateLong", timestamp * 1000);
		}
		
		/// <summary>
		/// Returns the current locale.
		/// </summary>
		/// <returns>The current locale.</returns>
		public static galrerel.Locale GetCurrentLocale()
		{
			string localeString = null;
			localeString = sFrameworkClass.CallStatic<string>("getCurrentLocale");
			
			// The locale string is read as two-letter language, one separator, then two-letter
			// country; for example "de_AT" gives "de" and "AT". Shorter or null strings fall back
			// to US.
			if(localeString != null && localeString.Length >= 5)
			{
				string lang = localeString.Substring(0, 2);
				string country = localeString.Substring(3, 2);
			
				return new Locale(lang, country);
			}
			else
			{
				return Locale.US;
			}
		}

		public static string GetDefaultInfoText(string customText)
		{
			string infoText = Language.Get("T_INFO_COPYRIGHT") + "\n";
			infoText += Language.Get("T_INFO_VENDOR") + "\n";
			infoText += Language.Get("T_APPNAME") + "\n";
			infoText += Language.Get("T_INFO_SUPPORT_EMAIL") + "\n";
			// Each info block ends with a newline, and the version line ends with a blank line
			// before any custom text or disclaimers.
			infoText += Language.Get("v.") + Framework.GetVersionNumber() + "\n\n";
		
			if(!string.IsNullOrEmpty(customText))
			{
				infoText += customText + "\n\n";
			}
			
			List<string> disclaimerList = new List<string>();
			foreach(PluginDescriptor pd in PluginRegistry.GetRegisteredPlugins())
			{
				string plDisclaimerMacro = pd.DisclaimerMacro;
				// Disclaimer macros are deduplicated in first-seen order, so plugins that share a
				// macro show its text only once.
				if(!string.IsNullOrEmpty(plDisclaimerMacro) && !disclaimerList.Contains(plDisclaimerMacro))
				{
					disclaimerList.Add(plDisclaimerMacro);
				}
			}



			// Disclaimers are separated by blank lines, with no separator after the last one.
			bool firstDisclaimer = true;
			foreach(string plDisclaimer in disclaimerList) {
				if(!firstDisclaimer)
				{
					infoText += "\n\n";
				}
				infoText += Language.Get(plDisclaimer);
				firstDisclaimer = false;
			}
			
			return infoText;
		}
		
		/// <summary>
		/// Returns the device's name
		/// </summary>
		/// <returns>
		/// The device name
		/// </returns>
		public static string GetDeviceName()
		{
			return sFrameworkClass.CallStatic<string>("getDeviceName");
		}
		
		/// <summary>
		/// Returns the display's density in DPI.
		/// </summary>
		/// <returns>
		/// The display density in DPI.
		/// </returns>
		public static int GetDisplayDensity()
		{
			return sFrameworkClass.CallStatic<int>("getDisplayDensity");
		}
		
		/// <summary>
		/// Returns the path to the external storage directory of the device that is accessible for read/write (if supported by the device).
		/// </summary>
		/// <returns>
		/// The external storage directory.
		/// </returns>
		public static string GetExternalStorageDirectory()
		{
			return sFrameworkClass.CallStatic<string>("getExternalStorageDirectory");
		}
		
		/// <summary>
		/// Returns a zero size, as live tiles are not supported on this platform.
		/// </summary>
		/// <returns>Vector2.zero</returns>
		public static Vector2 GetMediumLiveTileSize()
		{
			return Vector2.zero;
		}
		
		/// <summary>
		/// Returns a zero size, as live tiles are not supported on this platform.
		/// </summary>
		/// <returns>Vector2.zero</returns>
		public static Vector2 GetLargeLiveTileSize()
		{
			return Vector2.zero;
		}
		
		/// <summary>
		/// Returns the memory size of the device
		/// </summary>
		/// <returns>
		/// Memory Size
		/// </returns>
		public static long GetMemorySize()
		{
			return sFrameworkClass.CallStatic<long>("getMemorySize");
		}
		
		/// <summary>
		/// Returns the package name
		/// </summary>
		/// <returns>
		/// The package name
		/// </returns>
		public static string GetPackageName()
		{
			return sFrameworkClass.CallStatic<string>("getPackageName");
		}
		
		/// <summary>
		/// Returns a random, platform dependent UUID (common length is 16 or 32 characters)
		/// </summary>
		/// <returns>
		/// A random UUID
		/// </returns>
		public static string GetRandomUUID()
		{
			return sFrameworkClass.CallStatic<string>("getRandomUUID");
		}
		
		/// <summary>
		/// Returns the SDK version of the device operating system.
		/// </summary>
		/// <returns>
		/// The SDK version.
		/// </returns>
		public static int GetSDKVersion()
		{
			return sFrameworkClass.CallStatic<int>("getSDKVersion");
		}
		
		/// <summary>
		/// Returns a unique installation id
		/// </summary>
		/// <returns>
		/// The unique installation id
		/// </returns>
		public static string GetUniqueInstallationID()
		{
			return sFrameworkClass.CallStatic<string>("getUniqueInstallationID");
		}
		
		/// <summary>
		/// Returns the vendor name
		/// </summary>
		/// <returns>
		/// The vendor name
		/// </returns>
		public static string GetVendorName()
		{
			return sFrameworkClass.CallStatic<string>("getVendorName");
		}
		
		/// <summary>
		/// Returns the current version of the game
		/// </summary>
		/// <returns>
		/// The version number string.
		/// </returns>
		public static string GetVersionNumber()
		{
			return sFrameworkClass.CallStatic<string>("getVersionNumber");
		}
		
		/// <summary>
		/// Returns the current view state of the game
		/// </summary>
		/// <returns>
		/// The view state.
		/// </returns>
		public static ViewState GetViewState()
		{
			return ViewState.VIEWSTATE_FULLSCREEN;
		}
		
		/// <summary>
		/// Executes a HTTP Get Request and uses the given completionCallback to notify of success or failure
		/// </summary>
		/// <param name='url'>
		/// Url to use for reqeust
		/// </param>
		/// <param name='completionCallback'>
		/// receives code (-1 = error, 0 = cancel, 1 = ok) and data from the request
		/// </param>
		public static void HttpGetRequest(string url, Action<int, byte[]> completionCallback)
		{
			int receiverId = 0;
			int eventId = 0;
			
			if(completionCallback != null)
			{
				receiverId = miberen.LambdaReceiver.Instance.GetReceiverId();
                eventId = miberen.LambdaReceiver.CreateReceiver((args, data) =>
				                                                {
					// This assumes the native side always sends at least one argument; args[0] is
					// read without a length check.
					int result = System.Convert.ToInt32(args[0]);
					completionCallback(result, data);
				},
				true);
			}
			
			// With no callback both ids are 0, and the request still runs, but its result is not
			// delivered to managed code.
			sFrameworkClass.CallStatic<string>("httpGetRequest", receiverId, eventId, url);
		}
		
		/// <summary>
		/// Returns YES if the system supports vibration.
		/// </summary>
		public static bool IsVibraSupported()
		{
			return sFrameworkClass.CallStatic<bool>("isVibraSupported");
		}
		
		/// <summary>
		/// Opens the site where the user can rate the game.
		/// </summary>
		/// <param name='param'>Rate Me Id (Package name) which is part of the URL.</param>
		public static void OpenRateMe(string param)
		{
			sFrameworkClass.CallStatic("openRateMe", param);
		}
		
		/// <summary>
		/// Opens a URL in default web browser
		/// </summary>
		/// <param name='url'>
		/// URL to Open
		/// </param>
		public static void OpenURL(string url)
		{
			sFrameworkClass.CallStatic("openURL", url);
		}
		
		/// <summary>
		/// Removes all local notifications.
		/// </summary>
		public static void RemoveAllNotifications()
		{
			sFrameworkClass.CallStatic("removeAllNotifications");
		}
		
		/// <summary>
		/// Requests the notification permission. No effect on this platform.
		/// </summary>
		public static void RequestNotificationPermission()
		{
		}

		/// <summary>
		/// Saves the given texture to gallery.
		/// </summary>
		/// <param name='texture'>External Texture2D to save to gallery</param>
		/// <param name='galleryName'>Name of gallery, to which the picture is saved. Max 128 characters.</param> 
		/// <param name='fileName'>Name of the output file. Max 128 characters.</param>
		/// <param name='callback'> Optional, returns success and image path</param>
		public static void SaveToGallery(Texture2D texture, string galleryName, string fileName, Action<bool, string> callback)
		{
			int receiverId = 0;
			int eventId = 0;
			if(callback != null)
			{
				receiverId = miberen.LambdaReceiver.Instance.GetReceiverId();
				eventId = miberen.LambdaReceiver.CreateReceiver((args, data) =>
				                                     {
					// Success is signalled by the exact string "1"; any other value counts as
					// failure.
					bool result = args[0].Equals("1");
					string filePath = args[1];
					
					callback(result, filePath);
				},
				true);
			}

			// Uses the Unity Object boolean operator, so a destroyed texture is treated as
			// missing. The callback is fired with failure and an empty path, and nothing is
			// written.
			if(!texture)
			{
				if(receiverId != 0) miberen.NativeMessageHandler.FireNativeCallback(receiverId, eventId, string.Empty, new string[] { "0", String.Empty });
				return;
			}

			// The extension check ignores case, so "Shot.JPG" is kept as it is, while "shot.png"
			// becomes "shot.png.jpg".
			string lowerCaseFileName = fileName.ToLower();
			if(!lowerCaseFileName.EndsWith(".jpg") && !lowerCaseFileName.EndsWith(".jpeg"))
				fileName += ".jpg";

			// Gallery folders live under the external storage directory in a fixed "TalriTia"
			// subfolder.
			string path = GetExternalStorageDirectory() + "/TalriTia/" + galleryName;
			if (!path.EndsWith("/"))
				path += '/';
			
			// create dir if not exist
			System.IO.Directory.CreateDirectory(path);
			path += fileName;


			// write bytes to file path 
			System.IO.File.WriteAllBytes(path, texture.EncodeToJPG());


			// scan external storage directory for new files
            UpdateDeviceGallery(path);

			// The callback fires synchronously once the file is written and the gallery scan has
			// been requested.
			if(receiverId != 0) miberen.NativeMessageHandler.FireNativeCallback(receiverId, eventId, string.Empty, new string[] { "1", path });

		}

		/// <summary>
		/// Saves a image to gallery.
		/// </summary>
		/// <param name='inputFilePath'>internal full path to image input file</param>
		/// <param name='galleryName'>Name of gallery, to which the picture is saved. Max 128 characters. </param>
		/// <param name='outputFileName'>Name of the output file. Max 128 characters.</param>
		/// <param name='callback'> Optional, returns success and image path</param>
		public static void SaveToGallery(string inputFilePath, string galleryName, string outputFileName, Action<bool, string> callback)
		{
			int receiverId = 0;
			int eventId = 0;
			if(callback != null)
			{
				receiverId = miberen.LambdaReceiver.Instance.GetReceiverId();
				eventId = miberen.LambdaReceiver.CreateReceiver((args, data) =>
				                                     {
					bool result = args[0].Equals("1");
					string filePath = args[1];
					
					callback(result, filePath);
				},
				true);
			}

			// generate full output path
			string outputDir = GetExternalStorageDirectory() + "/TalriTia/" + galleryName;
			if (!outputDir.EndsWith("/"))
				outputDir += '/';

			// CreateDirectory does nothing if the folder already exists.
			System.IO.Directory.CreateDirectory(outputDir); // create dir if not exist
			// Unlike the texture overload, the output name is used as given, with no extension
			// added.
			outputDir += outputFileName;



			// actual file copying
			System.IO.File.Copy(inputFilePath, outputDir, true);



			// scan external storage directory for new files
			UpdateDeviceGallery(outputDir);
			
			
			// finally, invoke callback
			if(receiverId != 0) miberen.NativeMessageHandler.FireNativeCallback(receiverId, eventId, string.Empty, new string[] { "1", outputDir });
		}
		
		/// <summary>
		/// Opens a file based chooser for sharing images.
		/// </summary>
		/// <param name='title'>Title.</param>
		/// <param name='message'>Message.</param>
		/// <param name='imagePath'>Image path to a external storage directory file.</param>
		public static void Share(string title, string message, string imagePath)
		{
            // Both ids are 0 here, so no completion callback is registered.
            sFrameworkClass.CallStatic("share", 0, 0, title, message, imagePath);
		}
		
		/// <summary>
		/// Opens a texture based chooser for sharing images.
		/// </summary>
		/// <param name='title'>Title.</param>
		/// <param name='message'>Message.</param>
		/// <param name='texture'>A texture instance (non-readable textures supported).</param>
		public static void Share(string title, string message, Texture2D texture)
		{
			// A null texture silently shares nothing.
			if(texture == null)
			{
				return;
			}
			
			
			// Store bitmap on phone
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/galrerel_shared/");
			// The random file name keeps concurrent shares from overwriting each other's temporary
			// image.
			string filename = Application.persistentDataPath + "/galrerel_shared/" + "Framework-" + System.IO.Path.GetRandomFileName() + ".jpg";
			System.IO.File.WriteAllBytes(filename, texture.EncodeToJPG(100));
			
			
			// Post delete request on main thread
			int receiverId = miberen.LambdaReceiver.Instance.GetReceiverId();
			// The temporary image is deleted only when the native side fires this receiver; until
			// then it must stay on disk for the share target to read.
			int eventId = miberen.LambdaReceiver.CreateReceiver((args, data) =>
			                                                    { 
				System.IO.File.Delete(filename);
			},
			true);
            sFrameworkClass.CallStatic("share", receiverId, eventId, title, message, filename);
		}
		
		/// <summary>
		/// Sets whether the screen should remain on (not turn off).
		/// </summary>
		/// <param name='enable'>True to ensure the screen remains on, else false.</param>
		public static void SetKeepScreenOn(bool enable)
		{
			sFrameworkClass.CallStatic("setKeepScreenOn", enable);
		}
		
		/// <summary>
		/// Schedules a notification.
		/// </summary>
		/// <param name='title'>Title.</param>
		/// <param name='message'>Message.</param>
		/// <param name='delayInSeconds'>Delay in seconds.</param>
		public static void ScheduleNotification(string title, string message, int delayInSeconds)
		{
			// The short overload uses no sound, the icon named "notification" and no badge.
			ScheduleNotification(title, message, string.Empty, "notification", false, delayInSeconds);
		}
		
		/// <summary>
		/// Shows a small popup containing given message.
		/// </summary>
		/// <param name='message'>Message.</param>
		/// <param name='duration'>Duration in ms.</param>
		public static void ShowToast(string message, int duration)
		{
			sFrameworkClass.CallStatic("showToast", message, duration);
		}
		
		/// <summary>
		/// Schedules a notification.
		/// </summary>
		/// <param name='title'>Title.</param>
		/// <param name='message'>Message.</param>
		/// <param name='soundName'>Sound name.</param>
		/// <param name='iconName'>Icon name.</param>
		/// <param name='displayBadge'>True to display a badge, else false.</param>
		/// <param name='delayInSeconds'>Delay in seconds.</param>
		public static void ScheduleNotification(string title, string message, string soundName, string iconName, bool displayBadge, int delayInSeconds)
		{
			sFrameworkClass.CallStatic("scheduleNotification", title, message, soundName, iconName, displayBadge, delayInSeconds);
		}
		
		/// <summary>
		/// Updates the device's gallery.
		/// </summary>
		/// <param name='path'>Absolute path to file</param>
		public static void UpdateDeviceGallery(string path)
		{
			sFrameworkClass.CallStatic("updateDeviceGallery", path);
		}
		
		/// <summary>
		/// Updates the app's live tiles. No effect on this platform, as live tiles are not supported.
		/// </summary>
		/// <param name="mediumImagePath">Absolute path to the medium image.</param>
		/// <param name="largeImagePath">Absolute path to the large image.</param>
		/// <param name="smallBackgroundImage">Absolute path to the small background image.</param>
		/// <param name="mediumBackgroundImage">Absolute path to the medium background image.</param>
		/// <param name="largeBackgroundImage">Absolute path to the large background image.</param>
		/// <param name="appTitle">Displayed title of the app in the back.</param>
		/// <param name="hasBackTitle">If set to <c>true</c>, the back shows the app title and the background.</param>
		public static void UpdateLiveTiles(string mediumImagePath, string largeImagePath,
		                                   string smallBackgroundImage, string mediumBackgroundImage, string largeBackgroundImage,
		                                   string appTitle, bool hasBackTitle)
		{
		}
		
		/// <summary>
		/// Tells the device to vibrate for the given amount of time.
		/// </summary>
		/// <param name='timeInSeconds'>Time in seconds.</param>
		public static void Vibrate(float timeInSeconds)
		{
			sFrameworkClass.CallStatic("vibrate", timeInSeconds);
		}
	}
}
