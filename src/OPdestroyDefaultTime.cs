/*
 * Returns its object to the pool after more than TimeToDestroy active seconds.
 */
using UnityEngine;

public class OPdestroyDefaultTime : MonoBehaviour {
	
	public float TimeToDestroy;
	
	public float Timer;
	
	void Update() {
		Timer += Time.deltaTime;
		if(Timer > TimeToDestroy) {
			this.gameObject.GetComponent<OPobject>()._scriptPool.Remove( this.gameObject );
		}
	}
}
