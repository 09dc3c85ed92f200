/*
 * Plays StartClip once, then loops LoopClip on the same AudioSource after it ends.
 */
using UnityEngine;

public class BootSound : MonoBehaviour
{
	AudioSource au = null;
	public AudioClip StartClip, LoopClip;
	void Start ()
	{
		au = GetComponent<AudioSource>();
		au.clip = StartClip;
		au.Play();
	}

	void Update()
	{
		if (au != null && !au.isPlaying)
		{
			au.clip = LoopClip;
			au.loop = true;
			au.Play();
			// Nulling au makes the switch happen only once.
			au = null;
		}
	}
}
