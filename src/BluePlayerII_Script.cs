/*
 * Writes each "blocks"-tagged trigger's name to a static field shared by every instance, with a
 * sound for "Safe House".
 */
using UnityEngine;
using UnityEngine.UI;

public class BluePlayerII_Script : MonoBehaviour {

	public static string bluePlayerII_ColName;

	void OnTriggerEnter2D(Collider2D col){

		if (col.gameObject.tag == "blocks") {

			bluePlayerII_ColName = col.gameObject.name;

			if (col.gameObject.name == "Safe House") {

				SoundManagerScript.safeHouseAudioSource.Play ();
			}
		}
	}
	void Start () {
	
		// Start resets the shared name to "none".
		bluePlayerII_ColName = "none";
	
	}
}
