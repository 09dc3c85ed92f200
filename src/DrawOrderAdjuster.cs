using UnityEngine;
using SonyMobile.AREffect;
using SonyMobile.AREffect.Theme.Unity;

/**
 * NOTE: This is a simple draw order adjuster which only works in the simple chase grass scene.
 **/
public class DrawOrderAdjuster: MonoBehaviour
{
	/// <summary>
	/// Shared counter hands each instance a slot in zBuffer; only five slots exist, so a sixth
	/// instance, or one started after a scene reload, shares a slot with an earlier one.
	/// </summary>
	static int id = -1;
	int mid;
	static float[] zBuffer = new float[5];
	int myPosition = -1;
	Renderer[] renderers;

	void Awake() {
		renderers = GetComponentsInChildren<Renderer>();
	}

	void Start() {
		id = (id + 1) % zBuffer.Length;
		mid = id;
		zBuffer[mid] = float.MaxValue;
	}
	
	// Update is called once per frame
	void Update ()
	{
		AdjustDrawLayer();
	}
	
	/// <summary>
	/// Slot rank is how many tracked objects lie farther in z; each rank step adds 10 to
	/// sortingOrder, and the value modulo 10 keeps each renderer's own offset within the object.
	/// </summary>
	void AdjustDrawLayer() {
		zBuffer[mid] = transform.position.z;

		int position = 0;

		for (int i = 0; i < 5; i++) {
			if (zBuffer[i] > zBuffer[mid]) {
				position++;
			}
		}

		if (myPosition != position) {
			myPosition = position;
			foreach (Renderer renderer in renderers) {

				renderer.sortingLayerID = 0;
				renderer.sortingOrder = (renderer.sortingOrder % 10) + (position * 10);
			}
		}
	}
}
