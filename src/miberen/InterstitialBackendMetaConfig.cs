/*
 * Acts as one interstitial ad backend that spreads requests over several configured ad backends by
 * weight. Create reads backend.0, backend.1 and onward from the manager's data, adds each
 * non-dummy backend as many times as its weight and shuffles the list; later requests walk the
 * list round-robin. A failed load is retried once on another backend that has not yet failed in
 * this request. Every result from the sub-backends is passed on as a native callback, and
 * mIsRequestPending stops a second request from starting while one is in flight.
 */
using System.Collections.Generic;
using galrerel;
using System;
using miberen;

namespace miberen
{

[Plugin]
public class InterstitialBackendMetaConfig : InterstitialConnector, InterstitialManager.Delegate
{
	/// <summary>
	/// Each backend appears as often as its weight, so a weight 3 backend and a weight 1 backend
	/// give four entries.
	/// </summary>
	private List<string> mBackendList;
	private List<string> mFailedItems;
	private string mCurrentBackend;
	
	private int mBackendIndex;
	private int mMaxAttempts;
	private int mCurrentAttempts;

	private bool mIsRequestPending;

	public InterstitialBackendMetaConfig(string moduleIdentifier, string moduleType, String moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
	{
		mBackendList = new List<string>();
		mFailedItems = new List<string>();
		mBackendIndex = 0;
		mMaxAttempts = 0;
		mCurrentAttempts = 0;
		mIsRequestPending = false;
	}

	public static void RegisterPlugin()
	{
		ModuleDescriptor module = new ModuleDescriptor("metaconfig", InterstitialBackendMetaConfig.CreateBackend);
		PluginRegistry.RegisterModuleType(module, typeof(InterstitialManager));
		PluginRegistry.RegisterPlugin(new PluginDescriptor("InterstitialdBackend-MetaConfig", "2.0.0", String.Empty));
	}

	//create the backend
	public static InterstitialConnector CreateBackend(string moduleIdentifier, string moduleType)
	{
		return new InterstitialBackendMetaConfig(moduleIdentifier, moduleType, String.Empty);
	}

	public override bool Create()
	{
		Dictionary<string, string> data = InterstitialManager.Instance.GetBackendData(ModuleIdentifier);

		List<string> refplatforms = new List<string>();
		List<int> refweights = new List<int>();

		// Querying the backend data.
		int index = 0;
		string defaultValue = null;
		string key = "backend." + index;
		string platform = Utility.GetStringProperty(key, data, defaultValue);

		// Reading stops at the first missing or empty key, so a gap in the numbering ends the
		// list.
		while (!String.IsNullOrEmpty(platform))
		{
			String platformType = InterstitialManager.Instance.GetModuleType(platform);
			if (!"dummy".Equals(platformType))
			{
				refplatforms.Add(platform);
				refweights.Add(Utility.GetIntegerProperty(platform + ".weight", data, 0));
			}
			// The delegate is added for dummy backends too, even though they never enter the list.
			InterstitialManager.Instance.AddDelegate(this, platform);
			index++;
			key = "backend." + index;
			platform = Utility.GetStringProperty(key, data, defaultValue);
		}
		
		for (int i = 0, size = refplatforms.Count; i < size; ++i)
		{
			// A weight of zero or below adds no entries, and zero is the default when the weight
			// key is absent.
			for (int j = 0, factor = refweights[i]; j < factor; ++j)
			{
				mBackendList.Add(refplatforms[i]);
			}
		}

		mBackendIndex = 0;
		if (mBackendList.Count > 0)
		{
		
			// Fisher-Yates shuffle of the weighted list, which randomises the order while keeping
			// the weighted counts.
			System.Random rng = new System.Random();
			int n = mBackendList.Count;
			while (n > 1)
			{
				n--;
				int k = rng.Next(n + 1);
				string value = mBackendList[k];
				mBackendList[k] = mBackendList[n];
				mBackendList[n] = value;
			}

			mCurrentBackend = mBackendList[0];

			// Preparing internal stuff.
			mIsRequestPending = false;
			mCurrentAttempts = 0;

			// Note: only soft selection supported, thus max attempts is set to 2:
			// 1st attempt -> the configured first network is selected and loaded.
			// 2nd attempt -> the next network is selected (neglecting the weight of networks).
			mMaxAttempts = 2;
			// Counts distinct non-dummy backends, zero-weight ones included, so a single backend
			// gets one attempt and no retry.
			if (mMaxAttempts > refplatforms.Count)
			{
				mMaxAttempts = refplatforms.Count;
			}

			return true;
		}

		return false;
	}

	public override void Init()
	{
		// nothing to do
	}

	public override void Dispose()
	{
		// nothing to do
	}

	public override void RequestInterstitial()
	{
		if (mIsRequestPending)
		{
			return;
		}
		// Each new request forgets earlier failures. selectNextPlatform advances before choosing,
		// so with the list [A, B, A] and the index at 0, the first request goes to B.
		mFailedItems.Clear();
		mCurrentAttempts = 0;
		mIsRequestPending = false;
		if (selectNextPlatform())
		{
			mIsRequestPending = true;
			InterstitialManager.Instance.RequestInterstitial(mCurrentBackend);
		}
		else
		{
			// No platform could be selected, so the failure is reported as unknown.
			NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnFailedToReceive,
				ModuleIdentifier, new string[] { ((int)InterstitialManager.Error.UNKNOWN).ToString() });
		}
	}

	public override bool IsInterstitialReady()
	{
		if (!String.IsNullOrEmpty(mCurrentBackend))
		{
			return InterstitialManager.Instance.IsInterstitialReady(mCurrentBackend);
		}

		return false;
	}
	
	public override void ShowInterstitial()
	{
		if (!String.IsNullOrEmpty(mCurrentBackend))
		{
			InterstitialManager.Instance.ShowInterstitial(mCurrentBackend);
		}
		else
		{
			// With no backend selected, the show is answered at once with a dismiss so the caller
			// still gets a closing event.
			NativeMessageHandler.FireNativeCallback(
				InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnDismissModal, ModuleIdentifier);
		}
	}
	
	public void OnInterstitialReceived(String moduleIdentifier)
	{
		mIsRequestPending = false;
		// The event carries this module's ModuleIdentifier, not the moduleIdentifier of the
		// sub-backend that answered.
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnReceive, ModuleIdentifier);
	}

	public void OnRewardedInterstitialReceived(String moduleIdentifier, int reward)
	{
		mIsRequestPending = false;
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnRewardedReceive,
			ModuleIdentifier, new string[] {reward.ToString()});
	}
	
	public void OnRewardedInterstitialFinished(String moduleIdentifier, int reward)
	{
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnReward,
			ModuleIdentifier, new string[] {reward.ToString()});
	}

	public void OnFailedToReceiveInterstitial(String moduleIdentifier, InterstitialManager.Error errorCode)
	{
		mCurrentAttempts++;
		// With two attempts, the first failure retries on the next backend that has not failed.
		// The second failure, or one with no backend left, is reported with the sub-backend's
		// error code.
		if (mCurrentAttempts < mMaxAttempts)
		{
			mFailedItems.Add(mCurrentBackend);
			if (selectNextPlatform())
			{
				InterstitialManager.Instance.RequestInterstitial(mCurrentBackend);
				return;
			}
		}
	
		mIsRequestPending = false;
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnFailedToReceive,
			ModuleIdentifier, new string[] {((int)errorCode).ToString()});
	}
	
	public void OnPresentInterstitial(String moduleIdentifier)
	{
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnPresent, ModuleIdentifier);
	}

	public void OnInterstitialDismissed(String moduleIdentifier)
	{
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnDismissModal, ModuleIdentifier);
	}

	public void OnLeaveApplication(String moduleIdentifier)
	{
		NativeMessageHandler.FireNativeCallback(InterstitialManager.Instance.GetReceiverId(), (int)InterstitialManager.Event.OnLeaveApplication, ModuleIdentifier);
	}

	//select the next platform
	private bool selectNextPlatform()
	{
		mBackendIndex++;
		int size = mBackendList.Count;
		if (mBackendIndex >= size)
		{
			mBackendIndex = 0;
		}
		// The search starts at mBackendIndex and wraps around, so every network in the list is
		// considered.
		for (int i = 0; i < size; i++)
		{
			// Duplicates from weighting are filtered through mFailedItems, so a failed backend is
			// not tried again under another entry.
			mCurrentBackend = mBackendList[(mBackendIndex + i) % size];
			if (mFailedItems.Contains(mCurrentBackend))
			{
				continue;
			}

			return true;
		}

		// With every backend failed, mCurrentBackend is null, so IsInterstitialReady returns false
		// and ShowInterstitial fires a dismiss.
		mCurrentBackend = null;
		return false;
	}
}
}
