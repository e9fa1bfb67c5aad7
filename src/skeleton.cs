using UnityEngine;

/// <summary>
/// Enemy that patrols four waypoints and chases the player inside sightRange. Sword hits only do
/// damage once isHacked is true.
/// </summary>
public class skeleton : MonoBehaviour {
	public float sightRange = 10.0f;
	public int health = 100;
	public bool isHacked;
	public float patrolSpeed = 6.0F;
	public Vector3[] waypoint;
	public float pauseDuration;
	public bool loop = true;
	public int dunPos;

	private GameObject player;
	public GameObject deathAnim;
	private Vector3 moveDirection = Vector3.zero;
	private float distance;
	private bool canBeDamaged = true;
	private float cSpeed = 0.05f;
	private float curTime;
	private int currentWaypoint;
	private CharacterController controller;
	private bool walking;

	private AudioSource audio;
	public AudioClip invulnerable;
	public AudioClip damage;

	void Start() {
		//declare audio controller
		audio = gameObject.GetComponent<AudioSource>();

		//declare waypoints for patrol, spawn at skeleton start location, 3 waypoints then spawn (4 moves in a square)
		//change for dungPos so no collision issues
		waypoint = new Vector3[4];
		Vector3 start = gameObject.transform.position;
			if(dunPos == 1){
				waypoint[0] = start + new Vector3(5,0,0); //east
				waypoint[1] = start + new Vector3(5,5,0); //north
				waypoint[2] = start + new Vector3(0,5,0); //west
				waypoint[3] = start + new Vector3(0,0,0); //south spawn
			}else if(dunPos == 2){
				waypoint[0] = start + new Vector3(0,5,0); //north
				waypoint[1] = start + new Vector3(-5,5,0); //west
				waypoint[2] = start + new Vector3(-5,0,0); //south
				waypoint[3] = start + new Vector3(0,0,0); //east spawn
			}else if (dunPos == 3){
				waypoint[0] = start + new Vector3(-5,0,0); //west
				waypoint[1] = start + new Vector3(-5,-5,0); //south
				waypoint[2] = start + new Vector3(0,-5,0); //east
				waypoint[3] = start + new Vector3(0,0,0); //north spawn
			}
		//load character controller
		controller = gameObject.GetComponent<CharacterController>();

		//store player and distance to player character
		player = universalFunctions.universalObjectSearch("player");
		distance = Vector3.Distance (player.transform.position, gameObject.transform.position);


	}

	void Update() {
		//check enemy health, if depleted play death animation and remove enemy
		if(health <= 0){
			Instantiate(deathAnim, gameObject.transform.position, Quaternion.identity);
			Destroy (gameObject);
		}

		//check distance to player
		distance = Vector3.Distance (player.transform.position, gameObject.transform.position);
		
		//if less than the set distance, follow the player object, if not circle the set waypoints
		if(distance <= sightRange){
			//this happens after set distance, soft follow using CharacterController
			controller.Move((player.transform.position - gameObject.transform.position) * cSpeed);
		}else if (distance > sightRange && currentWaypoint < 4) {
			//patrol pattern using waypoints, if the enemy is already returning to origin it won't be
			//interrupted
			patrol ();
		} else if (loop){//reset to square one and return!
			// currentWaypoint reaches 4 after the last point; with loop off the skeleton then
			// stands still unless the player comes in range.
			currentWaypoint = 0;
			}

	}

	void OnTriggerEnter(Collider col){
		//if player hits enemy with attack after being unhacked
		if (col.gameObject.name.Contains("sword") && canBeDamaged && isHacked){
			// One hit per sword contact; OnTriggerExit re-arms it.
			canBeDamaged = false;

			float knockback = 1.25f;//defined knockback due to taking damage
			// Knockback points straight away from the player and scales with distance: 2 units
			// apart moves 2.5 units.
			Vector3 vec = -1*(player.transform.position - gameObject.transform.position);

			controller.Move(vec * knockback);

			audio.clip = damage;
			audio.Play();

			// At 25 per hit, four hits kill from 100.
			health -= 25;
		}else if (col.gameObject.name.Contains("sword") && !isHacked){
			audio.clip = invulnerable;
			audio.Play();
		}
	}

	void OnTriggerExit(Collider col){
		//if player exits a collider, can be damaged again
		if (col.gameObject.name.Contains("sword")){
			canBeDamaged = true;
		}
	
	}

	void patrol(){
        //create a variable that lets us easily see what waypoint the sprite is moving towards
        Vector3 destination = waypoint[currentWaypoint];
        //create a variable that lets us see next location of patrol based on waypoint on the map
        Vector3 moveDirection = destination - transform.position;
        //if the object is at the next location based on it's movement speed, it's in destination 
        if (moveDirection.magnitude < .5f){
            //start counter if first frame
            if (curTime == 0){
                // curTime of 0 means not waiting yet, so the pause starts on the first frame at
                // the point.
                curTime = Time.time;
            }
            //if pauseDuration is the time between waypoints, reset the time, if not grab the next waypoint location
            //to begin walking
            if (Time.time - curTime >= pauseDuration){
                currentWaypoint++;
                curTime = 0;
            }
        }else{
            controller.Move(moveDirection.normalized * patrolSpeed * Time.deltaTime);
        }
    }

}
