/*
 * Builds testLevel from code. Open registers Build under the scene's name and then opens it. Build
 * makes the prefabs and wires them into the fields of the player, the hack window, the camera and
 * levelGenerate. It then places the heart, the locked door and the exit in the scene. The three
 * room builders return their rooms for levelGenerate's dungeon1 to dungeon3 fields, and every
 * sound comes from Clip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the testLevel scene as Unity would load it: the levelGenerate object with its prefabs, the
/// heart, the locked door and the exit. Art and sound are blank placeholders.
/// </summary>
public static class testLevel {
	/// <summary>Registers the builder, so that loading testLevel builds it anew, and opens it.</summary>
	public static void Open() {
		Host.Register("testLevel", Build);
		Host.Open("testLevel");
	}

	static void Build() {
		GameObject deathAnim = Host.Prefab("deathAnim");
		// The death prefab's clip is half a second long, while every other clip takes Clip's
		// default of one second.
		deathAnim.AddComponent<deathAnim>().death = Clip(0.5f);
		deathAnim.AddComponent<AudioSource>();

		GameObject sword = Host.Prefab("sword");
		sword.AddComponent<swordScript>();
		sword.AddComponent<AnimationDestroy>();
		// A quarter-second clip lasts 15 frames at the stub clock's fixed step of 1/60 s.
		sword.AddComponent<Animator>().clipLength = 0.25f;
		sword.AddComponent<Collider>();

		GameObject hackUI = Host.Prefab("hackUI");
		hackingScript hacking = hackUI.AddComponent<hackingScript>();
		hacking.success = Host.Prefab("success");
		hacking.success.AddComponent<closeWindow>();
		hacking.fail = Host.Prefab("fail");
		hacking.fail.AddComponent<closeWindow>();
		hackUI.AddComponent<UIscript>();
		// The view and edit fields are given offsets (-4, 0) and (4, 0) inside the window, and the
		// compile button (0, -4).
		Host.Child(hackUI, "viewCode", -4, 0).AddComponent<InputField>();
		Host.Child(hackUI, "editCode", 4, 0).AddComponent<InputField>();
		GameObject compile = Host.Child(hackUI, "compile", 0, -4);
		compileButton button = compile.AddComponent<compileButton>();
		button.baseSprite = new Sprite();
		button.clickedSprite = new Sprite();
		// The renderer starts on the base sprite. The two sprites are separate objects, so which
		// one is showing can be told by reference.
		compile.AddComponent<SpriteRenderer>().sprite = button.baseSprite;
		compile.AddComponent<Collider>();

		GameObject player = Host.Prefab("player");
		playerControl control = player.AddComponent<playerControl>();
		// At 20 units a second and the fixed 1/60 s step, the player covers one unit every three
		// frames, so 30 frames of walking move it 10 units.
		control.speed = 20;
		control.sword = sword;
		control.wepIdle = Host.Prefab("wepIdle");
		control.deathAnim = deathAnim;
		control.gameOver = Host.Prefab("gameOver");
		control.gameOver.AddComponent<exitScript>();
		control.hackUI = hackUI;
		control.lineMaterial = new Material();
		control.takeDamage = Clip();
		control.hitEnemy = Clip();
		control.hitBlock = Clip();
		control.keyGet = Clip();
		control.keyUse = Clip();
		control.heal = Clip();
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player.AddComponent<LineRenderer>();

		GameObject camera = Host.Prefab("MainCamera");
		camera.AddComponent<cameraTracking>();

		// This object, like the heart, door and exit below, is made with new GameObject, which
		// adds it to the live scene at once.
		levelGenerate level = new GameObject("levelGenerate").AddComponent<levelGenerate>();
		// The Camera component goes onto the camera prefab after cameraTracking and is handed to
		// levelGenerate as MainCamera.
		level.MainCamera = camera.AddComponent<Camera>();
		level.player = player;
		level.dungeon1 = Ghosts(deathAnim);
		level.dungeon2 = Blocks();
		level.dungeon3 = Skeletons(deathAnim);
		level.key = Host.Prefab("key");
		level.key.AddComponent<Collider>();
		level.hpBKG = Host.Prefab("hpBKG");
		level.hpBKG.AddComponent<UIscript>();
		level.hpBar = Host.Prefab("hpBar");
		level.hpBar.AddComponent<UIscript>();

		GameObject heart = new GameObject("heart");
		// The heart, door and exit lie at z 1, the depth the tests give the player's start. The
		// stub's colliders compare only x and y.
		heart.transform.position = new Vector3(6, 0, 1);
		heart.AddComponent<heartSpinner>();
		heart.AddComponent<Collider>();
		GameObject door = new GameObject("lockedDoor");
		door.transform.position = new Vector3(12, -5, 1);
		door.AddComponent<Collider>();
		GameObject exit = new GameObject("exit");
		exit.transform.position = new Vector3(16, -5, 1);
		exit.AddComponent<levelLoad>();
		exit.AddComponent<Collider>();
	}

	/// <summary>The ghost room: two ghosts inside a ring of stoppers, and the wall that opens when they are gone.</summary>
	static GameObject Ghosts(GameObject deathAnim) {
		GameObject room = Host.Prefab("dungeon1");
		Host.Child(room, "keySpawner1", 0, -4);
		for (int i = 1; i <= 2; i++) {
			// For i = 1 and 2 this gives x = -3 and x = 3, both at y 2.
			GameObject body = Host.Child(room, "ghosts" + i, 6 * i - 9, 2);
			ghost script = body.AddComponent<ghost>();
			script.deathAnim = deathAnim;
			script.invulnerable = Clip();
			script.damage = Clip();
			body.AddComponent<Rigidbody>();
			body.AddComponent<AudioSource>();
			body.AddComponent<Collider>();
		}
		GameObject wall = Host.Child(room, "ghostWall", 0, -6);
		wall.AddComponent<ghostWallScript>().open = Clip();
		wall.AddComponent<AudioSource>();
		// The stoppers ring the room at ±8. With i from -4 to 4, nine stoppers go along the top
		// and nine along the bottom, at x = -8 to 8 in steps of 2. The sides take only i from -3
		// to 3 (y = -6 to 6), so no corner is placed twice. That makes 32 stoppers in all, each a
		// 2 by 2 box, so neighbours touch edge to edge.
		for (int i = -4; i <= 4; i++) {
			Stopper(room, 2 * i, 8);
			Stopper(room, 2 * i, -8);
			if (i > -4 && i < 4) {
				Stopper(room, 8, 2 * i);
				Stopper(room, -8, 2 * i);
			}
		}
		return room;
	}

	static void Stopper(GameObject room, float x, float y) {
		Host.Child(room, "ghosStopper", x, y).AddComponent<Collider>().size = new Vector3(2, 2, 1);
	}

	/// <summary>The block room: seven blocks and the switch that puts them back.</summary>
	static GameObject Blocks() {
		GameObject room = Host.Prefab("dungeon2");
		Host.Child(room, "keySpawner2", 0, 6);
		for (int i = 1; i <= 7; i++) {
			// x = 2i - 8 runs from -6 to 6 in steps of 2, and y = 2 × (i % 2) is 2 for odd i and 0
			// for even i, giving a zigzag row of seven blocks.
			GameObject block = Host.Child(room, "moveableBlock (" + i + ")", 2 * i - 8, 2 * (i % 2));
			block.AddComponent<moveBlock>();
			block.AddComponent<CharacterController>();
		}
		GameObject reset = Host.Child(room, "resetSwitch", 0, -6);
		reset.AddComponent<resetBlocks>().reset = Clip();
		reset.AddComponent<AudioSource>();
		reset.AddComponent<Collider>();
		return room;
	}

	/// <summary>The skeleton room: four skeletons, each with room for its patrol square.</summary>
	static GameObject Skeletons(GameObject deathAnim) {
		GameObject room = Host.Prefab("dungeon3");
		Host.Child(room, "keySpawner3", 0, 0);
		for (int i = 0; i < 4; i++) {
			// Even i goes to x -6 and odd i to x 1; i 0 and 1 go to y -6, and i 2 and 3 to y 1.
			// The result is (-6,-6), (1,-6), (-6,1), (1,1).
			GameObject body = Host.Child(room, "skeleton (" + i + ")", i % 2 == 0 ? -6 : 1, i < 2 ? -6 : 1);
			skeleton script = body.AddComponent<skeleton>();
			script.deathAnim = deathAnim;
			script.invulnerable = Clip();
			script.damage = Clip();
			body.AddComponent<CharacterController>();
			body.AddComponent<AudioSource>();
		}
		return room;
	}

	/// <summary>
	/// Length is the only property the clip has; it is one second unless given.
	/// </summary>
	static AudioClip Clip(float length = 1) {
		return new AudioClip { length = length };
	}
}
