using UnityEngine;

public class ghostWallScript : MonoBehaviour {
	AudioSource audio;
	public AudioClip open;
	// Use this for initialization
	void Start () {
		audio = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Opens once no object named ghosts is left; the sound plays from its own object, so
		// destroying the wall does not cut it off.
		if(universalFunctions.universalObjectSearch("ghosts")==null){
			audio.clip = open;
			AudioSource.PlayClipAtPoint(audio.clip, gameObject.transform.position);
			Destroy(gameObject);
		}
	}
}
