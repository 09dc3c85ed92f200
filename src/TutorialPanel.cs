/*
 * Marks the tutorial as seen, saves it, then switches to the UI panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour {

    public void onConfirm()
    {
        SaveDataController.saveData.seenTutorial = true;

        SaveDataController.Save();

        CanvasController.Instance.SetPanelActive(CanvasController.Panels.UIPanel, false);
    }  

}
