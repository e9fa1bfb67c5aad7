/*
 * Lets the player push a hacked block along one axis with its CharacterController.
 */
using UnityEngine;

public class moveBlock : MonoBehaviour {
	public bool isHacked;
	public int frameCounter;
	private CharacterController controller;
	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<CharacterController>();
	}
	void OnTriggerStay(Collider col){
		// Pushes only after 30 frames of player contact; a single touch does nothing.
		if(col.gameObject.name.Contains("player") && isHacked == true){
			frameCounter++;
			if(frameCounter == 30){
				float knockbackForce = 1.25f;
				Vector3 knockback = -1f*(col.gameObject.transform.position - gameObject.transform.position);
				float absX=Mathf.Abs(knockback.x);
				float absY=Mathf.Abs(knockback.y);
				// Keeps only the larger axis of block minus player; equal axes give zero, which
				// matches no facing. E.g. (2,-0.5) becomes (2,0,0).
				if(absX>absY){
					knockback = new Vector3(knockback.x, 0, 0);
				}
				if(absY>absX){
					knockback = new Vector3(0, knockback.y, 0);
				}
				if(absY==absX){
					knockback = new Vector3(0, 0, 0);
				}
				// Resetting here makes held contact push again every 30 frames.
				frameCounter = 0;
				// Moves only when the player faces the push direction (1 right, 2 left, 3 up, 4
				// down), by 1.25 times the offset.
				switch(col.gameObject.GetComponent<playerControl>().facing){
					case 1:
						if(knockback.normalized == Vector3.right){
							controller.Move(knockback*knockbackForce);
						}
						break;
					case 2:
						if(knockback.normalized == Vector3.left){
							controller.Move(knockback*knockbackForce);
						}
						break;
					case 3:
						if(knockback.normalized == Vector3.up){
							controller.Move(knockback*knockbackForce);
						}
						break;
					case 4:
						if(knockback.normalized == Vector3.down){
							controller.Move(knockback*knockbackForce);
						}
						break;
				}
			}
		}
	}
}
