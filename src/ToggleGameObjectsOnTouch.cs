/*
 * On a TouchHit message, flips the active state of each listed object, so a second touch restores
 * them.
 */
using UnityEngine;

public class ToggleGameObjectsOnTouch : MonoBehaviour, IReceiver {
	
	
	[SerializeField]
	private GameObject[] ToggleableObjects;
	

	
  public void OnReceiveMessage(GameObject sender, string message, float[] param)
    {
        if (message == "TouchHit")
        {
			foreach(GameObject go in ToggleableObjects)
			{
				go.SetActive(!go.activeSelf);
			}
		}
    }	
}
