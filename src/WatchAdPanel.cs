/*
 * Panel offering extra shots for watching an ad. Whenever it is enabled, it shows the current shot
 * count and the count after the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using galrerel;
public class WatchAdPanel : MonoBehaviour {
    public static WatchAdPanel Instance = null;

    [SerializeField]
    private Text from;

    [SerializeField]
    private Text to;

    void Awake() {
        Instance = this;
    }

    private int rewardAmount = 5;

    void OnEnable() {
        SetDescriptionText();
    }

    public void OnWatchAdButton() {
        // All panels are hidden before the ad is requested.
        CanvasController.Instance.SetPanelActive(CanvasController.Panels.None,true);
        PluginManager.Instance.ShowAd();
    }

    public void SetDescriptionText() {
        from.text = SaveDataController.saveData.shots.ToString();
        // With 3 shots and the default reward of 5, it shows "3" and "8".
        to.text = (SaveDataController.saveData.shots + rewardAmount).ToString();
    }

    public void setRewardAmount(int amount) {
        // This takes effect on the next SetDescriptionText call, such as the next enable.
        rewardAmount = amount;
    }

    public void OnCloseButton() {
        CanvasController.Instance.SetPanelActive(CanvasController.Panels.UIPanel, false);
    }

}
