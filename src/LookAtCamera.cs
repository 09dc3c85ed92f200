/*
 * Each LateUpdate copies the main camera's x and y rotation onto this object, mirrored when flip
 * is set, so the sprite faces the camera.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	private Transform myTransform;
	private Transform camTransform;
	private Vector2 InverseVec = new Vector3(1, 1);
	private Vector2 FlipVec = new Vector3(0, 0);
	
	[SerializeField]
	private bool flip = true;
	
	void Start()
	{
		if(flip)
		{
			InverseVec = new Vector3(-1, 1);
			FlipVec = new Vector3(0, 180);
		}
		this.myTransform = transform;
		this.camTransform = Camera.main.transform;
	}

    void LateUpdate()
    {
        // Flip example: camera (20, 30) gives (-20, 210); z is kept.
        var v = Vector2.Scale(this.camTransform.eulerAngles, InverseVec) + FlipVec;
        this.myTransform.eulerAngles = new Vector3(v.x, v.y, this.myTransform.localEulerAngles.z);
    }

	
}
