using UnityEngine;

/// <summary>
/// Area where cargo of a cargo loading component is spawned.
/// </summary>
public class WbSpawnArea : MonoBehaviour
{
}
