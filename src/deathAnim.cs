/*
 * Plays the death clip on its AudioSource, then destroys its object once the clip's length has
 * passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class deathAnim : MonoBehaviour {
	AudioSource audio;
	public AudioClip death;

	IEnumerator Start () {
		audio = GetComponent<AudioSource>();
		audio.clip = death;
		audio.Play();
		yield return new WaitForSeconds(audio.clip.length);
	    Destroy(gameObject);
	}
}
