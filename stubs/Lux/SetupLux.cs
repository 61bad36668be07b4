// Stand-in for Lux's SetupLux (the Lux shader framework's scene lighting setup); it does nothing here.
using UnityEngine;

public class SetupLux : MonoBehaviour {
}
