/*
 * Cross-fades two indicator images and bobs an arrow while filling is active. Activate sets the
 * mode, and LateUpdate reads it each frame along with the saved shot count.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnapshotCounterAnimator : MonoBehaviour {

    [SerializeField]
    private Image PhotoShotsIndicator;

    [SerializeField]
    private Image AdsAvailableIndicator;

    [SerializeField]
    private RectTransform Arrow;

    private bool fill;

    private float animTimer;

    public void Activate(bool activate) {
        AdsAvailableIndicator.color = new Color(1, 1, 1, 0);
        PhotoShotsIndicator.color = new Color(1, 1, 1, 1);
        
        if (fill != activate && activate) {
            // Restarting from -1 makes the ads image alpha start near 1+sin(-1)≈0.16.
            animTimer = -1;
        }

        fill = activate;
    }

    void LateUpdate() {
        if (fill) {
            float anim = Mathf.Sin(animTimer);

            AdsAvailableIndicator.color = new Color(1, 1, 1, anim + 1);
            // The photo image alpha is the complement of the ads alpha.
            PhotoShotsIndicator.color = new Color(1, 1, 1, 1 - AdsAvailableIndicator.color.a);
            animTimer += Time.deltaTime;

            // The arrow bobs ±10 around y=6 only while the player has 2 or fewer shots. Otherwise
            // it is parked 9999 units up.
            if (SaveDataController.saveData.shots <= 2) {
                Arrow.localPosition = new Vector3(-42, 6 + Mathf.Sin(animTimer * 4) * 10);
            } else {
                Arrow.localPosition = Vector3.up * 9999;
            }
        } else {
            Arrow.localPosition = Vector3.up * 9999;
        }
    }
}
