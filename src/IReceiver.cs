/*
 * Contract for components that receive a string message and float parameters from a sending
 * GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public interface IReceiver
{
	void OnReceiveMessage (GameObject sender, string message, float[] param);
}
