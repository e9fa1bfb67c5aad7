// A stand-in for Unity's engine: objects, components and the scene hierarchy that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Copies a GameObject, or a Component's object, with its children and components into the
		/// scene; the copy's root is named "name(Clone)" and takes the position and rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = Copy(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.SetPositionAndRotation(position, rotation);
			if (original is Component component) {
				return (T)(Object)copy.components[source.components.IndexOf(component)];
			}
			return (T)(Object)copy;
		}

		static GameObject Copy(GameObject original, Transform parent) {
			GameObject copy = parent == null ? new GameObject(original.name) : new GameObject(original.name, parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>The object leaves the scene at the end of the frame in which Time.time reaches now + t.</summary>
		public static void Destroy(Object obj, float t = 0) {
			if (obj is GameObject gameObject) {
				gameObject.destroyAt = Math.Min(gameObject.destroyAt, Time.time + t);
			}
		}

		public static Object[] FindObjectsOfType(Type type) {
			Object[] found = Host.live.SelectMany<GameObject, Object>(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType)).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public class GameObject : Object {
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal float destroyAt = float.PositiveInfinity;

		/// <summary>Makes an object in the scene.</summary>
		public GameObject(string name) : this(name, null) {
			Host.live.Add(this);
		}

		/// <summary>Makes a child of parent; it is in the scene where its parent is.</summary>
		internal GameObject(string name, Transform parent) {
			this.name = name;
			transform = new Transform { gameObject = this, parent = parent };
			if (parent != null) {
				parent.children.Add(transform);
				if (Host.live.Contains(parent.gameObject)) {
					Host.live.Add(this);
				}
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>Calls the method of that name, public or private, on every script of the object.</summary>
		public void SendMessage(string methodName) {
			Host.Send(this, methodName, null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>Position and rotation are kept relative to the parent, so children follow it.</summary>
	public class Transform : Component {
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : Quaternion.Multiply(parent.rotation, localRotation);
			set => localRotation = parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(parent.rotation), value);
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public void RotateAroundLocal(Vector3 axis, float angle) {
			localRotation = Quaternion.Multiply(localRotation, Quaternion.AngleAxis(angle * 180 / (float)Math.PI, axis));
		}

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) {
			this.rotation = rotation;
			this.position = position;
		}
	}
}
