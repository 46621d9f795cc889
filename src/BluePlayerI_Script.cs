/*
 * Tracks the last "blocks"-tagged trigger by name in a static field, and sounds "Safe House"
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class BluePlayerI_Script : MonoBehaviour {

	public static string bluePlayerI_ColName;

	void OnTriggerEnter2D(Collider2D col){

		if (col.gameObject.tag == "blocks") {

			bluePlayerI_ColName = col.gameObject.name;
		
			if (col.gameObject.name == "Safe House") {

				SoundManagerScript.safeHouseAudioSource.Play ();
			}
		}
	}
	void Start () {
	
		// Any instance's Start resets the shared value.
		bluePlayerI_ColName = "none";
	
	}
}
