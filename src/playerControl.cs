using UnityEngine;

/// <summary>
/// Player controller for walking, facing, the sword, the hack beam, pickups and damage. Other
/// scripts find it by a name containing "player" and read its facing and health.
/// </summary>
public class playerControl : MonoBehaviour {
	private int frameCounter;
	public bool hasKey;
	private bool swing;
	public bool hacking;
	private bool knockback;
	private LineRenderer line;
	public Material lineMaterial;
	private CharacterController controller;

	public GameObject sword;
	public GameObject wepIdle;
	public GameObject deathAnim;
	public GameObject gameOver;
	public GameObject hackUI;

	private AudioSource audio;
	public AudioClip takeDamage;
	public AudioClip hitEnemy;
	public AudioClip hitBlock;
	public AudioClip keyGet;
	public AudioClip keyUse;
	public AudioClip heal;

	public float speed = 6.0F;
	/// <summary>
	/// facing is 1 east, 2 west, 3 up, 4 down. swordScript and both direction switches here depend
	/// on exactly these four values.
	/// </summary>
	public int facing = 1;
	private Vector3 moveDirection = Vector3.zero;
	public int health = 100;
	private bool canBeDamaged = true;

	void Start() {
		// Load components
		audio = gameObject.GetComponent<AudioSource>();
		controller = gameObject.GetComponent<CharacterController>();

		//populate wepIdle to be instantiated at the end of the sequence
		wepIdle.name = "wepIdle";
		// Instantiate gives the copy the prefab name plus a "(Clone)" suffix, so later lookups
		// must match "wepIdle" by substring.
		Instantiate (wepIdle, gameObject.transform.position + new Vector3(2,0,0), Quaternion.identity);

		// Populate line rendering variables, collider checking is also based on a quick and dirty
		// implementation of line rendering. Would prefer to do collider checking with Raycasts
		// but the tutorial video I was being shown implemented line rendering.
		line = gameObject.GetComponent<LineRenderer>();
		line.material = lineMaterial;
		// Both ends are parked far off at 1000,1000 so nothing shows until a hit sets real points.
		line.SetPosition(0, new Vector3(1000,1000,0));
		line.SetPosition(1, new Vector3(1000,1000,0));
		line.SetWidth(0.25f, .5f);
		line.SetVertexCount(2);
	}

	void Update() {
		//trap the player character so it can only move on the X and Y planes
		transform.position = new Vector3(transform.position.x, transform.position.y, 1);

		//check player health, if depleted go to game over state
		if(health <= 0){
			Instantiate(deathAnim, gameObject.transform.position, Quaternion.identity);
			Instantiate(gameOver, gameObject.transform.position, Quaternion.identity);
			Destroy (gameObject);
		}

		//check if the sword attack animation is over and instantiate the idle animation
			GameObject activeSword = universalFunctions.universalObjectSearch("sword");
			if (activeSword == null){
				GameObject idleWep = universalFunctions.universalObjectSearch("wepIdle");
				if (idleWep == null){
					wepIdle.name = "wepIdle";
					Instantiate (wepIdle, gameObject.transform.position, Quaternion.identity);
				}
				swing = false;
			}

		//Movement
		float h = Input.GetAxis("Horizontal");
		float v = Input.GetAxis("Vertical");
		
		// When |h| equals |v|, including no input, facing keeps its last value, so the sword and
		// beam point where the player last moved.
		if(Mathf.Abs(h) > Mathf.Abs(v)){
			if (h > 0){ facing = 1;//east
			} else {facing = 2;}//west
		}else if(Mathf.Abs(h) < Mathf.Abs(v)){
			if (v > 0){facing = 3;//up
			} else {facing = 4;} //down
		}
		moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);

		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;

		controller.Move(moveDirection * Time.deltaTime);

		//swing sword, doesn't raycast for hits, just store objects as needing update
		if (Input.GetKeyDown("z") && !swing){
			// Naming the prefab first makes the clone's name contain "sword", which enemies test
			// for in OnTriggerEnter.
			sword.name = "sword";
			GameObject idleWep = universalFunctions.universalObjectSearch("wepIdle");
			//delete idle weapon
			Destroy (idleWep);
			Instantiate (sword, gameObject.transform.position, Quaternion.identity);
			audio.clip = hitEnemy;
			audio.Play();
			swing = true;

		}

		if (Input.GetKeyDown("x") && !hacking){
			Vector3 vec = new Vector3();
			switch(facing){
			case 1: vec = new Vector3 (1, 0 , 0); break;//east
			case 2: vec = new Vector3 (-1, 0, 0); break;//west
			case 3: vec = new Vector3 (0, 1, 0); break;//up
			case 4: vec = new Vector3 (0, -1, 0); break;//down
			}
			
			Ray hack = new Ray(gameObject.transform.position, vec);
			hackUI.name = "hackUI";
			
			RaycastHit rayCollide;
			
			// The ray has no length limit, so the first collider anywhere along the facing line is
			// the target.
			if(Physics.Raycast(hack, out rayCollide)){//does menu
				line.SetPosition(0, gameObject.transform.position);
				// The end point is pushed out by the surface normal so the beam stops just in
				// front of the surface it hit.
				line.SetPosition(1, (rayCollide.point + rayCollide.normal));
				line.enabled = true;
				
				if(rayCollide.collider.gameObject.name.Contains("skeleton") && !(rayCollide.collider.gameObject.GetComponent<skeleton>().isHacked)){
					audio.clip = hitEnemy;
					audio.Play();
					// Nothing in this file sets hacking back to false; while it is true no new
					// beam fires and enemy contact does no damage.
					hacking = true;
					hackUI.GetComponent<hackingScript>().hackedObject = rayCollide.collider.gameObject;
					Instantiate (hackUI, gameObject.transform.position, Quaternion.identity);
				}else if(rayCollide.collider.gameObject.name.Contains("ghosts") && !(rayCollide.collider.gameObject.GetComponent<ghost>().isHacked)){
					audio.clip = hitEnemy;
					audio.Play();
					hacking = true;
					hackUI.GetComponent<hackingScript>().hackedObject = rayCollide.collider.gameObject;
					Instantiate (hackUI, gameObject.transform.position, Quaternion.identity);
				}else if(rayCollide.collider.gameObject.name.Contains("moveableBlock") && !(rayCollide.collider.gameObject.GetComponent<moveBlock>().isHacked)){
					audio.clip = hitEnemy;
					audio.Play();
					hacking = true;
					hackUI.GetComponent<hackingScript>().hackedObject = rayCollide.collider.gameObject;
					Instantiate (hackUI, gameObject.transform.position, Quaternion.identity);
				}
				
			}
		}

		//Stop drawing any lines and reset variable
		if (Input.GetKeyUp("x")){//destroy whatever was used
			line.enabled = false;
		}

		//if there is a line still rendering, count the frames for the line
		if (line.enabled == true){
			frameCounter += 1;
		}

		//if the line has rendered for some set frames destroy it
		if(frameCounter > 15){
			line.enabled = false;
			frameCounter = 0;
		}

	}

	void OnTriggerEnter(Collider col){
		// A heart always sets health to the full 100 and is not destroyed.
		if (col.gameObject.name.Contains("heart")){//heal player
			audio.clip = heal;
			audio.Play();
			health = 100;
		}

		if (col.gameObject.name.Contains("key")){//pick up key and destroy key object
				hasKey = true;
				audio.clip = keyGet;
				audio.Play();
				Destroy(col.gameObject);
		}

		if (col.gameObject.name.Contains("lockedDoor")){//destroy door with key
			if (hasKey){

				print ("key used");
				audio.clip = keyUse;
				audio.Play();
				Destroy(col.gameObject);
			}else{
				print ("You need the key");
					}
		}

		// canBeDamaged allows one hit per enemy contact until OnTriggerExit clears it. At 5 per
		// hit, 20 hits take health from 100 to 0.
		if ((col.gameObject.name.Contains("skeleton") && canBeDamaged && !hacking) || (col.gameObject.name.Contains("ghosts") && canBeDamaged && !hacking)){//take damage from non-hacked enemies
		//because it uses OnTriggerEnter, conditions are placed to only allow the player to take damage ones per attack
			canBeDamaged = false;

			float knockback = 3;//defined knockback due to taking damage
			Vector3 vec = new Vector3();

			//knockback based on which way player is facing, set to oposite if enemy collision instead of hack
			switch(facing){
			// Knockback is opposite to facing, not away from the enemy: facing east moves the
			// player 3 units west.
			case 1: vec = new Vector3 (-1, 0 , 0); break;//east
			case 2: vec = new Vector3 (1, 0, 0); break;//west
			case 3: vec = new Vector3 (0, -1, 0); break;//up
			case 4: vec = new Vector3 (0, 1, 0); break;//down
				}

			// The whole 3 units is applied in one Move call on a single frame.
			controller.Move(vec * knockback);

			audio.clip = takeDamage;
			audio.Play ();

			health -= 5;
		}
	}

	void OnTriggerExit(Collider col){
		//if player exits a collider, can be damaged again
		if ((col.gameObject.name.Contains("skeleton") || col.gameObject.name.Contains("ghosts")) && !canBeDamaged){
			canBeDamaged = true;
		}
	
	}
}
