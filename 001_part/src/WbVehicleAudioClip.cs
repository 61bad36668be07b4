/*
 * Describes a vehicle sound played in up to three stages: an intro clip, a main clip and an outro
 * clip, with fade lengths for the intro-to-main and main-to-outro transitions. It also holds
 * overall fade-in/out lengths and switches, a volume limit, starting volume and pitch, and
 * distance and rolloff settings. Playback state lives in two private AudioSources, per-stage flags
 * and times, and crossfade values.
 */
using UnityEngine;

[System.Serializable]
public class WbVehicleAudioClip : WbVehicleComponent
{
	// min./max. distance are global for all clips in list

	public WbAudioType type = WbAudioType.SFX;

	public AudioClip introClip;
	public float fadeLengthIntroToMain;
	
	public AudioClip mainClip;
	
	public AudioClip outroClip;
	public float fadeLengthMainToOutro;
	
	public float volumeLimit = 1f;
	public float initialPitch = 1f;
	
	public float initialVolume = 1f;
	private float currentMainVolume = 1f;
	private float currentSecondaryVolume = 1f;
	
	public float fadeInLength = 1f;
	public float fadeOutLength = 1f;
	public bool fadeIn;
	public bool fadeOut;
	
	public int audioMinDistance = 2;
	public int audioMaxDistance = 100;
	public AudioRolloffMode audioRolloffMode;
	
	/// <summary>
	/// Two sources, each with its own tracked volume starting at 1, so one can sound while the
	/// other changes.
	/// </summary>
	private AudioSource primarySource;
	private AudioSource secondarySource;
	
	// status variables
	private bool introClipPlayed;
	/// <summary>
	/// Stage flags start false and record which parts of the intro, main and outro sequence have
	/// begun or finished.
	/// </summary>
	private bool mainClipStarted;
	private bool mainClipPlayed;
	private bool outroClipPlayed;
	
	private bool changeToOutro;
	
	private bool stopMainClip;
	
	private float introTime;
	private float mainTime;
	private float outroTime;
	
	private float delayedIntroTime;
	private float delayedOutroTime;
	
	private float crossfadeTime;
	private float crossfadeSpeed;
	private bool crossfadeStarted;
	
	private float totalLength;
	
	// playing flags from outside
	private bool isPlaying = false;
	public bool IsPlaying
	{
		get { return isPlaying; }
		set { isPlaying = value; }
	}
	
	private bool isPaused = false;
	public bool IsPaused
	{
		get { return isPaused; }
		set { isPaused = value; }
	}
	
	private bool prepared = false;
	
	/// <summary>
	/// Reports totalLength, which stays 0 until it is assigned.
	/// </summary>
	public float Length
	{
		get { return totalLength; }
	}
}
