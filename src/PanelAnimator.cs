/*
 * Scales a panel's RectTransform up to open it and down to close it, driven by an AnimationCurve
 * over a 0–1 timer. Open and Close only start an animation. Update then advances the timer and,
 * when it reaches 1, Finish deactivates the object if the panel was closing.
 */
using UnityEngine;

public class PanelAnimator : MonoBehaviour {

	void Start () {
        rt = GetComponent<RectTransform>();
	}
	
    private void OnEnable() {
        if (!rt) {
            rt = GetComponent<RectTransform>();
        }
        // Each enable starts the panel at zero scale, so it appears only once it is opened.
        rt.localScale = Vector3.zero;
    }


    public void Open(bool instant = false) {
        // Calls made while an animation is still running are ignored.
        if (!finished) return;

        if (instant) {
            gameObject.SetActive(true);
            rt.localScale = Vector3.one * targSize;
        } else {
            finished = false;
            time = 0;
            direction = true;
        }
    }

    public void Close(bool instant = false) {
        if (!finished) return;

        if (instant) {
            rt.localScale = Vector3.zero;
            gameObject.SetActive(false);
        } else {
            finished = false;
            time = 0;
            direction = false;
        }
    }

    [SerializeField]
    private AnimationCurve curve;

    private float time;

    private bool direction = true;

    private bool finished = true;

    private RectTransform rt;

    [SerializeField]
    private float targSize = 1f;

    void Update() {
        if (time < 1f) {
            // Opening takes about 0.5 s (rate 2) and closing about 0.33 s (rate 3).
            time += Time.deltaTime * (direction ? 2f : 3f);

            // When closing, the curve runs backwards from 1 to 0, so the scale shrinks from
            // curve(1)×targSize.
            rt.localScale = (Vector3.one * targSize) *
                            curve.Evaluate(Mathf.Clamp(direction ? time : 1f - time, 0f, 1f));
        } else if (!finished) {
            Finish();
        }
    }

    void Finish() {
     
        finished = true;

        if (direction) {
        //show
        } else {
            
            gameObject.SetActive(false);
        }
    }
}
