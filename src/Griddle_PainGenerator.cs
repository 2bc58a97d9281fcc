/*
 * Shows a random localized text from keys whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Griddle_PainGenerator : MonoBehaviour {

	public Text pain;
	public string[] keys;
	
	private void OnEnable (){
		pain.text = Localizator.GetText(keys[Random.Range(0, keys.Length)]);
	}
}
