// Stand-in for CNControls' touch stick (the asset is not served here): it reports the stick position the host sets.
using UnityEngine;

public class CNAbstractController : MonoBehaviour {
	public float horizontal;
	public float vertical;

	public float GetAxis(string axisName) {
		if (axisName == "Horizontal") { return horizontal; }
		if (axisName == "Vertical") { return vertical; }
		return 0;
	}
}
