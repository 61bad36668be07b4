using UnityEngine;

/// <summary>
/// Trigger callback component handed between the IWbOnTrigger components that share it.
/// </summary>
public class WbOnTrigger : MonoBehaviour
{
}
