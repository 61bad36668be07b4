using System;
using System.Xml.Serialization;

/// <summary>
/// One entry for the input mapping data.
/// </summary>
[Serializable]
public class WbInputDefinition 
{
    /// <summary>
    /// XML element names are part of the stored mapping format; renaming them breaks reading
    /// existing files.
    /// </summary>
    [XmlElement("ID")]
    public string descriptionID = "";

    [XmlElement("Functiongroup")]
    public WbVehicleFunctionGroup functionGroup = WbVehicleFunctionGroup.Always;

    [XmlElement("HelpIcon")]
    public WbInputHelpIcon inputHelpIcon = WbInputHelpIcon.Undefined;
    /// <summary>
    /// Not persisted; it resets to true on every load.
    /// </summary>
    [XmlIgnore]
    public bool showHelpIcon = true;

    [XmlElement("Key_Primary")]
    public string keyCodeP = "";

    [XmlElement("Key_Secondary")]
    public string keyCodeS = "";

    [XmlElement("Default_KP")]
    public string defaultKeyCodeP = "";

    [XmlElement("Default_KS")]
    public string defaultKeyCodeS = "";

    public WbInputDefinition()
    {

    }

    /// <summary>
    /// Sets the keys of another input definition to this definition.
    /// </summary>
    /// <param name="other">Other input definition.</param>
    public void setKeys(WbInputDefinition other)
    {
        // Copies only the active keys; the defaults and the function group stay unchanged.
        this.setKeys(other.keyCodeP, other.keyCodeS);
    }

    /// <summary>
    /// Sets the primary and secondary keys to this .
    /// </summary>
    /// <param name="kcp">kcp.</param>
    /// <param name="kcs">kcs.</param>
    public void setKeys(string kcp, string kcs)
    {
        this.keyCodeP = kcp;
        this.keyCodeS = kcs;
    }

    /// <summary>
    /// Sets the active keys equal to the default keys of this definition.
    /// </summary>
    public void setActiveKeysFromDefault()
    {
        // Restores the bindings to the defaults read from data.
        this.keyCodeP = this.defaultKeyCodeP;
        this.keyCodeS = this.defaultKeyCodeS;
    }
}
