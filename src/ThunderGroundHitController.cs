/*
 * Plays a one-shot ground-hit sprite animation at 0.1 s per frame, lying flat just above the spawn
 * point. On the first frame advance it spawns a smoke sprite that rises 0.2 units over 0.25 s
 * while cycling smokeFrames. Move's end destroys the smoke object and this effect object, so its
 * duration sets the effect's lifetime. Both coroutines read the shared location set in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThunderGroundHitController : MonoBehaviour {
    public Sprite[] fxFrames;
    public Sprite[] smokeFrames;
    private SpriteRenderer mSpriteRenderer;
    private float mTimer = 0;
    private int mCurrentFXIndex = 0;

    [HideInInspector]
    public Vector3 location;
    private void Start() {

        // location is lifted 0.05 above the spawn point to sit just over the ground, and
        // SpawnSmoke and Move reuse it as the smoke's base.
        location = transform.position;
        transform.parent = transform.parent;
        location.y += 0.05f;
        transform.position = location;
        // The 90-degree turn around X lays the sprite flat on the ground, and the 2.5 local Y
        // scale stretches it.
        transform.Rotate(new Vector3(90, 0, 0));
        transform.localScale = new Vector3(1, 2.5f, 1);
        mSpriteRenderer = gameObject.AddComponent<SpriteRenderer>();
        mSpriteRenderer.sprite = fxFrames[0];
    }

    private void Update() {
        mTimer += Time.deltaTime;
        float fxFrameInterval = 0.1f;
        // With 4 fxFrames, frames advance at about 0.1, 0.2 and 0.3 s, and the next tick removes
        // the renderer.
        if (mTimer > fxFrameInterval) {
            if ((mCurrentFXIndex + 1) < fxFrames.Length) {
                if (mCurrentFXIndex == 0) {
                    SpawnSmoke();
                }
                mTimer = 0;
                mCurrentFXIndex++;
                mSpriteRenderer.sprite = fxFrames[mCurrentFXIndex];
            } else {
                // Only the renderer is removed; the GameObject stays until Move destroys it.
                Destroy(mSpriteRenderer);
            }
        }
    }

    private void SpawnSmoke() {
        GameObject sprite = new GameObject("smoke");
        // The smoke shares this object's parent and is tilted 12 degrees on X.
        sprite.transform.parent = transform.parent;
        sprite.transform.position = location;
        sprite.transform.Rotate(new Vector3(12, 0, 0));
        float duration = 0.25f;
        StartCoroutine(Move(sprite.transform, duration));
        StartCoroutine(Animate(sprite.AddComponent<SpriteRenderer>(), duration));
    }

    private IEnumerator Move(Transform trans, float duration) {
        Vector3 move = new Vector3(0, 0.2f, 0);
        float timer = 0;
        while (timer < duration) {
            yield return new WaitForEndOfFrame();
            float percentage = timer / duration;
            // The smoke's height is interpolated by elapsed fraction from location up to 0.2 above
            // it.
            trans.position = location + Vector3.Lerp(Vector3.zero, move, percentage);
            timer += Time.deltaTime;
        }
        Destroy(trans.gameObject);
        // This effect object is destroyed when the smoke finishes moving.
        DestroyImmediate(gameObject);
        yield return null;
    }

    private IEnumerator Animate(SpriteRenderer sr, float duration) {
        int currentFrame = 0;
        sr.sprite = smokeFrames[currentFrame];
        float timer = 0;
        while (timer < duration) {
            yield return new WaitForEndOfFrame();
            // The frame bucket is compared before and after advancing the timer, and the sprite
            // advances when it changes. Example: 5 frames over 0.25 s change every 0.05 s.
            var temp = Mathf.FloorToInt(((timer / duration) * smokeFrames.Length) - 1);
            timer += Time.deltaTime;
            if(timer < duration && temp != Mathf.FloorToInt(((timer / duration) * smokeFrames.Length) - 1)) {
                currentFrame++;
                sr.sprite = smokeFrames[currentFrame];
            }
        }
        yield return null;
    }
}
