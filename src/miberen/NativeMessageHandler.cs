using System;
using System.Collections.Generic;

namespace miberen
{
	/// <summary>
	/// Delivers native callbacks to the receiver registered under an id (ids start at 1).
	/// </summary>
	public static class NativeMessageHandler
	{
		static Dictionary<int, Action<int, string, string[]>> sReceivers = new Dictionary<int, Action<int, string, string[]>>();

		/// <summary>
		/// Registers a receiver of (eventId, moduleId, args) and returns its id.
		/// </summary>
		public static int RegisterReceiver(Action<int, string, string[]> receiver)
		{
			int receiverId = sReceivers.Count + 1;
			sReceivers[receiverId] = receiver;
			return receiverId;
		}

		/// <summary>
		/// Delivers the callback to the receiver with that id, at once; no args gives an empty array.
		/// </summary>
		public static void FireNativeCallback(int receiverId, int eventId, string moduleId, string[] args = null)
		{
			Action<int, string, string[]> receiver;
			if(sReceivers.TryGetValue(receiverId, out receiver))
			{
				receiver(eventId, moduleId, args ?? new string[0]);
			}
		}
	}
}
