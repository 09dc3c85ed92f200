using UnityEngine;

/// <summary>
/// Information Panel
/// </summary>
public class InfoPanel : MonoBehaviour {
	/// <summary>
	/// Raises the close button event.
	/// </summary>
	public void OnCloseButton() {
        // The close button hides the UIPanel panel.
        CanvasController.Instance.SetPanelActive(CanvasController.Panels.UIPanel, false);
	}
	
	/// <summary>
	/// Raises the rate me button event.
	/// </summary>
	public void OnRateMeButton() {
		// Requests the rating dialog and then reports button 0 pressed for the same id. Both calls
		// must use the same id string.
		miberen.AbstractManager<galrerel.DialogManager, miberen.DialogConnector, galrerel.DialogManager.Delegate>.Instance.
			RequestDialog(galrerel.DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT, "DialogBackend-Rateme");
		
		miberen.AbstractManager<galrerel.DialogManager, miberen.DialogConnector, galrerel.DialogManager.Delegate>.
			Instance.SendDialogButtonPressed(0, "DialogBackend-Rateme");
	}
	
	/// <summary>
	/// Raises the info button event.
	/// </summary>
	public void OnInfoButton() {
		// The info dialog uses its own id. Unlike the rating dialog, no button press is sent for
		// it.
		miberen.AbstractManager<galrerel.DialogManager, miberen.DialogConnector, galrerel.DialogManager.Delegate>.Instance.
			RequestDialog(galrerel.DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT, "myDialogBackend-Info");
		
	}

	/// <summary>
	/// Raises the FB button event.
	/// </summary>
	public void OnFBButton() {
		// Opens the page outside the app, in a browser or the matching app.
		Application.OpenURL("https://www.facebook.com/exampledeveloper");
	}

	/// <summary>
	/// Raises the YT button event.
	/// </summary>
	public void OnYTButton() {
		Application.OpenURL("https://www.youtube.com/user/ExampleDeveloper");
	}

	/// <summary>
	/// Raises the google plus button event.
	/// </summary>
	public void OnGooglePlusButton() {
		Application.OpenURL("https://plus.google.com/000000000000000000000/posts");
	}
}
