/*
 * Runs one hacking puzzle. Start freezes the player, picks a mode from hackedObject's name (1
 * skeleton, 2 ghost, 3 moveable block) while that target is not yet hacked, and fills the editable
 * and read-only code panels. The compile button calls hackCheck, which compares the edited text to
 * one expected string and spawns the success or fail prefab at screen center. On success
 * hackingComplete marks every listed target of that kind hacked, gives the player speed 20 again,
 * clears its hacking flag and destroys this UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class hackingScript : MonoBehaviour {
	public GameObject hackedObject;
	public GameObject success;
	public GameObject fail;
	/// <summary>
	/// Stays 0 when no branch in Start matches, and hackCheck then does nothing.
	/// </summary>
	int mode;
	GameObject viewCode;
	GameObject editCode;
	GameObject player;
	string tempText;
	// Use this for initialization
	void Start () {
		player = universalFunctions.universalObjectSearch("player");
		// Speed 0 holds the player still while the puzzle is open; hackingComplete sets it back to
		// 20.
		player.GetComponent<playerControl>().speed = 0f;
		viewCode = universalFunctions.universalObjectSearch("viewCode");
		editCode = universalFunctions.universalObjectSearch("editCode");
		// Each branch also requires the target to be unhacked, so opening the puzzle on an already
		// hacked kind leaves mode at 0.
		if(hackedObject.name.Contains("skeleton") && hackedObject.GetComponent<skeleton>().isHacked == false){
			mode = 1;
			editCode.GetComponent<InputField>().text = "public class sword {\nvoid arrayMaker(){\n\tstring[] newArray;\n\n\tskeleton.vulnChecker(newArray);\n}\n}";
			tempText = editCode.GetComponent<InputField>().text;
			// Selecting the field and moving the caret to the start shows the top of the template.
			editCode.GetComponent<InputField>().Select();
			editCode.GetComponent<InputField>().MoveTextStart(false);
			viewCode.GetComponent<InputField>().text = "public class skeleton {\nbool isVulnerable = false;\n\nvoid vulnChecker(string[] foobar){\n\t//in an array of size 100:\n\t//checks if multiples of 3 = \"foo\"\n\t//multiples of 5=\"bar\"\n\t//multiples of 5 have priority\n\tif(arrayChecker(foobar) == true){\n\tisVulnerable = true;\n\t}\n}\n}";
		}
		// The checks run in order, and a later match overwrites an earlier mode.
		if(hackedObject.name.Contains("ghosts") && hackedObject.GetComponent<ghost>().isHacked == false){
			mode = 2;
			editCode.GetComponent<InputField>().text = "public class sword {\nvoid averageNumberCalc(){\n\t//calculate the average of\n\t//all given numbers\n\tint avg = 0;\n\tghost.vulnChecker(avg);\n}\n}";
			tempText = editCode.GetComponent<InputField>().text;
			editCode.GetComponent<InputField>().Select();
			editCode.GetComponent<InputField>().MoveTextStart(false);
			viewCode.GetComponent<InputField>().text = "public class ghost {\nbool isVulnerable = false;\nint[] givenNums = {5,7,3,4,1};\n\nvoid vulnChecker(int x){\n\t//checks to see if it is the average\n\tif(avgChecker(x) == true){\n\tisVulnerable = true;\n\t}\n}\n}";
		}
		if(hackedObject.name.Contains("moveableBlock") && hackedObject.GetComponent<moveBlock>().isHacked == false){
			mode = 3;
			editCode.GetComponent<InputField>().text = "public class block {\nPosition currentPos;\nObject block;\nfloat speed = 10f;\nvoid blockMover(){\n\t//move the block\n}\n}";
			tempText = editCode.GetComponent<InputField>().text;
			editCode.GetComponent<InputField>().Select();
			editCode.GetComponent<InputField>().MoveTextStart(false);
			viewCode.GetComponent<InputField>().text = "public class player {\nPosition currentPos;\nObject player;\nfloat speed = 10f;\nvoid playerMover(){\n\t//finds new position for playerm\n\tPosition newPos = currentPos + ArrowKeyDirection();\n\t//moves the player\n\tplayer.Move(newPos * speed);\n}\nvoid OnContact(Object objTouched){\n\tif(objTouched == block){\n\tblock.blockMover();\n\t}\n}\n}";
		}
	}
	void Update(){
		// Selects the edit field again and simulates a click every frame so keyboard input keeps
		// going to it; if focus is still lost, the caret returns to the start.
		EventSystem.current.SetSelectedGameObject(editCode, null);
		editCode.GetComponent<InputField>().OnPointerClick(new PointerEventData(EventSystem.current));
		if(editCode.GetComponent<InputField>().isFocused == false){
			editCode.GetComponent<InputField>().MoveTextStart(false);
		}
	}
	/// <summary>
	/// The match is on the whole string, so any extra space, line break or tab fails; a failed
	/// attempt leaves the puzzle open for another try.
	/// </summary>
	public void hackCheck(){
		if(mode == 1){
			if(editCode.GetComponent<InputField>().text == "public class sword {\nvoid arrayMaker(){\n\tstring[] newArray;\n\tfor(int i=0; i<100; i++){\n\tif(i%5){newArray[i]=\"bar\";}\n\telse if(i%3){newArray[i]=\"foo\";}\n\t}\n\tskeleton.vulnChecker(newArray);\n}\n}"){
				// Viewport point (.5, .5) at depth 1 is the screen center, one unit in front of
				// the camera.
				Instantiate(success,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f,1)),Quaternion.identity);
				hackingComplete();
			}else{
				Instantiate(fail,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f,1)),Quaternion.identity);
			}
		}
		if(mode == 2){
			// The expected answer sums givenNums and divides by their count, the average that the
			// ghost panel asks for.
			if(editCode.GetComponent<InputField>().text == "public class sword {\nvoid averageNumberCalc(){\n\t//calculate the average of\n\t//all given numbers\n\tint avg = 0;\n\tfor(int i=0; i<ghost.givenNums.length; i++){\n\tavg += ghost.givenNums[i];\n\t}\n\tavg = avg/ghost.givenNums.length;\n\tghost.vulnChecker(avg);\n}\n}"){
				Instantiate(success,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f,1)),Quaternion.identity);
				hackingComplete();
			}else{
				Instantiate(fail,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f,1)),Quaternion.identity);
			}
		}
		if(mode == 3){
			if(editCode.GetComponent<InputField>().text == "public class block {\nPosition currentPos;\nObject block;\nfloat speed = 10f;\nvoid blockMover(){\n\t//move the block\n\tPosition newPos = -1*(player.currentPos - currentPos);\n\tblock.Move(newPos * speed);\n}\n}"){
				Instantiate(success,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f,1)),Quaternion.identity);
				hackingComplete();
			}else{
				Instantiate(fail,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f,1)),Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Unlocks the whole group by fixed object names, not just hackedObject, so one solved puzzle
	/// covers all four skeletons, both ghosts or all seven blocks.
	/// </summary>
	void hackingComplete(){
		if(mode == 1){
			universalFunctions.universalObjectSearch("skeleton (0)").GetComponent<skeleton>().isHacked = true;
			universalFunctions.universalObjectSearch("skeleton (1)").GetComponent<skeleton>().isHacked = true;
			universalFunctions.universalObjectSearch("skeleton (2)").GetComponent<skeleton>().isHacked = true;
			universalFunctions.universalObjectSearch("skeleton (3)").GetComponent<skeleton>().isHacked = true;
		}
		if(mode == 2){
			universalFunctions.universalObjectSearch("ghosts1").GetComponent<ghost>().isHacked = true;
			universalFunctions.universalObjectSearch("ghosts2").GetComponent<ghost>().isHacked = true;
		}
		if(mode == 3){
			universalFunctions.universalObjectSearch("moveableBlock (1)").GetComponent<moveBlock>().isHacked = true;
			universalFunctions.universalObjectSearch("moveableBlock (2)").GetComponent<moveBlock>().isHacked = true;
			universalFunctions.universalObjectSearch("moveableBlock (3)").GetComponent<moveBlock>().isHacked = true;
			universalFunctions.universalObjectSearch("moveableBlock (4)").GetComponent<moveBlock>().isHacked = true;
			universalFunctions.universalObjectSearch("moveableBlock (5)").GetComponent<moveBlock>().isHacked = true;
			universalFunctions.universalObjectSearch("moveableBlock (6)").GetComponent<moveBlock>().isHacked = true;
			universalFunctions.universalObjectSearch("moveableBlock (7)").GetComponent<moveBlock>().isHacked = true;
		}
		// Control is restored before Destroy, which takes effect only after this frame's updates.
		player.GetComponent<playerControl>().speed = 20f;
		player.GetComponent<playerControl>().hacking = false;
		Destroy(gameObject);
	}
}
