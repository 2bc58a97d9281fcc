/*
 * Enlarges the assigned transform once, in Awake, by a fixed step picked from the two sector
 * counts in Griddle.gate, so certain board shapes draw bigger; Griddle.gate must already be set by
 * then.
 */
using UnityEngine;

public class CridllesScaleControl : MonoBehaviour {

	public Transform gridlle;

	void Awake(){
		if (Griddle.gate.sectorCount [0] == 3 && Griddle.gate.sectorCount [1] == 2) {
			gridlle.localScale += new Vector3 (0.3f, 0.3f, 0.3f);
		}
		if (Griddle.gate.sectorCount [0] == 4 && Griddle.gate.sectorCount [1] == 3) {
			gridlle.localScale += new Vector3 (0.3f, 0.3f, 0.3f);
		}
		if (Griddle.gate.sectorCount [0] == 5 && Griddle.gate.sectorCount [1] == 4) {
			gridlle.localScale += new Vector3 (0.2f, 0.2f, 0.2f);
		}
		if (Griddle.gate.sectorCount [0] == 6 && Griddle.gate.sectorCount [1] == 5) {
			gridlle.localScale += new Vector3 (0.2f, 0.2f, 0.2f);
		}
        // The 6 by 4 shape gets the largest step, 0.35 per axis, and is raised 0.1 on y; shapes
        // not listed keep their scale.
        if (Griddle.gate.sectorCount[0] == 6 && Griddle.gate.sectorCount[1] == 4) {
            gridlle.localScale += new Vector3(0.35f, 0.35f, 0.35f);
            gridlle.position += new Vector3(0f, 0.1f, 0f);
		}
	}
}
