/*
 * Spins around local z at rotationSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{

	[SerializeField]
	private float rotationSpeed = 25;
	
	void Update () 
	{
		transform.Rotate(new Vector3(0,0,Time.deltaTime * rotationSpeed));
	}

}
