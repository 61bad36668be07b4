using UnityEngine;

/// <summary>
/// Obdatec audio clip.
/// </summary>
public class WbAudioClip : MonoBehaviour
{
    #region Public Variables
    /// <summary>
    /// Applies the pitch to all sources.
    /// </summary>
    public bool pitchAll;

    // volume limit
    public float volumeLimit = 1.0f;

    // initial pitch
    public float initialPitch = 1.0f;

    // initial volume
    public float initialVolume = 1.0f;

    // length of fade in, 0 = no fade in
    public float fadeInLength = 1.0f;

    // length of fade out, 0 = no fade out
    public float fadeOutLength = 1.0f;

    // minimum distance for audio fading
    public int audioMinDistance = 2;

    // maximum distance for audio fading
    public int audioMaxDistance = 100;
    #endregion

    // Fixed audio rolloff settings as seen in Unity, values have to be tested, so that the fading sounds good.
    // Custom is not used, since some objects can not move for the player but the volume is still too loud in the distance.
    public AudioRolloffMode audioRolloffMode;
    #region Private Variables

    // the primary source
    private AudioSource primarySource;

    // the secondary source 
    private AudioSource secondarySource;

    // Set to true when the clip is played.
    private bool introClipPlayed;

    // Set to true when the loop clip is started to play.
    private bool mainClipStarted;

    // Set to true when the loop clip has been played.
    private bool mainClipPlayed;

    // Set to true when the outro clip is played.
    private bool outroClipPlayed;

    // Set loop to off.
    private bool changeToOutro;

    // Stop loop
    private bool stopMainClip;

    // Duration of intro in seconds.
    private float introTime;

    // Duration of loop in seconds.
    private float mainTime;

    // Duration of outro in seconds.
    private float outroTime;

    // Seconds till intro vlip is played.
    private float delayedIntroTime;

    // Seconds till loop clip is played.
    private float delayedOutroTime;

    // crossfade timer
    private float crossfadeTime;

    // crossfade speed
    private float crossfadeSpeed;

    // true if the intro to main cross fade has started
    private bool crossfadeStarted;

    // total length of the clip
    private float totalLength;

    // is the audio clip played  right now
    private bool isPlaying;

    // the prepared state of the audio
    private bool prepared = false;

    // is the audio clip played right now
    public bool IsPlaying {
        get {
            return this.isPlaying;
        }
        set {
            this.isPlaying = value;
        }
    }

    /// <summary>
    /// Gets the length of the clip.
    /// </summary>
    /// <value>The length of the clip.</value>
    public float Length {
        get {
            return this.totalLength;
        }
    }

    // option to set the loop mode (default true)
    public bool loopMainClip = true;
    #endregion

    #region Private Source Size Variables

    // Current volume of main source.
    private float currentMainVolume = 1.0f;

    // Current volume of second source.
    private float currentSecondaryVolume = 1.0f;
    #endregion

    // ignore the global pause variable
    public bool ignorePause = true;

    /// <summary>
    /// Intro, main and outro clips play in sequence; the fade lengths set the crossfade between
    /// neighbouring clips.
    /// </summary>
    public AudioClip introClip;
    public float fadeLengthIntroToMain;
    public AudioClip mainClip;
    public AudioClip outroClip;
    /// <summary>
    /// Crossfade length from the main loop into the outro.
    /// </summary>
    public float fadeLengthMainToOutro;
    /// <summary>
    /// Turns the fade-in and fade-out on; their lengths come from fadeInLength and fadeOutLength.
    /// </summary>
    public bool fadeIn;
    public bool fadeOut;
}
