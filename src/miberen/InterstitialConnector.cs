namespace miberen
{
	/// <summary>
	/// Backend connector of an interstitial (ad) module.
	/// </summary>
	public abstract class InterstitialConnector : AbstractBackendConnector
	{
		public InterstitialConnector(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public abstract void RequestInterstitial();
		public abstract bool IsInterstitialReady();
		public abstract void ShowInterstitial();
	}
}
