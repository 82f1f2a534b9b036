/*
 * Plays the object's Animation once, as soon as it wakes.
 */
using UnityEngine;

public class DungeonPillar : MonoBehaviour {

	void Awake() {
		Sink();
	}

	void Sink() {
		Animation ani = gameObject.GetComponent<Animation>();
		ani.wrapMode = WrapMode.Once;
		ani.Play();
	}

}
