using UnityEngine;
using WorldOfBalance;

/// <summary>
/// Obdatec camera rig.
/// </summary>
public class WbCameraRig : MonoBehaviour
{
}
