/*
 * Connects the ad and dialog plugins to the game. Awake starts the plugin registry, registers this
 * object as a delegate, loads localization and sets up dialogs. Start sets the default reward and
 * begins a self-restarting coroutine that polls ad readiness with a growing delay. A finished
 * rewarded ad restores the UI, grants the reward and resets the polling.
 */
using UnityEngine;
using System.Collections;
using galrerel;
using miberen;

public class PluginManager : MonoBehaviour, DialogManager.Delegate, InterstitialManager.Delegate {
    public static PluginManager Instance = null;
    /// <summary>
    /// null until the first check, so the first poll always counts as a change and updates the
    /// button.
    /// </summary>
    public bool? adReady = null;
    /// <summary>
    /// Real time of the last restart; the polling delay grows with the time elapsed since then.
    /// </summary>
    private float LastRequestCoroutineResetTimeStamp;
    private IEnumerator requestAdRoutine;

    void Awake() {
        Instance = this;
        PluginRegistry.Startup();

        //initialize InterstitialManager and add delegate
        InterstitialManager.Instance.AddDelegate(this);
        InterstitialManager.Instance.Init();

        //initialize Localization component
        Language.Load("Localization");

        DialogManager.Instance.AddDelegate(this, "myDialogBackend-Info");
        DialogManager.Instance.Init();
    }

    void Start() {
        // Needs CaptureController.Instance, which that class assigns in its own Start.
        CaptureController.Instance.SetReward(5);
        RestartRequestCoroutine();
    }

    public void RestartRequestCoroutine() {
        LastRequestCoroutineResetTimeStamp = Time.realtimeSinceStartup;
        if (requestAdRoutine != null) {
            StopCoroutine(requestAdRoutine);
        }
        // Keeping the enumerator lets a later restart stop the chain before starting a new one.
        StartCoroutine(requestAdRoutine = RequestAdCoroutine());
    }


    private IEnumerator RequestAdCoroutine() {
        bool _isAdReady = InterstitialManager.Instance.IsInterstitialReady("MyAdcolony");
        // The watch-ad button is updated only when readiness changes.
        if (_isAdReady != adReady) {
            adReady = _isAdReady;
            UIPanel.Instance.ActivateWatchAdButton((bool)adReady);
        }

        if (adReady != true) {
            InterstitialManager.Instance.RequestInterstitial("MyAdcolony");
        }

        // The delay equals the seconds since the last restart, clamped to 3..300. Example: 1 s
        // gives 3, 10 s gives 10, and 20 minutes gives 300.
        float waitTime = Mathf.Clamp(Time.realtimeSinceStartup - LastRequestCoroutineResetTimeStamp, 3, 300);

        yield return new WaitForSeconds(waitTime);
        // Each run starts its successor and stores it, so requestAdRoutine always points at the
        // latest link.
        StartCoroutine(requestAdRoutine = RequestAdCoroutine());
    }

    public void ShowAd() {
        // The button and the world are hidden while the ad plays; OnRewardedInterstitialFinished
        // restores them.
        UIPanel.Instance.ActivateWatchAdButton(false);
        CaptureController.Instance.HideWorld(true);
        InterstitialManager.Instance.ShowInterstitial("MyAdcolony");
    }

    // InterstitialManager.Delegate

    public void OnInterstitialReceived(string moduleIdentifier) {

    }
    public void OnRewardedInterstitialReceived(string moduleIdentifier, int reward) {
        // Updates the reward amount shown on the watch-ad panel.
        CaptureController.Instance.SetReward(reward);
    }
    public void OnRewardedInterstitialFinished(string moduleIdentifier, int reward) {
        // Restarting the polling afterwards resets the delay to its 3-second minimum.
        CanvasController.Instance.SetPanelActive(CanvasController.Panels.UIPanel, true);
        CaptureController.Instance.ApplyReward(reward);
        CaptureController.Instance.HideWorld(false);
        RestartRequestCoroutine();
    }
    public void OnFailedToReceiveInterstitial(string moduleIdentifier, InterstitialManager.Error errorCode) {


    }
    public void OnPresentInterstitial(string moduleIdentifier) {


    }
    public void OnInterstitialDismissed(string moduleIdentifier) {


    }
    public void OnLeaveApplication(string moduleIdentifier) {


    }
    // override DialogManager.Delegate with no implementation
    public void OnDialogButtonPressed(string moduleId, int buttonNumber) {

    }
}
