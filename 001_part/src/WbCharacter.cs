using UnityEngine;

/// <summary>
/// This is the main class for executing character actions
/// </summary>
public class WbCharacter : WbRestorableObject
{
    
}
