using UnityEngine;

/// <summary>
/// Obdatec audio loop.
/// </summary>
public class WbAudioLoop : WbAudioClip
{
}
