/*
 * Destroys its object after the current layer-0 animation's length plus delay.
 */
using UnityEngine;

public class AnimationDestroy : MonoBehaviour {
	public float delay;
	// Use this for initialization
	void Start () {
		Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay);
	}
}
