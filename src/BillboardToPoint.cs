/*
 * Turns this object every frame toward a fixed point high above and far along negative z.
 */
using UnityEngine;

public class BillboardToPoint : MonoBehaviour {

	public GameObject RenderingReference;
	Vector3 target = new Vector3(0f, 9999f, -9999f);

	public BillboardToPoint() {/* default constructor */}

	void Update() {
		gameObject.transform.LookAt(target, Vector3.up);
	}

	void GetYSpriteValue() {
	}

}
