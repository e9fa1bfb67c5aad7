// A stand-in for Unity's engine: the few calls with which a host makes objects and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public static class Host {
		/// <summary>The scene: its live objects in creation order.</summary>
		internal static readonly List<GameObject> live = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string load;
		public static string scene = "";
		public static int frame;
		public static bool quit;

		/// <summary>Makes an object that is kept out of the scene.</summary>
		public static GameObject Prefab(string name) {
			return new GameObject(name, null);
		}

		public static GameObject Child(GameObject parent, string name, float x, float y) {
			GameObject child = new GameObject(name, parent.transform);
			child.transform.localPosition = new Vector3(x, y, 0);
			return child;
		}

		/// <summary>The builder fills the scene whenever it is opened or loaded.</summary>
		public static void Register(string sceneName, Action build) {
			builders[sceneName] = build;
		}

		/// <summary>Empties the world and builds the scene.</summary>
		public static void Open(string sceneName) {
			live.Clear();
			routines.Clear();
			touching.Clear();
			EventSystem.current.currentSelectedGameObject = null;
			load = null;
			quit = false;
			scene = sceneName;
			if (builders.TryGetValue(sceneName, out Action build)) {
				build();
			}
		}

		/// <summary>Runs one frame with these keys held.</summary>
		public static void Frame(params string[] keys) {
			Input.Hold(keys);
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().Where(s => !s.started).ToList()).Count > 0) {
				foreach (MonoBehaviour script in fresh) {
					script.started = true;
					if (Call(script, "Start", null) is IEnumerator routine) {
						Resume(script, routine);
					}
				}
			}
			foreach (MonoBehaviour script in Scripts()) {
				// Update runs on every script here, enabled or not, unlike Unity, which skips
				// Update for a disabled behaviour.
				Call(script, "Update", null);
			}
			foreach (Rigidbody body in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) {
				// Bodies move by their velocity alone in this stub, unlike Unity's Rigidbody,
				// which also falls under gravity by default.
				body.transform.position += body.velocity * Time.deltaTime;
			}
			Triggers();
			foreach (var due in routines.Where(r => Time.time >= r.wake).ToList()) {
				routines.Remove(due);
				if (live.Contains(due.owner.gameObject)) {
					Resume(due.owner, due.routine);
				}
			}
			foreach (GameObject gone in live.Where(g => Time.time >= g.destroyAt).ToList()) {
				Remove(gone);
			}
			Time.time += Time.deltaTime;
			frame++;
			if (load != null) {
				Open(load);
			}
		}

		static List<MonoBehaviour> Scripts() {
			return live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Resume(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (routine.MoveNext()) {
					routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
				}
			} catch (Exception e) {
				Console.Error.WriteLine(e);
			}
		}

		/// <summary>Exit when two boxes part, then Enter when they begin to overlap and Stay while they do.</summary>
		static void Triggers() {
			List<Collider> boxes = live.SelectMany(g => g.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					// Any two overlapping boxes on different objects raise trigger messages here,
					// unlike Unity, which sends them only when one collider is a trigger and a
					// Rigidbody takes part.
					if (boxes[i].gameObject != boxes[j].gameObject && Physics.Overlap(boxes[i], boxes[j])) {
						now.Add((boxes[i], boxes[j]));
					}
				}
			}
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && boxes.Contains(p.Item1) && boxes.Contains(p.Item2))) {
				Send(a.gameObject, "OnTriggerExit", b);
				Send(b.gameObject, "OnTriggerExit", a);
			}
			foreach ((Collider a, Collider b) in now) {
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(a.gameObject, message, b);
				Send(b.gameObject, message, a);
			}
			touching = now;
		}

		internal static void Send(GameObject target, string message, object argument) {
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) {
				Call(script, message, argument);
			}
		}

		/// <summary>Finds a message by name, public or private; what it throws is written and the frame goes on.</summary>
		static object Call(MonoBehaviour script, string message, object argument) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return null;
			}
			try {
				return method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		static void Remove(GameObject gone) {
			live.Remove(gone);
			gone.transform.parent?.children.Remove(gone.transform);
			foreach (Transform child in gone.transform.children.ToList()) {
				Remove(child.gameObject);
			}
		}
	}
}
