// A stand-in for Unity's engine: the components, clock, input and placeholder art and sound that src/ calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>Every collider is a box of this size, centred on its object.</summary>
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CharacterController : Collider {
		public void Move(Vector3 motion) {
			transform.position += motion;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	/// <summary>Plays nothing: Play only records that the clip is playing.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		/// <summary>Plays the clip from a new object at position, which is destroyed when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject shot = new GameObject("One shot audio");
			shot.transform.position = position;
			AudioSource source = shot.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(shot, clip.length);
		}
	}

	/// <summary>A placeholder: no sound is loaded, the host sets its length.</summary>
	public class AudioClip : Object {
		public float length;
	}

	public class Sprite : Object {
	}

	public class Material : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	/// <summary>A placeholder: no animation is loaded, the host sets its clip's length.</summary>
	public class Animator : Behaviour {
		public float clipLength;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { length = clipLength };
		}
	}

	public struct AnimatorStateInfo {
		public float length;
	}

	public class LineRenderer : Behaviour {
		public Material material;
		Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}

		public Vector3 GetPosition(int index) {
			return positions[index];
		}

		public void SetWidth(float start, float end) {
		}

		public void SetVertexCount(int count) {
			System.Array.Resize(ref positions, count);
		}
	}

	/// <summary>An orthographic camera; nothing is drawn.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect = 16f / 9;

		public static Camera main => Host.live.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}
	}

	public static class Application {
		public static void Quit() {
			Host.quit = true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime => 1f / 60;
	}

	/// <summary>Keys are held by the host, one frame at a time, by Unity's names.</summary>
	public static class Input {
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> before = new HashSet<string>();

		internal static void Hold(string[] keys) {
			before = held;
			held = new HashSet<string>(keys);
		}

		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
		public static bool GetKeyUp(string name) => before.Contains(name) && !held.Contains(name);

		public static float GetAxis(string axisName) {
			return axisName == "Horizontal" ? Axis("right", "left") : Axis("up", "down");
		}

		static float Axis(string positive, string negative) {
			return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
		}
	}
}
