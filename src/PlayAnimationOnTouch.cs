using UnityEngine;
using System.Collections;

/// <summary>
/// Dit script manipuleert de Animator-component en veranderd daarmee de Animator State Transition.
/// IReceiver Interface reageert op Touch. 
/// </summary>

public class PlayAnimationOnTouch : MonoBehaviour, IReceiver {

	[SerializeField]
	private Animator animator;
	[SerializeField]
	private AudioSource sound;
	private IEnumerator anim;
	
  public void OnReceiveMessage(GameObject sender, string message, float[] param)
    {
        if (message == "TouchHit")
        {
			// A new tap restarts the delayed trigger.
			if (anim != null)
			{
				StopCoroutine(anim);
			}
			StartCoroutine(anim = StartAnim());
		}
    }
	
	public IEnumerator StartAnim()
	{
		yield return new WaitForSeconds(0.2f);
		// A tap while the sound is still playing is ignored, so the animation and sound are not
		// retriggered mid-play.
		if(sound == null || !sound.isPlaying)
		{
			animator.SetTrigger("Tapped");
			if (sound!= null)
			{
				sound.Stop();
				sound.Play();
			}
		}
		
	}
	
}
