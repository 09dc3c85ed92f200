/*
 * Main UI panel that holds the scenario buttons and the shots counter. Awake stores a static
 * instance and finds its child controls by hierarchy path. Button handlers send scenario indices 0
 * (farm), 1 (pirate) and 2 (western) to WorldCreator. SetScenarioButtonSelected uses the same
 * indices to highlight one button. ActivateWatchAdButton records whether an ad can be offered. The
 * shots button then either opens the watch-ad panel or retries the ad request and shows a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel : MonoBehaviour {
	public static UIPanel Instance = null; 
    
    private Button FarmButton;

    private Button WesternButton;

    private Button PirateButton;

    private Text Counter;

    [SerializeField]
    private Sprite FarmButton_Selected;

    [SerializeField]
    private Sprite FarmButton_UnSelected;

    [SerializeField]
    private Sprite WesternButton_Selected;
    
    [SerializeField]
    private Sprite WesternButton_UnSelected;
    
    [SerializeField]
    private Sprite PirateButton_Selected;

    [SerializeField]
    private Sprite PirateButton_UnSelected;

    [SerializeField]
    private SnapshotCounterAnimator counterAnimator;

    private bool fill;

	void Awake () {
		Instance = this;

        // These child names must exist under this transform, or GetComponent is called on null and
        // Awake fails.
        FarmButton = transform.FindChild("Button_Farm").GetComponent<Button>();
        WesternButton = transform.FindChild("Button_Western").GetComponent<Button>();
        PirateButton = transform.FindChild("Button_Pirate").GetComponent<Button>();
        Counter = transform.FindChild("Counter_BG/Counter").GetComponent<Text>();
	}
	
    public void ActivateWatchAdButton(bool activate) {
        fill = activate;

        counterAnimator.Activate(activate);
    }

    public void SetScenarioButtonSelected(int scenario)
    {
        // Index 1 selects Pirate and 2 selects Western, matching the click handlers. Any other
        // value leaves all sprites unchanged.
        switch (scenario)
        {
            case 0:
                FarmButton.image.sprite = FarmButton_Selected;
                WesternButton.image.sprite = WesternButton_UnSelected;
                PirateButton.image.sprite = PirateButton_UnSelected;
                break;
            case 1:
                FarmButton.image.sprite = FarmButton_UnSelected;
                WesternButton.image.sprite = WesternButton_UnSelected;
                PirateButton.image.sprite = PirateButton_Selected;
                break;
            case 2:
                FarmButton.image.sprite = FarmButton_UnSelected;
                WesternButton.image.sprite = WesternButton_Selected;
                PirateButton.image.sprite = PirateButton_UnSelected;
                break;
        }
    }
    

    public void SetCounterButtonColor(bool adsAvailable) {
        // Green means ads are available and red means they are not.
        Counter.color = adsAvailable ? Color.green : Color.red;
    }

    public void setCounter(int i) {
        c_setCounter(i);
    }

    private void c_setCounter(int i) {
        Counter.text = i.ToString();
    }

    public void OnFarmButton() {
        WorldCreator.Instance.CreateRandomWorld(0);
    }

    public void OnPirateButton() {
        WorldCreator.Instance.CreateRandomWorld(1);
    }

    public void OnWesternButton() {
        WorldCreator.Instance.CreateRandomWorld(2);
    }
	
    public void OnShotsButton() {
        // fill mirrors the last ActivateWatchAdButton call.
        if (fill) {
            CanvasController.Instance.SetPanelActive(CanvasController.Panels.WatchAdPanel, false);

        } else {
            // With no ad ready, the request is restarted and a localized toast is shown.
            PluginManager.Instance.RestartRequestCoroutine();
            ToastCreator.Instance.MakeToast(galrerel.Language.Get("T_NO_ADS_AVAILABLE"));
        }
    }
}
