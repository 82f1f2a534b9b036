/*
 * A pickup that, once a layer 15 trigger touches it, drifts toward that object at 0.2 units per
 * frame with gravity off. Within 0.1 units, the coin restores gravity, adds one to that player's
 * Coins, calls CoinPool.Remove on itself and plays a coin sound. A layer 14 collider triggers only
 * the Remove.
 */
using UnityEngine;

public class Coin : MonoBehaviour, Item {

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
				scriptManager.GetGameplayRelativePlayer(target).Coins += 1;
				scriptManager.CoinPool.Remove(gameObject);
				scriptAudio.CoinPlay();
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 15) // player
		{
			isTouched = true;
			gameObject.rigidbody.useGravity = false;
			gameObject.rigidbody.velocity = Vector3.zero;	//	evita trajetoria bizarra
			target = other.gameObject;
		}
		else if (other.gameObject.layer == 14) // statica
		{
			scriptManager.CoinPool.Remove(gameObject);
		}
	}

}
