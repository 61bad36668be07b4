using UnityEngine;
using WorldOfBalance;

/// <summary>
/// Obdatec camera manager.
/// </summary>
public class WbCameraManager : MonoBehaviour
{
}
