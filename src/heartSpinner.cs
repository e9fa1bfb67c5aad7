/*
 * When the player enters its trigger, the object spins about local Y for 60 frames, then snaps
 * back to the identity rotation.
 */
using UnityEngine;

public class heartSpinner : MonoBehaviour {
	bool rotate;
	int counter;

	void OnTriggerEnter(Collider col){
		if(col.gameObject.name.Contains("player")){
			rotate = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(rotate){
			transform.RotateAroundLocal(new Vector3(0,1,0),Time.deltaTime*20);
			counter++;
		}
		if(counter >= 60){
			rotate = false;
			transform.rotation = Quaternion.identity;
			counter = 0;
		}
	}
}
