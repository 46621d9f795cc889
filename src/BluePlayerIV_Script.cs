/*
 * Publishes the most recent "blocks"-tagged trigger name statically, and plays the safe-house
 * sound when that name is "Safe House".
 */
using UnityEngine;
using UnityEngine.UI;

public class BluePlayerIV_Script : MonoBehaviour {

	public static string bluePlayerIV_ColName;

	void OnTriggerEnter2D(Collider2D col){

		if (col.gameObject.tag == "blocks") {

			bluePlayerIV_ColName = col.gameObject.name;

			if (col.gameObject.name == "Safe House") {

				SoundManagerScript.safeHouseAudioSource.Play ();
			}
		}
	}
	void Start () {
	
		// Holds "none" until a block is touched.
		bluePlayerIV_ColName = "none";
	
	}
}
