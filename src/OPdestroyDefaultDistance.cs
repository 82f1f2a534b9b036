/*
 * Returns its object to the pool once the summed per-frame movement exceeds DistanceToDestroy;
 * each handout resets the sum and positions.
 */
using UnityEngine;

public class OPdestroyDefaultDistance : MonoBehaviour {
	
	public float DistanceToDestroy;
	
	public float TraveledDistance;
	[HideInInspector] public Vector3 oldPos;
	[HideInInspector] public Vector3 newPos;
	
	void Update() {
		newPos = this.transform.position;
		
		TraveledDistance += (newPos - oldPos).magnitude;
		if(TraveledDistance > DistanceToDestroy) {
			this.gameObject.GetComponent<OPobject>()._scriptPool.Remove(this.gameObject);
		}
		
		oldPos = newPos;
	}
}
