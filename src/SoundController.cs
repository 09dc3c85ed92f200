/*
 * Swaps the background music clip when a scenario starts and fades it in from silence. Its output
 * is also scaled by the global listener volume that CameraController fades.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	[SerializeField]
	private AudioClip FarmMusic;
	[SerializeField]
	private AudioClip WesternMusic;
	[SerializeField]
	private AudioClip PirateMusic;
	
	void Start ()
	{
    
	}

    public void StartBackgroundMusicForScenario(int scenario)
	{
        switch (scenario)
        {
            case (int)ScenarioController.Scenario.Farm:
                // audio is the AudioSource on this GameObject. Each case restarts at volume 0 so
                // Update can fade in, and an unknown scenario leaves the current clip playing.
                audio.Stop();
                audio.clip = FarmMusic;
                audio.volume = 0;
                audio.Play();
                break;
            case (int)ScenarioController.Scenario.Pirate:
                audio.Stop();
                audio.clip = PirateMusic;
                audio.volume = 0;
                audio.Play();
                break;
            case (int)ScenarioController.Scenario.Western:
                audio.Stop();
                audio.clip = WesternMusic;
                audio.volume = 0;
                audio.Play();
                break;
        }
	}
    public void Update()
    {
        // Rises 0.75 per second, so a full fade-in takes about 1.33 s.
        if (audio.volume < 1)
        {
            audio.volume += Time.deltaTime * .75f;
        }
	}

}
