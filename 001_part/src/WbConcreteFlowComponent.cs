using UnityEngine;
using System.Linq;

/// <summary>
/// Water/Concrete flow component script.
/// </summary>
public class WbConcreteFlowComponent : WbVehicleComponent 
{
    // audio loop for the flowing material
    public WbVehicleAudioSource audioLoopFlow;

    // audio loop for the turned on source
    public WbVehicleAudioSource audioLoopEngine;

    // the particle system
    public ParticleSystem additionalParticleSystem; 
    /// <summary>
    /// Load and cargo components whose container load feeds the fill state.
    /// </summary>
    private WbLoadComponent loadComponent;
    private WbCargoLoadComponent cargoLoadComponent;

    // speed up factor for the particle system
    public float speedUpFactor = 1.0f;

    // increases the loading container height
    public float heightChange = 0.1f;

    // the bullet size that acts as collider
    public float radius = 0.2f;
    /// <summary>
    /// Collider radius and raycast distance used for wall hits.
    /// </summary>
    public float radiusWall = 5f;

    // the maximum raycast distance towards the floor
    public float maxDistance = 1.5f;
    public float maxDistanceWall = 1.5f;
    public WbInputHelpIcon inputIcon = WbInputHelpIcon.Undefined;
    public string buttonName = string.Empty;
    public string buttonDefaultKey = string.Empty;
    public string buttonDefaultAltKey = string.Empty;

    // sets alt button key to be only pressed while key is pressed not toggle-able (which is the case with the normal key)
    public bool buttonAltKeyIsAxis;
    /// <summary>
    /// Whether the flow is currently on.
    /// </summary>
    public bool isEnabled;
    [HideInInspector]
    public float fillingQuantity;

    // the fill state calculated from the container load
    private float fillStateParticles;

    // the collision events
    ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16]; 

    public override void initInputDefinitions()
    {
        // Without a button name, no input binding is created for this component.
        if (this.buttonName != string.Empty)
        {
            this.inputDefinitions = new WbInputDefinition[1];
            this.inputDefinitions[0] = new WbInputDefinition();
            this.inputDefinitions[0].descriptionID = this.buttonName;
            // Only the defaults are filled here; the active keys stay empty until set from the
            // defaults or from the saved mapping.
            this.inputDefinitions[0].defaultKeyCodeP = this.buttonDefaultKey;
            this.inputDefinitions[0].defaultKeyCodeS = this.buttonDefaultAltKey;
            this.inputDefinitions[0].inputHelpIcon = this.inputIcon;
        }
        else
        {
            this.inputDefinitions = new WbInputDefinition[0];
        }
    }
}
