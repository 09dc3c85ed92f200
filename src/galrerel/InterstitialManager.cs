/*
 * Forwards game calls, by module id, to the interstitial connector that AbstractManager.Init
 * created, and turns the connectors' numbered callbacks into calls on the delegates. A module
 * without a connector is skipped and never reports ready. This happens when Init skipped or failed
 * it, or after Dispose.
 */
using System;
using miberen;

namespace galrerel
{
	/// <summary>
	/// Manages the interstitial (ad) modules and passes their callbacks to the delegates.
	/// </summary>
	public class InterstitialManager : AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>
	{
		public interface Delegate
		{
			void OnInterstitialReceived(string moduleIdentifier);
			void OnRewardedInterstitialReceived(string moduleIdentifier, int reward);
			void OnRewardedInterstitialFinished(string moduleIdentifier, int reward);
			void OnFailedToReceiveInterstitial(string moduleIdentifier, Error errorCode);
			void OnPresentInterstitial(string moduleIdentifier);
			void OnInterstitialDismissed(string moduleIdentifier);
			void OnLeaveApplication(string moduleIdentifier);
		}

		/// <summary>
		/// Values start at 1. OnFailedToReceive casts args[0] straight to this enum, so a number
		/// outside 1 to 3 gives an unnamed Error value rather than an exception.
		/// </summary>
		public enum Error
		{
			UNKNOWN = 1,
			NO_FILL,
			NETWORK_ERROR
		}

		/// <summary>
		/// Callback event ids; reward and error events carry the number as args[0].
		/// </summary>
		public enum Event
		{
			/// <summary>
			/// These are numbered 0 to 6 in order and arrive as eventId, so reordering them sends
			/// callbacks to other delegate methods.
			/// </summary>
			OnReceive,
			OnRewardedReceive,
			OnReward,
			OnFailedToReceive,
			OnPresent,
			OnDismissModal,
			OnLeaveApplication
		}

		public void RequestInterstitial(string moduleId)
		{
			InterstitialConnector connector = GetConnector(moduleId);
			if(connector != null)
			{
				connector.RequestInterstitial();
			}
		}

		public bool IsInterstitialReady(string moduleId)
		{
			InterstitialConnector connector = GetConnector(moduleId);
			return connector != null && connector.IsInterstitialReady();
		}

		public void ShowInterstitial(string moduleId)
		{
			InterstitialConnector connector = GetConnector(moduleId);
			if(connector != null)
			{
				connector.ShowInterstitial();
			}
		}

		protected override void CallDelegate(Delegate listener, int eventId, string moduleId, string[] args)
		{
			// An eventId outside Event matches no case and is dropped. For the three numbered
			// events, an empty args array throws IndexOutOfRangeException and a non-numeric one
			// throws FormatException.
			switch((Event)eventId)
			{
				case Event.OnReceive:
					listener.OnInterstitialReceived(moduleId);
					break;
				case Event.OnRewardedReceive:
					listener.OnRewardedInterstitialReceived(moduleId, Convert.ToInt32(args[0]));
					break;
				case Event.OnReward:
					// Both reward events pass the amount, so args {"50"} gives reward 50.
					// OnRewardedReceive reports a loaded ad and OnReward a finished one.
					listener.OnRewardedInterstitialFinished(moduleId, Convert.ToInt32(args[0]));
					break;
				case Event.OnFailedToReceive:
					listener.OnFailedToReceiveInterstitial(moduleId, (Error)Convert.ToInt32(args[0]));
					break;
				case Event.OnPresent:
					listener.OnPresentInterstitial(moduleId);
					break;
				case Event.OnDismissModal:
					listener.OnInterstitialDismissed(moduleId);
					break;
				case Event.OnLeaveApplication:
					listener.OnLeaveApplication(moduleId);
					break;
			}
		}
	}
}
