/*
 * Fades all game audio in while the world object is on layer 0 and out on any other layer. It also
 * makes the camera sort transparent objects orthographically.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private float targVolume;
    private int lastLayer = -1;

    void Start ()
    {
        // Audio starts muted so the first Update fades it in instead of starting at full volume.
        AudioListener.volume = 0;
        Camera cam = transform.GetComponent<Camera>();
        cam.transparencySortMode = TransparencySortMode.Orthographic;
    }

	void Update () {
        if (lastLayer != WorldCreator.Instance.gameObject.layer)
        {
            lastLayer = WorldCreator.Instance.gameObject.layer;
            // The target is only ever 0 or 1. The volume then moves by deltaTime per second, so a
            // full fade takes about one second, e.g. about 60 frames at 60 fps.
            targVolume = lastLayer == 0 ? 1 : 0;
        }

        float currVol = AudioListener.volume;
        if (currVol != targVolume)
        {
            if (targVolume > currVol) { currVol += Time.deltaTime; }
            else if (targVolume < currVol) { currVol -= Time.deltaTime; }
            // The clamp stops the last step from overshooting the 0 or 1 target.
            currVol = Mathf.Clamp(currVol, 0, 1);
            AudioListener.volume = currVol;
        }
	
	}
}
