using System.Collections.Generic;

namespace miberen
{
	/// <summary>
	/// Receiver of one-off native callbacks: each event id is a callback that CreateReceiver registered.
	/// </summary>
	public class LambdaReceiver
	{
		public delegate void Callback(string[] args, byte[] data);

		static LambdaReceiver sInstance;
		static Dictionary<int, KeyValuePair<Callback, bool>> sCallbacks = new Dictionary<int, KeyValuePair<Callback, bool>>();
		static int sLastEventId = 0;
		int mReceiverId = 0;

		public static LambdaReceiver Instance
		{
			get
			{
				if(sInstance == null)
				{
					sInstance = new LambdaReceiver();
				}
				return sInstance;
			}
		}

		public int GetReceiverId()
		{
			if(mReceiverId == 0)
			{
				mReceiverId = NativeMessageHandler.RegisterReceiver(Receive);
			}
			return mReceiverId;
		}

		/// <summary>
		/// Registers the callback and returns its event id; a once callback is removed when it runs.
		/// </summary>
		public static int CreateReceiver(Callback callback, bool once)
		{
			sLastEventId++;
			sCallbacks[sLastEventId] = new KeyValuePair<Callback, bool>(callback, once);
			return sLastEventId;
		}

		void Receive(int eventId, string moduleId, string[] args)
		{
			KeyValuePair<Callback, bool> entry;
			if(!sCallbacks.TryGetValue(eventId, out entry))
			{
				return;
			}
			if(entry.Value)
			{
				sCallbacks.Remove(eventId);
			}
			entry.Key(args, null);
		}
	}
}
