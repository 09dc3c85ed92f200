/*
 * Global toast helper that maps a two-value duration enum onto the framework toast call.
 */
using UnityEngine;

public class ToastCreator : MonoBehaviour
{
	public static ToastCreator Instance = null;
	
	void Awake ()
	{
		Instance = this;
	}

	public enum ToastDuration { LONG, SHORT }

    public void MakeToast (string message, ToastDuration duration=ToastDuration.LONG)
    {
        // LONG is passed as 1 and SHORT as 0.
        galrerel.Framework.ShowToast(message, duration == ToastDuration.LONG ? 1 : 0);
    }

}
