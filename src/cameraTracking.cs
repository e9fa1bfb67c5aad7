using UnityEngine;

public class cameraTracking : MonoBehaviour {
	private GameObject player;
	public Vector3 offset;
	// Use this for initialization
	void Start () {
		// The player must already exist when this runs, or the lookup returns null.
		player = universalFunctions.universalObjectSearch("player");
		// Keeps the starting gap to the player so the view follows without recentring.
		offset = transform.position - player.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = player.transform.position + offset;
	}
}
