/*
 * Stops every active AudioSource in the loaded scenes; inactive ones are not found.
 */
using UnityEngine;

public class SoundManager {
    public static void StopAllSound() {
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>()) {
            source.Stop();
        }
    }
}
