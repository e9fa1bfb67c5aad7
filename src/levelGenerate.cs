/*
 * Builds a level once at start: the player, the three dungeon prefabs in shuffled slots, the
 * camera, health bar pieces and a key at one of three spawners, then destroys itself.
 * dungeonSpawner must run before the key lookup because it sets keySpawn, and it records the slot
 * holding dungeon3 in dun3Pos, which is copied to the four skeletons.
 */
using UnityEngine;

public class levelGenerate : MonoBehaviour {

	public Camera MainCamera;
	public GameObject player;
	public GameObject dungeon1;
	public GameObject dungeon2;
	public GameObject dungeon3;
	/// <summary>
	/// 1 for the +y slot, 2 for the -x slot, 3 for the -y slot.
	/// </summary>
	int dun3Pos;
	public GameObject skeleton;
	public GameObject key;
	string keySpawn;
	public GameObject hpBKG;
	public GameObject hpBar;
	// Use this for initialization
	void Start () {
		// Clones get a "(Clone)" suffix on this base name, which name Contains checks still match.
		player.name = "player";
		Instantiate(player, new Vector3(0,-5,1), Quaternion.identity);
		dungeonSpawner();
		MainCamera.name = "MainCamera";
		Instantiate(MainCamera, new Vector3(0,-5,-10), Quaternion.identity);
		hpBKG.name = "hpBKG";
		hpBar.name = "hpBar";
		Instantiate(hpBKG, new Vector3(0,0,-10), Quaternion.identity);
		Instantiate(hpBar, new Vector3(0,0,-10), Quaternion.identity);
		Vector3 keySpawner = universalFunctions.universalObjectSearch(keySpawn).transform.position;
		key.name = "key";
		Instantiate(key, keySpawner, Quaternion.identity);
		universalFunctions.universalObjectSearch("skeleton (0)").GetComponent<skeleton>().dunPos = dun3Pos;
		universalFunctions.universalObjectSearch("skeleton (1)").GetComponent<skeleton>().dunPos = dun3Pos;
		universalFunctions.universalObjectSearch("skeleton (2)").GetComponent<skeleton>().dunPos = dun3Pos;
		universalFunctions.universalObjectSearch("skeleton (3)").GetComponent<skeleton>().dunPos = dun3Pos;
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
	void dungeonSpawner(){
		dungeon1.name = "dungeon1";
		dungeon2.name = "dungeon2";
		dungeon3.name = "dungeon3";
		GameObject[] dungeons = {dungeon1, dungeon2, dungeon3};
		ShuffleArray(dungeons);
		// Slot i fixes position and rotation: 0 above the start unrotated, 1 left at 90 degrees, 2
		// below at 180. The distance grows from dungeon1 to dungeon3, e.g. 37.6, 46.9, 56 on y.
		for(int i = 0; i < dungeons.Length;i++){
			switch(i){
				case 0:
					// Name comparison works because each entry is one of the three renamed
					// prefabs.
					if(dungeons[i].name.Contains(dungeon1.name)){
						Instantiate(dungeon1, new Vector3(0,37.6f,1), Quaternion.identity);
					}else if(dungeons[i].name.Contains(dungeon2.name)){
						Instantiate(dungeon2, new Vector3(0,46.9f,1), Quaternion.identity);
					}else if(dungeons[i].name.Contains(dungeon3.name)){
						Instantiate(dungeon3, new Vector3(0,56f,1), Quaternion.identity);
						dun3Pos = 1;
					}
					break;
				case 1:
					if(dungeons[i].name.Contains(dungeon1.name)){
						Instantiate(dungeon1, new Vector3(-39,0,1), Quaternion.AngleAxis(90f, Vector3.forward));
					}else if(dungeons[i].name.Contains(dungeon2.name)){
						Instantiate(dungeon2, new Vector3(-48.4f,0,1), Quaternion.AngleAxis(90f, Vector3.forward));
					}else if(dungeons[i].name.Contains(dungeon3.name)){
						Instantiate(dungeon3, new Vector3(-57.7f,0,1), Quaternion.AngleAxis(90f, Vector3.forward));
						dun3Pos = 2;
					}
					break;
				case 2:
					if(dungeons[i].name.Contains(dungeon1.name)){
						Instantiate(dungeon1, new Vector3(0,-37.6f,1), Quaternion.AngleAxis(180f, Vector3.forward));
					}else if(dungeons[i].name.Contains(dungeon2.name)){
						Instantiate(dungeon2, new Vector3(0,-46.9f,1), Quaternion.AngleAxis(180f, Vector3.forward));
					}else if(dungeons[i].name.Contains(dungeon3.name)){
						Instantiate(dungeon3, new Vector3(0,-56f,1), Quaternion.AngleAxis(180f, Vector3.forward));
						dun3Pos = 3;
					}
					break;
			}
		}
		// The integer Range(1,4) excludes 4, so each of the three spawners has an equal chance.
		switch(Random.Range(1,4)){
			case 1:
				keySpawn = "keySpawner1";
				break;
			case 2:
				keySpawn = "keySpawner2";
				break;
			case 3:
				keySpawn = "keySpawner3";
				break;
		}
	}
	/// <summary>
	/// Fisher-Yates shuffle: index i swaps with a random index from i to n-1, so every ordering is
	/// equally likely; for n=3, i=0 picks from 0..2.
	/// </summary>
	void ShuffleArray<T>(T[] array){
    	int n = array.Length;
    	for (int i = 0; i < n; i++){
        	int randomIndex = i + Random.Range(0, n - i);
        	T temp = array[randomIndex];
        	array[randomIndex] = array[i];
        	array[i] = temp;
    	}
	}
}
