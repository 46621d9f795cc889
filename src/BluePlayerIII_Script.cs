/*
 * Keeps the name of the last "blocks"-tagged trigger entered in a static field, and plays a sound
 * on "Safe House".
 */
using UnityEngine;
using UnityEngine.UI;

public class BluePlayerIII_Script : MonoBehaviour {

	public static string bluePlayerIII_ColName;

	void OnTriggerEnter2D(Collider2D col){

		if (col.gameObject.tag == "blocks") {
		
			bluePlayerIII_ColName = col.gameObject.name;

			if (col.gameObject.name == "Safe House") {

					SoundManagerScript.safeHouseAudioSource.Play ();
			}
		}
	}

	void Start () {
	
		// "none" stays in place until the first block trigger.
		bluePlayerIII_ColName = "none";
	}
}
