/*
 * Loops random idle animations on the Animator until touched, then plays a random talk animation
 * with a matching voice clip and returns to idling. Each idle pass ends by starting a fresh Idle
 * coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dit script manipuleert de Animator-component en veranderd daarmee de Animator State Transition.
/// IReceiver Interface reageert op Touch. 
/// </summary>

public class Parrot : MonoBehaviour, IReceiver 
{
	
	[SerializeField]
	private AnimationClip[] IdleAnimations;
	[SerializeField]
	private AnimationClip[] TalkAnimations;
	[SerializeField]
	private AudioClip[] TalkClips;


	private Animator animator;
	
	
	
	void Start()
	{
		animator = GetComponent<Animator>();
		StartCoroutine(Idle());
	}
	
	IEnumerator Idle()
	{
		int animIndex = Random.Range(0, IdleAnimations.Length);
		string animName = IdleAnimations[animIndex].name;
		animator.CrossFade(animName, 0.1f);
		
		
		float WaitDuration = Random.Range(3f, 5f);
		
		// Sleeping clips hold for 4–8 seconds instead of 3–5.
		if(animName.Contains("sleeping")) { WaitDuration = Random.Range(4f, 8f); }
		
		yield return new WaitForSeconds(WaitDuration);
		StartCoroutine(Idle());
	}
	
	
	public void OnReceiveMessage(GameObject sender, string message, float[] param)
    {
        if (message == "TouchHit")
        {
			// Stops the running Idle chain so it cannot crossfade over the talk; Talk restarts it
			// when done.
			StopAllCoroutines();
			StartCoroutine(Talk());
		}
    }
	
	IEnumerator Talk()
	{
		int animIndex = Random.Range(0, TalkAnimations.Length);
		string animName = TalkAnimations[animIndex].name;
		
		
		
		
		// The clip name's suffix picks the voice: _1 uses TalkClips 0 or 1, _2 uses 2 or 3, _3
		// uses 4, so at least five clips are needed.
		if(animName.Contains("_1")) 
		{ 
			audio.Stop();
			audio.clip = TalkClips[Random.Range(0,2)];
			audio.PlayDelayed(0.5f);
		}
		else if(animName.Contains("_2")) 
		{ 
			audio.Stop();
			audio.clip = TalkClips[Random.Range(2,4)];
			audio.PlayDelayed(0.5f);
		}
		else if(animName.Contains("_3")) 
		{ 
			audio.Stop();
			audio.clip = TalkClips[4];
			audio.PlayDelayed(0.5f);
		}
		
		float animLength = TalkAnimations[animIndex].length;
		animator.CrossFade(animName, 0.1f);
		// Waits the clip length less the 0.1 s crossfade.
		yield return new WaitForSeconds(animLength - 0.1f);
		StartCoroutine(Idle());
	}
}
