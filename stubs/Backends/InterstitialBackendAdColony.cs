// Stand-in for the ad network's backend (module type "adcolony"): a request fills at once while
// HasFill is true, showing "plays" the video; every result goes to the InterstitialManager through
// NativeMessageHandler, as the network's native callbacks would.
using System;
using System.Collections.Generic;
using galrerel;

namespace miberen
{
	[Plugin]
	public class InterstitialBackendAdColony : InterstitialConnector
	{
		/// <summary>
		/// Whether the network has an ad to give; the host switches it.
		/// </summary>
		public static bool HasFill = true;

		const int REWARD = 5;

		private bool mRewarded;
		private bool mReady;

		public InterstitialBackendAdColony(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("adcolony", new ModuleDescriptor.factoryFunc(InterstitialBackendAdColony.CreateBackend)), typeof(InterstitialManager));
			PluginRegistry.RegisterPlugin(new PluginDescriptor("InterstitialBackend-AdColony", "1.0.0", String.Empty));
		}

		public static InterstitialConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new InterstitialBackendAdColony(moduleIdentifier, moduleType, String.Empty);
		}

		public override bool Create()
		{
			Dictionary<string, string> data = InterstitialManager.Instance.GetBackendData(ModuleIdentifier);
			mRewarded = Utility.GetBooleanProperty("adcolony.use.rewarded.interstitial", data, false);
			return true;
		}

		public override void Init()
		{
		}

		public override void Dispose()
		{
		}

		public override void RequestInterstitial()
		{
			if(!HasFill)
			{
				Fire(InterstitialManager.Event.OnFailedToReceive, ((int)InterstitialManager.Error.NO_FILL).ToString());
				return;
			}
			mReady = true;
			if(mRewarded)
			{
				Fire(InterstitialManager.Event.OnRewardedReceive, REWARD.ToString());
			}
			else
			{
				Fire(InterstitialManager.Event.OnReceive);
			}
		}

		public override bool IsInterstitialReady()
		{
			return mReady;
		}

		public override void ShowInterstitial()
		{
			if(mReady)
			{
				mReady = false;
				Console.WriteLine("[Ad] " + ModuleIdentifier + " plays a " + (mRewarded ? "rewarded " : "") + "video");
				Fire(InterstitialManager.Event.OnPresent);
				if(mRewarded)
				{
					Fire(InterstitialManager.Event.OnReward, REWARD.ToString());
				}
			}
			Fire(InterstitialManager.Event.OnDismissModal);
		}

		private void Fire(InterstitialManager.Event e, params string[] args)
		{
			NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)e, ModuleIdentifier, args);
		}
	}
}
