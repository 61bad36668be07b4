using UnityEngine;

/// <summary>
/// Collision callback component handed between the IWbOnCollision components that share it.
/// </summary>
public class WbOnCollision : MonoBehaviour
{
}
