/*
 * Clicking swaps to clickedSprite and asks the hackUI object's hackingScript to check the typed
 * code; Update puts baseSprite back a few frames later.
 */
using UnityEngine;

public class compileButton : MonoBehaviour {
	public Sprite baseSprite;
	public Sprite clickedSprite;
	private int frameCounter;
	private bool clickedSpriteUsed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(clickedSpriteUsed){
			frameCounter++;
		}
		// Counting runs only after a click, so the reset happens on the sixth Update following it.
		if(frameCounter > 5){
			frameCounter = 0;
			gameObject.GetComponent <SpriteRenderer>().sprite = baseSprite;
			clickedSpriteUsed = false;
		}
	}
	void OnMouseDown(){
		gameObject.GetComponent <SpriteRenderer>().sprite = clickedSprite;
		clickedSpriteUsed = true;
		universalFunctions.universalObjectSearch("hackUI").GetComponent<hackingScript>().hackCheck();
	}
}
