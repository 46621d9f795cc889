using UnityEngine;

public class SoundManagerScript : MonoBehaviour {

	/// <summary>
	/// The AudioSource on the sound manager's own object carries the safe-house sound.
	/// </summary>
	public static AudioSource safeHouseAudioSource;

	void Start () {

		safeHouseAudioSource = GetComponent<AudioSource> ();
	}
}
