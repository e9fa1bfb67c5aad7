/*
 * Moves an enemy at constant speed in a random starting direction, and lets the sword hurt it only
 * once hacking has set isHacked. Each damaging sword entry takes 34 health, so three hits take 100
 * to -2 and Update spawns deathAnim and destroys the object. An unhacked ghost plays the
 * invulnerable clip instead.
 */
using UnityEngine;

public class ghost : MonoBehaviour {
	private GameObject player;
	public GameObject deathAnim;
	public int health = 100;
	public float force = 10f;
	public bool canBeDamaged = true;
	public float speed = 10f;
	private CharacterController controller;
	public bool isHacked;
	AudioSource audio;
	public AudioClip invulnerable;
	public AudioClip damage;
	// Use this for initialization
	void Start () {
		audio = gameObject.GetComponent<AudioSource>();
		player = universalFunctions.universalObjectSearch("player");
		gameObject.GetComponent <Rigidbody>().velocity = Random.onUnitSphere * force;
	}
	
	// Update is called once per frame
	void Update () {
		if(health <= 0){
			Instantiate(deathAnim, gameObject.transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		// canBeDamaged comes back when the sword leaves the trigger or no sword object exists, so
		// one swing counts once.
		if(universalFunctions.universalObjectSearch("sword")==null){
			canBeDamaged = true;
		}
		// Keeps the direction but rescales the velocity to speed each frame, so knockback and
		// stoppers only turn the ghost.
		gameObject.GetComponent<Rigidbody>().velocity = speed* gameObject.GetComponent<Rigidbody>().velocity.normalized;
	}
	void OnTriggerEnter(Collider col){
		if(col.gameObject.name.Contains("sword")&& canBeDamaged == true && isHacked == true){
			canBeDamaged = false;
			float knockbackForce = 0.25f;
			Vector3 knockback = -1f*(player.transform.position - gameObject.transform.position);
			gameObject.GetComponent<Rigidbody>().velocity = knockback*knockbackForce;
			audio.clip = damage;
			audio.Play();
			health -= 34;
		}else if(col.gameObject.name.Contains("sword")&& isHacked == false){
			audio.clip = invulnerable;
			audio.Play();
		}
		if(col.gameObject.name.Contains("ghosStopper")){
			float stopperForce = 10f;
			Vector3 stopper = -1f*(col.transform.position - gameObject.transform.position);
			gameObject.GetComponent<Rigidbody>().velocity = stopper*stopperForce;
		}
	}
	void OnTriggerExit(Collider col){
		if(col.gameObject.name.Contains("sword")){
			canBeDamaged = true;
		}
	}
}
