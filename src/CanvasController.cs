/*
 * Singleton that keeps one main UI panel visible at a time. SetPanelActive opens the requested
 * panel and closes the others through Open and Close, which hand off to a PanelAnimator when the
 * panel has one. Start picks the first panel from the terms and tutorial state. Update shifts
 * UIPanel once, the first time the screen height changes after startup. Other controllers such as
 * CaptureController and PluginManager switch panels through Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using galrerel;

public class CanvasController : MonoBehaviour {
    public static CanvasController Instance = null;

    [SerializeField]
    private GameObject UIPanel;
    [SerializeField]
    private GameObject WatchAdPanel;
    [SerializeField]
    private GameObject TutorialPanel;
    [SerializeField]
    private GameObject InfoPanel;
    [SerializeField]
    private GameObject Terms;
    [SerializeField]
    private Canvas BlockCapturePanel;
    [SerializeField]
    public Font defaultFont;
    [SerializeField]
    public Font fallbackFont;
    [SerializeField]
    public Font thaiFont;

    /// <summary>
    /// Once true, Update returns at once, so the height correction happens at most once per run.
    /// </summary>
    private bool correctedAspect = false;
    /// <summary>
    /// -1 means no height has been recorded yet; the first Update stores the current height.
    /// </summary>
    int screenHeight = -1;


    // Use this for initialization
    void Awake () {
        // The serialized fallbackFont value is replaced with the font of the Text component on
        // this object.
        fallbackFont = GetComponent<Text>().font;
        Instance = this;
        // Needs a GameObject named "UICamera" with a Camera component in the scene.
        GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
    }

    void Update() {
        if (correctedAspect) {
            return;
        }
        if (screenHeight == -1) {
            screenHeight = Screen.height;
        }else if (screenHeight != Screen.height) {
            // Example: reference height 1920, first height 1000, new height 1200. screenDif is 200
            // and adjustValue is 1920/1200 = 1.6, so the panel moves up by 1.6*200/2 = 160 units.
            float screenDif = Screen.height - screenHeight;
            float adjustValue = GetComponent<CanvasScaler>().referenceResolution.y / Screen.height;
            RectTransform rt = UIPanel.GetComponent<RectTransform>(); 
            rt.localPosition += new Vector3(0, (adjustValue * screenDif) / 2, 0);
            screenHeight = Screen.height;
            correctedAspect = true;
        }
    }

    void Start () {
        // GetInt returns 0 when the key is missing, so a first launch always shows the Terms
        // panel.
        if(PlayerPrefs.GetInt("TermsAccepted") == 0) {
            SetPanelActive(Panels.Terms, true);
        } else if(TermsDialog.Accepted) {
            // After the terms are accepted, the tutorial is shown until the save data records it
            // as seen.
            SetPanelActive(SaveDataController.saveData.seenTutorial ? Panels.UIPanel : Panels.Tutorial, true);
        } else {
            SetPanelActive(Panels.None, true);
        }
	}

    /// <summary>
    /// instant is passed to every Open and Close call. The Block case is the only one that enables
    /// BlockCapturePanel; every other case disables it.
    /// </summary>
    public void SetPanelActive(Panels panel, bool instant = false) {
        switch (panel) {
            case Panels.UIPanel:
                Open(UIPanel, instant);
                Close(WatchAdPanel, instant);
                Close(TutorialPanel, instant);
                Close(InfoPanel, instant);
                Close(this.Terms, instant);
                BlockCapturePanel.enabled = false;
                break;
            case Panels.WatchAdPanel:
                Open(WatchAdPanel, instant);
                Close(UIPanel, instant);
                Close(TutorialPanel, instant);
                Close(InfoPanel, instant);
                Close(this.Terms, instant);
                BlockCapturePanel.enabled = false;
                break;
            case Panels.Block:
                BlockCapturePanel.enabled = true;
                Close(UIPanel, instant);
                Close(WatchAdPanel, instant);
                Close(InfoPanel, instant);
                Close(Terms, instant);
                Close(TutorialPanel, instant);
                break;
            case Panels.Tutorial:
                Open(TutorialPanel, instant);
                Close(UIPanel, instant);
                Close(WatchAdPanel, instant);
                Close(InfoPanel, instant);
                Close(Terms, instant);
                BlockCapturePanel.enabled = false;
                break;
            case Panels.Info:
                Open(InfoPanel, instant);
                Close(TutorialPanel, instant);
                Close(UIPanel, instant);
                Close(WatchAdPanel, instant);
                Close(this.Terms, instant);
                BlockCapturePanel.enabled = false;
                break;
            // Closes every panel and shows nothing, as used while a capture is running.
            case Panels.None:
                Close(UIPanel, instant);
                Close(WatchAdPanel, instant);
                Close(InfoPanel, instant);
                BlockCapturePanel.enabled = false;
                Close(Terms, instant);
                Close(TutorialPanel, instant);
                break;
            case Panels.Terms:
                Open(Terms, instant);
                Close(UIPanel, instant);
                Close(WatchAdPanel, instant);
                Close(InfoPanel, instant);
                BlockCapturePanel.enabled = false;
                Close(TutorialPanel, instant);
                break;
        }
    }

    private void Open(GameObject panel, bool instant = false) {
        // Already-active panels are left alone, so opening twice does nothing.
        if (panel.activeSelf == true) { return; }
        if (panel.GetComponent<PanelAnimator>()) {
            panel.SetActive(true);
            panel.GetComponent<PanelAnimator>().Open(instant);
        }else {
            panel.SetActive(true);
        }
    }
    private void Close(GameObject panel, bool instant = false) {
        if (panel.activeSelf == false) { return; }
        // With a PanelAnimator present, the object is not deactivated here; the animator's Close
        // is called instead.
        if (panel.GetComponent<PanelAnimator>()) {
            panel.GetComponent<PanelAnimator>().Close(instant);
        } else {
            panel.SetActive(false);
        }
    }

    public enum Panels {
        UIPanel,
        WatchAdPanel,
        Block,
        Tutorial,
        Info, 
        Terms,
        None
    }
}
