/*
 * Plays the hit, fail and end clips as one-shots at their configured volumes through static
 * methods, so any script can trigger a sound without holding a reference.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour {
    [SerializeField]
    AudioClip itsHitClip;
    [SerializeField]
    float itsHitVolume;
    [SerializeField]
    AudioClip itsFailClip;
    [SerializeField]
    float itsFailVolume;
    [SerializeField]
    AudioClip itsEndClip;
    [SerializeField]
    float itsEndVolume;

    private static AudioClipPlayer itsPlayerInstance;
    private static AudioSource itsAudio;

    /// <summary>
    /// Awake stores this instance and its AudioSource in statics; the Play methods depend on it
    /// having run, and a later instance would replace the earlier one.
    /// </summary>
    private void Awake() {
        itsPlayerInstance = this;
        itsAudio = GetComponent<AudioSource>();
    }

    public static void PlayHit() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsHitClip, itsPlayerInstance.itsHitVolume);
    }

    public static void PlayFail() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsFailClip, itsPlayerInstance.itsFailVolume);
    }

    public static void PlayEnd() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsEndClip, itsPlayerInstance.itsEndVolume);
    }
}
