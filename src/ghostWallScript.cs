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
		// Opens once no object named ghosts is left; sound is played just before destruction.
		if(universalFunctions.universalObjectSearch("ghosts")==null){
			audio.clip = open;
			audio.Play();
			Destroy(gameObject);
		}
	}
}
