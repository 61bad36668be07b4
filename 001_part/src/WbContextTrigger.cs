/*
 * Abstract base for context triggers: a description, type, priority and active flag, plus an
 * optional look-at point and character.
 */
using UnityEngine;

public abstract class WbContextTrigger : MonoBehaviour
{
    public string triggerDescription = string.Empty;
    public WbTriggerType triggerType;

    public WbTriggerPriority triggerPriority;

    public bool isActive = true;
    /// <summary>
    /// The base returns the isActive field. Overrides may add their own conditions.
    /// </summary>
    public virtual bool IsActive
    {
        get
        {
            return isActive;
        }
    }
    public Transform lookAtPosition;

    public WbCharacter triggerCharacter;

    private Transform _transform;
    private bool objectsCached = false;
}
