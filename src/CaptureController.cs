/*
 * Counts the shots the player has left and brackets each capture with OnBeginCapture and
 * OnEndCapture. When no shots remain, a capture shows the Block panel and hides the world. A shot
 * is used up at the end only if hasResult was seen during recording. A delayed coroutine offers
 * the watch-ad panel when shots are low, and ApplyReward adds shots won from an ad and saves them.
 */
using UnityEngine;
using System.Collections;
using galrerel;

public class CaptureController : MonoBehaviour {
    public static CaptureController Instance = null;
    /// <summary>
    /// Set while a capture runs with zero shots; it stops the watch-ad panel from opening over the
    /// Block panel.
    /// </summary>
    public static bool block = false;

    [SerializeField]
    private Camera uiCamera;

    private bool madeFirstShotSinceStartUp = false;

    private bool isRecording = false;
    public bool hasResult = false;
    /// <summary>
    /// Latches whether any frame of the current capture had a result; it is seeded from hasResult
    /// when the capture starts.
    /// </summary>
    private bool hadResultOnCapture = false;

    /// <summary>
    /// The watch-ad offer appears once shots drop to this many or fewer, e.g. at 2, 1 or 0.
    /// </summary>
    private int showWarningLimit = 2;
    // Use this for initialization
    void Start () {
        Instance = this;
        UIPanel.Instance.setCounter(SaveDataController.saveData.shots);
        StartCoroutine(ShowWatchAdPanelIfLowShots(true, 1f));
    }
	
	public void OnBeginCapture() {
        isRecording = true;
        hadResultOnCapture = hasResult;
        madeFirstShotSinceStartUp = true;
        StopCoroutine(ShowWatchAdPanelIfLowShots(false));
        // The check uses the count before this capture; the count changes only in OnEndCapture.
        if (SaveDataController.saveData.shots <= 0) {
            CanvasController.Instance.SetPanelActive(CanvasController.Panels.Block, true);
                
            HideWorld(true);
            block = true;
        } else {
            CanvasController.Instance.SetPanelActive(CanvasController.Panels.None, true);
        }
    }

    void Update() {
        // hasResult is cleared every frame, so it only counts when something sets it again before
        // this Update reads it.
        if(isRecording && !hadResultOnCapture && hasResult) { hadResultOnCapture = true; }
        hasResult = false;
    }

    public void HideWorld(bool hide) {
        // Uses the first two entries of Camera.allCameras. A far clip of 0.01 culls almost
        // everything those cameras would draw, and 1000 restores it.
        Camera.allCameras[0].farClipPlane = hide ? .01f : 1000;
        Camera.allCameras[1].farClipPlane = hide ? .01f : 1000;
    }

    public void OnEndCapture() {
        isRecording = false;
        block = false;
        IncreaseCounter();
        HideWorld(false);
        CanvasController.Instance.SetPanelActive(CanvasController.Panels.UIPanel, true);
    }

    /// <summary>
    /// Waits, then acts only if shots are low and no capture has been made since launch. An ad that
    /// is ready but blocked always retries after 1 s. An ad that is not ready retries only when
    /// repeat is true. Once the panel is shown, polling stops.
    /// </summary>
    private IEnumerator ShowWatchAdPanelIfLowShots(bool repeat = false, float wait = 2f) {
        yield return new WaitForSeconds(wait);
        if(SaveDataController.saveData.shots <= showWarningLimit && !madeFirstShotSinceStartUp) {
            // adReady is a nullable bool, so this is false both before the first ad check and when
            // no ad is ready.
            if(PluginManager.Instance.adReady == true) {
                if (!block) {
                    CanvasController.Instance.SetPanelActive(CanvasController.Panels.WatchAdPanel, false);
                    repeat = false;
                } else {
                    StartCoroutine(ShowWatchAdPanelIfLowShots(true, 1f));
                }
            } else {
                if (repeat) {
                    StartCoroutine(ShowWatchAdPanelIfLowShots(true, 1f));
                }
            }
        }
    }

    public void ApplyReward(int amount) {
        SaveDataController.saveData.shots += amount;
        SaveDataController.Save();
        UIPanel.Instance.setCounter(SaveDataController.saveData.shots);
        WatchAdPanel.Instance.setRewardAmount(amount);
        WatchAdPanel.Instance.SetDescriptionText();
        ToastCreator.Instance.MakeToast(Language.GetStringWithParams("T_REWARD", "number", amount.ToString()), ToastCreator.ToastDuration.LONG);
    }
    public void SetReward(int amount) {
        WatchAdPanel.Instance.setRewardAmount(amount);
    }

    private void IncreaseCounter() {
        // Shots never go below zero, and a capture without any result costs nothing.
        if (SaveDataController.saveData.shots > 0 && hadResultOnCapture) {
            SaveDataController.saveData.shots--;
            SaveDataController.Save();
        }
        WatchAdPanel.Instance.SetDescriptionText();
        UIPanel.Instance.setCounter(SaveDataController.saveData.shots);
    }
}
