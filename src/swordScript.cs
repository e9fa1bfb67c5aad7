using UnityEngine;

/// <summary>
/// Keeps the swing sprite 2 units from the player on the facing side, rotated to match: east 0, up
/// 90, west 180, down 270 degrees.
/// </summary>
public class swordScript : MonoBehaviour {

	private GameObject player;

	void Start () {
		//store player, img of sword is adjusted for all orientations to face correct direction)
		player = universalFunctions.universalObjectSearch("player");

		// Placing it in Start puts it in position before its first Update runs.
		if(player.GetComponent<playerControl>().facing == 1){
			//adjust variables if player is in east, west, north or south facing, so the player can hit an adjacent block
			gameObject.transform.position = player.transform.position + new Vector3(2,0,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,0);
		}
		if(player.GetComponent<playerControl>().facing == 2){
			gameObject.transform.position = player.transform.position + new Vector3(-2,0,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,180);
		}
		if(player.GetComponent<playerControl>().facing == 3){
			gameObject.transform.position = player.transform.position + new Vector3(0,2,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,90);
		}
		if(player.GetComponent<playerControl>().facing == 4){
			gameObject.transform.position = player.transform.position + new Vector3(0,-2,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,270);
		}
	}
	
	void Update () {
		//Update all variables so you don't destroy the object to change it's orientation
		if(player.GetComponent<playerControl>().facing == 1){
			gameObject.transform.position = player.transform.position + new Vector3(2,0,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,0);
		}
		if(player.GetComponent<playerControl>().facing == 2){
			gameObject.transform.position = player.transform.position + new Vector3(-2,0,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,180);
		}
		if(player.GetComponent<playerControl>().facing == 3){
			gameObject.transform.position = player.transform.position + new Vector3(0,2,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,90);
		}
		if(player.GetComponent<playerControl>().facing == 4){
			gameObject.transform.position = player.transform.position + new Vector3(0,-2,0);
			gameObject.transform.rotation = Quaternion.Euler(0,0,270);
		}
	}
}
