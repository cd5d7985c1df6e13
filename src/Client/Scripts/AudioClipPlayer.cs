/*
 * Plays the game's sound effects as one-shots on a single AudioSource, so overlapping effects
 * don't cut each other off. Awake stores the instance and source in statics, which lets any script
 * call the static Play methods without a reference. Those calls fail until Awake has run.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour {
    private static AudioClipPlayer itsPlayerInstance;
    private static AudioSource itsAudio;
    //
    public AudioClip itsStartClip;
    public float itsStartVolume;
    public AudioClip itsCutClip;
    public float itsCutVolume;
    public AudioClip itsFadeClip;
    public float itsFadeVolume;
    public AudioClip itsAlartClip;
    public float itsAlartVolume;
    public AudioClip itsEndClip;
    public float itsEndVolume;

    private void Awake() {
        itsPlayerInstance = this;
        itsAudio = GetComponent<AudioSource>();
    }

    public static void PlayStart() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsStartClip, itsPlayerInstance.itsStartVolume);
    }

    public static void PlayCut() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsCutClip, itsPlayerInstance.itsCutVolume);
    }

    /// <summary>
    /// theVolumeRate scales the inspector volume. The field passes the faded-cell count times 0.01,
    /// capped at 100 cells, so 50 faded cells play at half volume.
    /// </summary>
    public static void PlayFade(float theVolumeRate) {
        itsAudio.PlayOneShot(itsPlayerInstance.itsFadeClip, itsPlayerInstance.itsFadeVolume * theVolumeRate);
    }

    public static void PlayAlart() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsAlartClip, itsPlayerInstance.itsAlartVolume);
    }

    public static void PlayEnd() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsEndClip, itsPlayerInstance.itsEndVolume);
    }
}
