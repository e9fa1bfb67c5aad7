/*
 * Loads winScreen when the player touches its trigger; startGameButton loads testLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelLoad : MonoBehaviour {
	void OnTriggerEnter(Collider col){
		if(col.gameObject.name.Contains("player")){
			SceneManager.LoadScene("winScreen");
		}
	}
	void startGameButton(){
		SceneManager.LoadScene("testLevel");
	}
}
