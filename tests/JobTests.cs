/*
 * Runs the game's behaviours on the stub engine under xUnit. Each test gets a freshly built
 * testLevel and one frame from the constructor, then steps frames with Frames, holding key names
 * as Input reads them. It asserts on positions, health, flags and which objects are live. Helpers
 * move objects beside the player, press a key for one frame and release it, and find or count
 * objects by name. Several tests set fields such as isHacked or health directly to reach a state
 * without playing up to it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in has one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job of shared/jobs.md, then the error paths, all on testLevel.</summary>
public class JobTests {
	/// <summary>
	/// This is the player's position after the first frame. Restarts and the start button are
	/// expected to return the player here.
	/// </summary>
	static readonly Vector3 start = new Vector3(0, -5, 1);

	public JobTests() {
		testLevel.Open();
		Host.Frame();
	}

	static GameObject Find(string name) => universalFunctions.universalObjectSearch(name);
	static playerControl player => Find("player").GetComponent<playerControl>();
	/// <summary>
	/// The name only has to contain the text, so clones such as "sword(Clone)" are counted too.
	/// </summary>
	static int Count(string name) => ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).Count(g => g.name.Contains(name));

	/// <summary>
	/// Each frame holds exactly these keys. Input compares them with the previous frame, so a key
	/// held over many calls gives GetKeyDown only on the first.
	/// </summary>
	static void Frames(int count, params string[] keys) {
		for (int i = 0; i < count; i++) {
			Host.Frame(keys);
		}
	}

	/// <summary>Puts the object at this offset from the player, standing still.</summary>
	static GameObject Beside(string name, float x, float y = 0) {
		GameObject target = Find(name);
		target.transform.position = player.transform.position + new Vector3(x, y, 0);
		// Zeroing the velocity keeps a ghost from drifting off before the next frame. The offset
		// has z 0, so the target takes the player's depth.
		target.GetComponent<Rigidbody>()?.velocity = Vector3.zero;
		return target;
	}

	static void Swing() {
		// A press frame and then a release frame, so the next Swing or Beam is a fresh GetKeyDown.
		Frames(1, "z");
		Frames(1);
	}

	static void Beam(string name, float x = 3) {
		Beside(name, x);
		Frames(1, "x");
		Frames(1);
	}

	[Fact]
	public void LevelGenerationFillsTheThreeSlots() {
		Assert.Equal(start, player.transform.position);
		Assert.NotNull(Find("MainCamera"));
		Assert.NotNull(Find("hpBar"));
		Assert.NotNull(Find("hpBKG"));
		Vector3 key = Find("key(Clone)").transform.position;
		Assert.Contains(new[] { 1, 2, 3 }, i => Find("keySpawner" + i).transform.position == key);
		// These are the expected distances of each dungeon from the origin in each slot: above at
		// (0, along), left at (-across, 0), below at (0, -along).
		float[] along = { 37.6f, 46.9f, 56f };
		float[] across = { 39f, 48.4f, 57.7f };
		HashSet<int> slots = new HashSet<int>();
		for (int i = 0; i < 3; i++) {
			Transform dungeon = Find("dungeon" + (i + 1)).transform;
			// The slot is read back from the position. y above 1 means slot 1, x below -1 means
			// slot 2, and anything else means slot 3.
			int slot = dungeon.position.y > 1 ? 1 : dungeon.position.x < -1 ? 2 : 3;
			Assert.Equal(new[] { new Vector3(0, along[i], 1), new Vector3(-across[i], 0, 1), new Vector3(0, -along[i], 1) }[slot - 1], dungeon.position);
			// Slot 1 is unturned, slot 2 turns right into up (90°) and slot 3 turns right into
			// left (180°).
			Assert.Equal(new[] { Vector3.right, Vector3.up, Vector3.left }[slot - 1], dungeon.rotation * Vector3.right);
			slots.Add(slot);
			if (i == 2) {
				// All four skeletons must carry the slot that the third dungeon landed in.
				Assert.All(Enumerable.Range(0, 4), s => Assert.Equal(slot, Find("skeleton (" + s + ")").GetComponent<skeleton>().dunPos));
			}
		}
		// Three distinct slots mean no two dungeons share one.
		Assert.Equal(3, slots.Count);
	}

	[Fact]
	public void WalkingMovesAtSpeedAndFacesTheLargerAxis() {
		Frames(30, "right");
		Assert.Equal(start + new Vector3(10, 0, 0), player.transform.position);
		Assert.Equal(1, player.facing);
		Frames(1, "up");
		Assert.Equal(3, player.facing);
		Frames(1);
		// Both axes are held with equal size after the facing was up, and the test expects up to
		// remain.
		Frames(1, "left", "up");
		Assert.Equal(3, player.facing);
		Assert.Equal(1f, player.transform.position.z);
		Frames(1, "down");
		Assert.Equal(4, player.facing);
		Frames(1, "left");
		Assert.Equal(2, player.facing);
	}

	[Fact]
	public void SwordFollowsTheFacingAndEndsAfterItsClip() {
		Swing();
		Assert.Equal(0, Count("wepIdle"));
		Transform sword = Find("sword").transform;
		string[] keys = { "right", "up", "left", "down" };
		Vector3[] sides = { Vector3.right, Vector3.up, Vector3.left, Vector3.down };
		for (int i = 0; i < 4; i++) {
			Frames(1, keys[i]);
			// The sword sits two units out on the side the player faces and is turned to face that
			// way.
			Assert.Equal(player.transform.position + 2 * sides[i], sword.position);
			Assert.Equal(sides[i], sword.rotation * Vector3.right);
		}
		Frames(1, "z");
		Frames(1);
		Assert.Equal(1, Count("sword"));
		// Twelve more frames remove the sword, and wepIdle returns a frame after that.
		Frames(12);
		Assert.Equal(0, Count("sword"));
		Frames(1);
		Assert.Equal(1, Count("wepIdle"));
	}

	[Fact]
	public void BeamRunsToTheHitAndOpensTheHackWindowOnTargetsOnly() {
		Frames(20);
		LineRenderer line = player.GetComponent<LineRenderer>();
		Frames(15, "x");
		Assert.True(line.enabled);
		Assert.Equal(player.transform.position, line.GetPosition(0));
		Assert.Equal(new Vector3(10.5f, -5, 1), line.GetPosition(1));
		// The sixteenth frame in a row with x held finds the line disabled.
		Frames(1, "x");
		Assert.False(line.enabled);
		Frames(1);
		Frames(1, "x");
		Frames(1);
		Assert.False(line.enabled);
		Assert.Null(Find("hackUI"));

		// An already hacked ghost opens no hack window when beamed.
		Find("ghosts1").GetComponent<ghost>().isHacked = true;
		Beam("ghosts1");
		Assert.Null(Find("hackUI"));
		Beam("skeleton (1)", 2);
		Assert.Same(Find("skeleton (1)"), Find("hackUI").GetComponent<hackingScript>().hackedObject);
		Assert.True(player.hacking);
		// While the hack window is open the player's speed is held at 0; a success puts it back to
		// 20.
		Assert.Equal(0, player.speed);
	}

	/// <summary>
	/// The edit text must equal one of these exactly. The wrong-answer test only appends a space
	/// and still fails.
	/// </summary>
	static readonly Dictionary<string, string> answers = new Dictionary<string, string> {
		["skeleton"] = "public class sword {\nvoid arrayMaker(){\n\tstring[] newArray;\n\tfor(int i=0; i<100; i++){\n\tif(i%5){newArray[i]=\"bar\";}\n\telse if(i%3){newArray[i]=\"foo\";}\n\t}\n\tskeleton.vulnChecker(newArray);\n}\n}",
		["ghosts"] = "public class sword {\nvoid averageNumberCalc(){\n\t//calculate the average of\n\t//all given numbers\n\tint avg = 0;\n\tfor(int i=0; i<ghost.givenNums.length; i++){\n\tavg += ghost.givenNums[i];\n\t}\n\tavg = avg/ghost.givenNums.length;\n\tghost.vulnChecker(avg);\n}\n}",
		["moveableBlock"] = "public class block {\nPosition currentPos;\nObject block;\nfloat speed = 10f;\nvoid blockMover(){\n\t//move the block\n\tPosition newPos = -1*(player.currentPos - currentPos);\n\tblock.Move(newPos * speed);\n}\n}",
	};

	static bool Hacked(string name) {
		GameObject target = Find(name);
		// Each ?? moves on to the next script type only when the object lacks the one before.
		return target.GetComponent<skeleton>()?.isHacked ?? target.GetComponent<ghost>()?.isHacked ?? target.GetComponent<moveBlock>().isHacked;
	}

	[Theory]
	[InlineData("skeleton (0)", "skeleton", "skeleton (3)")]
	[InlineData("ghosts1", "ghosts", "ghosts2")]
	[InlineData("moveableBlock (1)", "moveableBlock", "moveableBlock (7)")]
	public void TheExactAnswerHacksEveryObjectOfTheKind(string target, string kind, string other) {
		Beam(target);
		// The window is centred on the camera's view at depth 1.
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 1)), Find("hackUI").transform.position);
		Assert.StartsWith("public class", Find("viewCode").GetComponent<InputField>().text);
		InputField edit = Find("editCode").GetComponent<InputField>();
		// The edit field is focused, which is where the example's "type" command writes.
		Assert.True(edit.isFocused);
		edit.text = answers[kind];
		// SendMessage reaches OnMouseDown as a mouse click would.
		Find("compile").SendMessage("OnMouseDown");
		Frames(1);
		Assert.NotNull(Find("success"));
		Assert.Null(Find("hackUI"));
		// Hacking one object also hacks the other object of the same kind.
		Assert.True(Hacked(target) && Hacked(other));
		Assert.Equal(20, player.speed);
		Assert.False(player.hacking);
		Frames(1, "escape");
		Assert.Null(Find("success"));
	}

	[Fact]
	public void AWrongAnswerGivesTheFailPopUpAndHacksNothing() {
		Beam("skeleton (0)");
		Find("editCode").GetComponent<InputField>().text = answers["skeleton"] + " ";
		GameObject compile = Find("compile");
		compileButton button = compile.GetComponent<compileButton>();
		compile.SendMessage("OnMouseDown");
		Frames(5);
		// The button shows its clicked sprite through five frames and its base sprite on the
		// sixth.
		Assert.Same(button.clickedSprite, compile.GetComponent<SpriteRenderer>().sprite);
		Frames(1);
		Assert.Same(button.baseSprite, compile.GetComponent<SpriteRenderer>().sprite);
		Assert.NotNull(Find("fail"));
		Assert.NotNull(Find("hackUI"));
		Assert.False(Hacked("skeleton (0)"));
		Assert.True(player.hacking);
		Assert.Equal(0, player.speed);
	}

	[Theory]
	[InlineData(1, 5, 0, 5, 5, 0, 5)]
	[InlineData(2, 0, 5, -5, 5, -5, 0)]
	[InlineData(3, -5, 0, -5, -5, 0, -5)]
	public void SkeletonsPatrolTheSquareForTheirSlot(int dunPos, float x1, float y1, float x2, float y2, float x3, float y3) {
		// Slots are drawn at random, so the level is rebuilt up to 100 times until skeleton (0)
		// gets the wanted slot.
		for (int i = 0; i < 100 && Find("skeleton (0)").GetComponent<skeleton>().dunPos != dunPos; i++) {
			testLevel.Open();
			Host.Frame();
		}
		Assert.Equal(dunPos, Find("skeleton (0)").GetComponent<skeleton>().dunPos);
		Transform body = Find("skeleton (0)").transform;
		Vector3 spawn = body.position;
		// The corners are relative to the spawn. The route visits them in order, returns to the
		// spawn and reaches the first corner again, so one full loop and its restart are seen.
		// Each row turns slot 1's square by the slot's rotation, for example (5,0) turned 90°
		// becomes (0,5) for slot 2.
		Vector3[] route = { new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), new Vector3(x3, y3, 0), Vector3.zero, new Vector3(x1, y1, 0) };
		float[] xs = { 0, x1, x2, x3 };
		float[] ys = { 0, y1, y2, y3 };
		int reached = 0;
		for (int i = 0; i < 300 && reached < route.Length; i++) {
			Host.Frame();
			// The skeleton must stay inside the box spanned by the spawn and the corners, with 0.3
			// units of slack.
			Assert.InRange(body.position.x - spawn.x, xs.Min() - 0.3f, xs.Max() + 0.3f);
			Assert.InRange(body.position.y - spawn.y, ys.Min() - 0.3f, ys.Max() + 0.3f);
			// Coming within one unit counts as reaching a point; 300 frames is the limit.
			if (Vector3.Distance(body.position, spawn + route[reached]) < 1) {
				reached++;
			}
		}
		Assert.Equal(route.Length, reached);
	}

	[Fact]
	public void SkeletonsChaseTakeSwordHitsOnceHackedAndDie() {
		Transform body = Beside("skeleton (0)", 6).transform;
		Frames(1);
		// Six units away, the skeleton comes closer within one frame.
		Assert.True(Vector3.Distance(body.position, player.transform.position) < 6);
		skeleton script = body.GetComponent<skeleton>();
		script.isHacked = true;
		Beside("skeleton (0)", 2);
		Swing();
		// One hit on a hacked skeleton takes 25 health and knocks it more than four units away.
		Assert.Equal(75, script.health);
		Assert.True(Vector3.Distance(body.position, player.transform.position) > 4);
		Frames(20);
		script.health = 25;
		Beside("skeleton (0)", 2);
		Swing();
		Frames(2);
		Assert.Null(Find("skeleton (0)"));
		AudioSource death = Find("deathAnim").GetComponent<AudioSource>();
		Assert.True(death.isPlaying);
		Assert.Equal(0.5f, death.clip.length);
		// Half a second is 30 frames at the fixed step; 32 frames pass it.
		Frames(32);
		Assert.Null(Find("deathAnim"));
	}

	[Fact]
	public void GhostsFlyAtTheirSpeedBounceAndOpenTheWallWhenAllAreDead() {
		Rigidbody body = Find("ghosts1").GetComponent<Rigidbody>();
		Frames(2);
		// The speed is 10 units a second, compared to three decimal places.
		Assert.Equal(10, body.velocity.magnitude, 3);
		Transform stopper = Find("ghosStopper").transform;
		// Inward points from the first stopper to the room's centre. The ghost starts three units
		// in and flies outward at 10 units a second. Box reach is 1.5 (half of 2 plus half of 1),
		// so it meets the stopper after 9 frames, well within 12.
		Vector3 inward = (Find("dungeon1").transform.position - stopper.position).normalized;
		body.transform.position = stopper.position + 3 * inward;
		body.velocity = -10 * inward;
		Frames(12);
		Assert.True(body.velocity.x * inward.x + body.velocity.y * inward.y > 0);

		foreach (string name in new[] { "ghosts1", "ghosts2" }) {
			ghost script = Find(name).GetComponent<ghost>();
			script.isHacked = true;
			for (int hit = 1; hit <= 3; hit++) {
				Beside(name, 2);
				Swing();
				// Each hit takes 34, so health goes 66, 32, -2, and the third hit kills the ghost.
				Assert.Equal(100 - 34 * hit, script.health);
				Frames(20);
			}
			Assert.Null(Find(name));
			// The wall remains after the first ghost dies and is gone once both are dead.
			Assert.Equal(name == "ghosts1", Find("ghostWall") != null);
		}
	}

	[Fact]
	public void HackedBlocksArePushedAlongTheFacingAndTheSwitchPutsThemBack() {
		GameObject block = Find("moveableBlock (3)");
		Vector3 home = block.transform.position;
		block.GetComponent<moveBlock>().isHacked = true;
		Vector3 place = Beside("moveableBlock (3)", 0.8f).transform.position;
		Frames(40);
		// Starting 0.8 away, the block ends one unit further on, 1.8 from the player, where the
		// two unit boxes no longer overlap.
		Assert.Equal(place + new Vector3(1, 0, 0), block.transform.position);
		Transform reset = Find("resetSwitch").transform;
		player.transform.position = reset.position;
		Frames(1);
		Assert.Equal(home, block.transform.position);
		block.transform.position = place;
		// Staying on the switch does not reset again. Stepping off and back on, as below, does.
		Frames(1);
		Assert.Equal(place, block.transform.position);
		player.transform.position = start;
		Frames(1);
		player.transform.position = reset.position;
		Frames(1);
		Assert.Equal(home, block.transform.position);
	}

	[Fact]
	public void UnhackedTargetsTakeNoHitOrPush() {
		skeleton bones = Beside("skeleton (0)", 2).GetComponent<skeleton>();
		Swing();
		Assert.Equal(100, bones.health);
		Assert.Same(bones.invulnerable, bones.GetComponent<AudioSource>().clip);
		Frames(20);
		ghost spirit = Beside("ghosts1", 2).GetComponent<ghost>();
		Swing();
		Assert.Equal(100, spirit.health);
		Assert.Same(spirit.invulnerable, spirit.GetComponent<AudioSource>().clip);
		Vector3 place = Beside("moveableBlock (1)", 0.8f).transform.position;
		Frames(40);
		// An unhacked block stays where it was put, even after 40 frames of touching.
		Assert.Equal(place, Find("moveableBlock (1)").transform.position);
	}

	[Fact]
	public void HeartsHealAndSpinAndTheKeyOpensTheDoor() {
		player.health = 50;
		player.transform.position = Find("heart").transform.position;
		Frames(1);
		Assert.Equal(100, player.health);
		Frames(30);
		Assert.NotEqual(Vector3.right, Find("heart").transform.rotation * Vector3.right);
		Frames(30);
		// Sixty frames, one second, bring the heart back to its starting turn.
		Assert.Equal(Vector3.right, Find("heart").transform.rotation * Vector3.right);

		player.transform.position = Find("lockedDoor").transform.position;
		Frames(1);
		// Without the key the door stays.
		Assert.NotNull(Find("lockedDoor"));
		player.transform.position = Find("key(Clone)").transform.position;
		Frames(1);
		Assert.True(player.hasKey);
		Assert.Null(Find("key(Clone)"));
		player.transform.position = Find("lockedDoor").transform.position;
		Frames(1);
		Assert.Null(Find("lockedDoor"));
	}

	[Fact]
	public void EnemiesHurtAndKnockBackThePlayerUntilTheGameIsOver() {
		Beside("skeleton (0)", 0.5f);
		Frames(1);
		Assert.Equal(95, player.health);
		// Contact with an enemy takes 5 health and knocks the player 3 units away from it along x.
		Assert.Equal(start - new Vector3(3, 0, 0), player.transform.position);
		Beside("ghosts1", 0.5f);
		Frames(1);
		Assert.Equal(90, player.health);
		player.hacking = true;
		Beside("skeleton (1)", -0.5f);
		Frames(1);
		// No damage is taken while hacking.
		Assert.Equal(90, player.health);

		player.hacking = false;
		player.health = 5;
		Beside("skeleton (2)", 0.5f, 0.5f);
		Frames(2);
		Assert.Null(Find("player"));
		Assert.NotNull(Find("deathAnim"));
		Frames(1, "escape");
		// After death, escape quits.
		Assert.True(Host.quit);
		Frames(1, "return");
		// Return reloads the level. The scene changes at the end of a frame, so one more frame
		// runs the rebuilt level.
		Frames(1);
		Assert.Equal(start, player.transform.position);
	}

	[Fact]
	public void TheHudAndTheCameraFollowTheView() {
		Frames(30, "right");
		// The camera stays 11 units behind the player on z.
		Assert.Equal(player.transform.position + new Vector3(0, 0, -11), Camera.main.transform.position);
		player.health = 40;
		Frames(1);
		Transform bar = Find("hpBar").transform;
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(0.01f, 0.95f, 1)), bar.position);
		// The bar is 2 units of scale per health point: 40 health gives 80, and the background's
		// 200 matches full health of 100.
		Assert.Equal(80, bar.localScale.x);
		Assert.Equal(200, Find("hpBKG").transform.localScale.x);
	}

	[Fact]
	public void TheExitLoadsTheWinScreenAndTheStartButtonTheLevel() {
		Frames(10, "right");
		Find("exit").SendMessage("startGameButton");
		Frames(2);
		// The start-button message puts the player back at the start even after it has walked
		// away.
		Assert.Equal(start, player.transform.position);
		player.transform.position = Find("exit").transform.position;
		Frames(1);
		Assert.Equal("winScreen", Host.scene);
	}
}
