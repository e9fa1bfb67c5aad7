using UnityEngine;

public class universalFunctions : MonoBehaviour {

	/// <summary>
	/// Returns the first active object whose name contains obj_name, or null. Matching is by
	/// substring and scan order is not fixed, and each call walks every object in the scene.
	/// </summary>
	public static GameObject universalObjectSearch(string obj_name){
		//this was written to remove findObjects calls from the inspector through the game.
		//this was causing issues because I couldn't view certain values because a lot of them have the
		//HideInInspector bool set to true. This should work like findObjectsOfTypeAll without some of
		//the assignment or clone call issues.

		//returns first instance of gameobject with a name converted to string (as close to findObject and String
		//as possible
		GameObject[] all = (GameObject[])FindObjectsOfType(typeof(GameObject));
		for (int i =0; i < all.Length;i++){
			if (all[i].name.Contains(obj_name)){
				return all[i];
			}
		}
		return null;
	}
}
