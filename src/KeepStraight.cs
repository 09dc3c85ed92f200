/*
 * Resets this object's world rotation to zero in each LateUpdate, cancelling any rotation
 * inherited from its parents.
 */
using UnityEngine;

public class KeepStraight : MonoBehaviour {

	void LateUpdate () {
		transform.eulerAngles = Vector3.zero;
	}
}
