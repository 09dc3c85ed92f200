/*
 * Drives a sheep's face animator. Each instance takes a mood from 0 to 2 from a shared counter,
 * which starts at a random value for the first sheep and then steps by one, so successive sheep
 * cycle through the moods. Start and OnTouch set the mood, fire RandomAnimation and restart a
 * single idle loop. IdleAnimation polls every 0.5 s until a default face state is playing, then
 * fires IdleAnimation every 2.5 to 5 s.
 */
using UnityEngine;
using System.Collections;

public class SheepFace : MonoBehaviour {
	Animator myAnimator;
	static int moodCount = -1;
	int mood;

	void Start() {
		if (moodCount == -1) {
			moodCount = Random.Range(0, 3);
		} else {
			moodCount++;
			moodCount = moodCount%3;
		}
		mood = moodCount;

		myAnimator = GetComponent<Animator>();
		myAnimator.SetFloat("RandomIdleVal", Random.Range(0f, 1f));
		myAnimator.SetInteger("randomVal", mood);
		myAnimator.ResetTrigger("RandomAnimation");
		myAnimator.SetTrigger("RandomAnimation");
		StopAllCoroutines();
		StartCoroutine(IdleAnimation());
	}

	public void OnTouch() {
		mood++;
		mood = mood%3;
		myAnimator.SetInteger("randomVal", mood);
		myAnimator.ResetTrigger("RandomAnimation");
		myAnimator.SetTrigger("RandomAnimation");
		// Stopping first keeps only one idle loop running after repeated touches.
		StopAllCoroutines();
		StartCoroutine(IdleAnimation());
	}

	IEnumerator IdleAnimation() {
		if (!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("faceanimation_happy_default")
		    && !myAnimator.GetCurrentAnimatorStateInfo(0).IsName("faceanimation_surprised_default")
		    && !myAnimator.GetCurrentAnimatorStateInfo(0).IsName("faceanimation_angry_default"))
		{
			
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(IdleAnimation());
			yield break;
		}
		
		yield return new WaitForSeconds(Random.Range(2.5f, 5f));
		myAnimator.SetFloat("RandomIdleVal", Random.Range(0f, 1f));
		myAnimator.ResetTrigger("IdleAnimation");
		myAnimator.SetTrigger("IdleAnimation");
		
		StartCoroutine(IdleAnimation());
	}
}
