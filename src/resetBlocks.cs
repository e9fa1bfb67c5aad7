using UnityEngine;

/// <summary>
/// Floor switch that returns the seven puzzle blocks to their starting positions when the player
/// steps on it.
/// </summary>
public class resetBlocks : MonoBehaviour {

	private GameObject block1;
	private GameObject block2;
	private GameObject block3;
	private GameObject block4;
	private GameObject block5;
	private GameObject block6;
	private GameObject block7;
	private Vector3 b1;
	private Vector3 b2;
	private Vector3 b3;
	private Vector3 b4;
	private Vector3 b5;
	private Vector3 b6;
	private Vector3 b7;

	private bool hasReset;

	private AudioSource audio;
	public AudioClip reset;

	// Use this for initialization
	void Start () {
		audio = gameObject.GetComponent<AudioSource>();
		//populate block variables that will be used to reset
		block1 = universalFunctions.universalObjectSearch("moveableBlock (1)");
		block2 = universalFunctions.universalObjectSearch("moveableBlock (2)");
		block3 = universalFunctions.universalObjectSearch("moveableBlock (3)");
		block4 = universalFunctions.universalObjectSearch("moveableBlock (4)");
		block5 = universalFunctions.universalObjectSearch("moveableBlock (5)");
		block6 = universalFunctions.universalObjectSearch("moveableBlock (6)");
		block7 = universalFunctions.universalObjectSearch("moveableBlock (7)");

		//populate reset locations so there is no chance someone left a block out of place before the game started
		b1 = block1.transform.position;
		b2 = block2.transform.position;
		b3 = block3.transform.position;
		b4 = block4.transform.position;
		b5 = block5.transform.position;
		b6 = block6.transform.position;
		b7 = block7.transform.position;

	}

	//no movement with boolean, but has to be exited before it can be used again (otherwise blocks rest when pushed on top)
	void OnTriggerEnter(Collider col){
		if (col.gameObject.name.Contains("player") && !hasReset){

			// hasReset stops repeated resets until the player leaves the trigger.
			hasReset = true;

			// Rotation is forced to identity rather than restored to what it was at Start.
			block1.transform.SetPositionAndRotation(b1, Quaternion.identity);
			block2.transform.SetPositionAndRotation(b2, Quaternion.identity);
			block3.transform.SetPositionAndRotation(b3, Quaternion.identity);
			block4.transform.SetPositionAndRotation(b4, Quaternion.identity);
			block5.transform.SetPositionAndRotation(b5, Quaternion.identity);
			block6.transform.SetPositionAndRotation(b6, Quaternion.identity);
			block7.transform.SetPositionAndRotation(b7, Quaternion.identity);

			audio.clip = reset;
			audio.Play();
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.name.Contains("player") && hasReset){
			hasReset = false;
		}
	}
}
