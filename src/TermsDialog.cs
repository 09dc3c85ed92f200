using UnityEngine;

/// <summary>
/// The terms panel. The acceptance is kept in PlayerPrefs, so it holds after a restart.
/// </summary>
public class TermsDialog : MonoBehaviour {
    public static bool Accepted {
        get { return PlayerPrefs.GetInt("TermsAccepted") == 1; }
    }

    public void OnAcceptButton() {
        PlayerPrefs.SetInt("TermsAccepted", 1);
        PlayerPrefs.Save();
        CanvasController.Instance.SetPanelActive(SaveDataController.saveData.seenTutorial ? CanvasController.Panels.UIPanel : CanvasController.Panels.Tutorial, false);
    }
}
