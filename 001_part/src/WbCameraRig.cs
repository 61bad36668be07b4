using UnityEngine;

/// <summary>
/// Obdatec camera rig.
/// </summary>
public class WbCameraRig : MonoBehaviour
{
}
