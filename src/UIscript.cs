using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places HUD objects by name: hp pieces at the top-left of the view, the hack overlay at the
/// centre.
/// </summary>
public class UIscript : MonoBehaviour {

	private GameObject player;

	void Start(){
		player = universalFunctions.universalObjectSearch("player");
	}
		
	void Update () {
		//update hp object locations on heads-up
		if (gameObject.name.Contains("hp")){ 
			// Viewport (0.01, 0.95) is near the top-left; z of 1 puts it one unit in front of the
			// camera.
			Vector3 stayPut = Camera.main.ViewportToWorldPoint(new Vector3(0.01f,0.95f,1));//hp bar "x,y" percentage based location
			gameObject.transform.position = stayPut;

			//if it's not the hp bar background, scale the hp from the player object and move it to the left so it's using
			//the correct part of the overlay image
			if (gameObject.name.Contains("hpBar")){
				// The resulting width is 2 times health: 100 gives 200, 40 gives 80, and health
				// below 0 gives a negative scale.
				float moveLeft = 200 - (2*player.GetComponent<playerControl>().health);
				gameObject.transform.localScale = new Vector3 (200-moveLeft, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
			}
			if (gameObject.name.Contains("hpBKG")){
				gameObject.transform.localScale = new Vector3(200, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
			}
		}
		//move the hackOverlay to the center of the screen so it's always on top of the player.
		if (gameObject.name.Contains("hackUI")){
			Vector3 cameraLocation = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,0.5f,1));//for location
			gameObject.transform.position = cameraLocation;
		}
	}
}
