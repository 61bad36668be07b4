/// <summary>
/// A generic vehicle component, marked to be left out of the vehicle editor, that offers a single
/// input definition built from its inspector strings.
/// </summary>
[WbVehicleEditorNotIncluded]
public class WbVehicleExtension : WbVehicleComponent {
	public WbInputHelpIcon inputIcon = WbInputHelpIcon.Undefined;
	public string buttonName = string.Empty;
	public string buttonDefaultKey = string.Empty;
	public string buttonDefaultAltKey = string.Empty;
	public bool buttonAltKeyIsAxis;

	/// <summary>
	/// Replaces inputDefinitions with a new one-element array on each call, overwriting any earlier
	/// definitions. buttonName becomes the description, buttonDefaultKey the primary key,
	/// buttonDefaultAltKey the secondary key, and inputIcon the help icon.
	/// </summary>
	public override void initInputDefinitions() {
		inputDefinitions = new WbInputDefinition[1];

		inputDefinitions[0] = new WbInputDefinition();
		inputDefinitions[0].descriptionID = buttonName;
		inputDefinitions[0].defaultKeyCodeP = buttonDefaultKey;
		inputDefinitions[0].defaultKeyCodeS = buttonDefaultAltKey;
		inputDefinitions[0].inputHelpIcon = inputIcon;
	}
}
