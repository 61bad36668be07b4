using UnityEngine;

/// <summary>
/// Obdatec camera manager.
/// </summary>
public class WbCameraManager : MonoBehaviour
{
}
