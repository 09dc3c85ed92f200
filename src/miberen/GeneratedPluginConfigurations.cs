/*
 * Registers dialog and interstitial backend modules with their managers, each for every platform,
 * and attaches key/value settings to the interstitial module; the core framework reader does
 * nothing. Settings are stored as strings, so "false" and "true" are text values.
 */
using UnityEngine;

namespace miberen
{
    public class GeneratedPluginConfigurations
    {

        public GeneratedPluginConfigurations() 
        {
		}
		
		public static void readCoreFrameworkConfiguration()
		{
		}
		
		//read <dialog-configuration> element into dialog manager
        public static void readDialogManagerConfiguration()
        {
            // Each dialog module gets its own identifier and a type string, here info and rateme.
            galrerel.DialogManager.Instance.CreateModule("myDialogBackend-Info", "info", galrerel.Platform.ALL);
            galrerel.DialogManager.Instance.CreateModule("DialogBackend-Rateme", "rateme", galrerel.Platform.ALL);
        }



        //read <interstitial-configuration> element into interstitial manager
        public static void readInterstitialManagerConfiguration()
        {
			// Each SetBackendData call below names this module by the same identifier, so renaming
			// it means changing all of them.
			galrerel.InterstitialManager.Instance.CreateModule("MyAdcolony", "adcolony", galrerel.Platform.ALL);

				galrerel.InterstitialManager.Instance.SetBackendData("MyAdcolony", "adcolony.debug.logs","false");

				galrerel.InterstitialManager.Instance.SetBackendData("MyAdcolony", "adcolony.application.identifier","YOUR_ADCOLONY_APP_ID");

				galrerel.InterstitialManager.Instance.SetBackendData("MyAdcolony", "adcolony.zone.identifier","YOUR_ADCOLONY_ZONE_ID");

				galrerel.InterstitialManager.Instance.SetBackendData("MyAdcolony", "adcolony.reward.show.results.dialog","false");

				galrerel.InterstitialManager.Instance.SetBackendData("MyAdcolony", "adcolony.reward.show.confirm.dialog","false");

				galrerel.InterstitialManager.Instance.SetBackendData("MyAdcolony", "adcolony.use.rewarded.interstitial","true");
			
        }
   }
}
