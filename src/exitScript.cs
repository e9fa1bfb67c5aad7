using UnityEngine;
using UnityEngine.SceneManagement;

public class exitScript : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Held keys act every frame: escape quits, return reloads the level.
		if(Input.GetKey("escape")){
			Application.Quit();
		}
		if(Input.GetKey("return")){
			SceneManager.LoadScene("testLevel");
		}
	}
}
