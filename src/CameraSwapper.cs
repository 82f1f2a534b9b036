/*
 * A pickup that, once a layer 15 trigger touches it, drifts toward that object at 0.2 units per
 * frame with gravity off. Within 0.1 units of it, the pickup restores gravity, asks the Manager to
 * swap cameras for that object's player, and calls CameraSwapperPool.Remove on itself. Touching a
 * layer 14 collider calls the same Remove at once.
 */
using UnityEngine;

public class CameraSwapper : MonoBehaviour, Item {

	public bool isTouched;
	public GameObject target;

	// Private Variables
	Manager scriptManager;
	Audio scriptAudio;

	void Awake() {
		scriptManager = GameObject.Find("manager").GetComponent<Manager>();
		scriptAudio = GameObject.Find("manager").GetComponent<Audio>();
	}

	void Update() {
		if (isTouched) {//	inside player
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, target.transform.position, 0.2f);
			if (Vector3.Distance(gameObject.transform.position, target.transform.position) < 0.1f) {
				isTouched = false;
				gameObject.rigidbody.useGravity = true;
				scriptManager.SwapDifferentPlayerCamera(scriptManager.GetGameplayRelativePlayer(target));
				scriptManager.CameraSwapperPool.Remove(gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 15) {	//	player
			isTouched = true;
			gameObject.rigidbody.useGravity = false;
			gameObject.rigidbody.velocity = Vector3.zero;	//	evita trajetoria bizarra
			target = other.gameObject;
		} else if (other.gameObject.layer == 14) {	//	statica
			scriptManager.CameraSwapperPool.Remove(gameObject);
		}
	}

}
