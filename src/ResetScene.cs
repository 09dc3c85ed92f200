using UnityEngine;

public class ResetScene : MonoBehaviour, IReceiver{
    public SceneController Controller;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The scene resets only on "TouchHit" and only when Util reports it is not already reset. All
    /// sounds are stopped as well.
    /// </summary>
    public void OnReceiveMessage(GameObject sender, string message, float[] param) {
        if ( Util.IsResetted() == false && message == "TouchHit") {
            Controller.Reset();
            SoundManager.StopAllSound();
        }
    }
}
