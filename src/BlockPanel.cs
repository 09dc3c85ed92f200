/*
 * Shows either the portrait or the landscape child object to match how the device is held,
 * checking the orientation about every 1.1 seconds from Start onward. Upside-down and
 * landscape-right poses reuse the same layout mirrored by a (-1,-1,1) scale, which is the same as
 * turning it by 180 degrees.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlockPanel : MonoBehaviour {
    private Canvas canvas;

    [SerializeField]
    private GameObject Portrait;
    [SerializeField]
    private GameObject LandScape;

    // Use this for initialization
    void Start () {
        canvas = GetComponent<Canvas>();
     
        StartCoroutine(ReOrient());
    }
	
	IEnumerator ReOrient() {
        yield return new WaitForSeconds(1.1f);
        // Face-up, face-down and unknown orientations match no case, so whichever layout was last
        // chosen stays on screen.
        switch (Input.deviceOrientation) {
            case DeviceOrientation.LandscapeLeft:
                Portrait.SetActive(false);
                LandScape.SetActive(true);
                LandScape.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                break;
            case DeviceOrientation.LandscapeRight:
                Portrait.SetActive(false);
                LandScape.transform.localScale = new Vector3(-1.0f, -1.0f, 1.0f);
                LandScape.SetActive(true);
                break;
            case DeviceOrientation.Portrait:
                Portrait.SetActive(true);
                Portrait.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                LandScape.SetActive(false);
                break;
            case DeviceOrientation.PortraitUpsideDown:
                Portrait.SetActive(true);
                Portrait.transform.localScale = new Vector3(-1.0f, -1.0f, 1.0f);
                LandScape.SetActive(false);
                break;

        }

        // Each pass starts a fresh coroutine for the next check, so the polling repeats
        // indefinitely.
        StartCoroutine(ReOrient());
    }

}
