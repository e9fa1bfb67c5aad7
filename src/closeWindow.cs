using UnityEngine;

public class closeWindow : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Escape removes this window; the check runs on the press frame only.
		if(Input.GetKeyDown("escape")){
			Destroy(gameObject);
		}
	}
}
