/*
 * Spawn point that takes pooled objects at its own position and rotation, optionally pushing them.
 */
using UnityEngine;

public class OPexit : MonoBehaviour {
	
	public OPbase Pool;
	
	public bool AddForce;
	public float Force;
	OPexitSpawnState _ST;
	
	void Awake() {
		if(AddForce == true) {
			_ST = new OPexitSpawnDefaultForceOn( this );
		} else {
			_ST = new OPexitSpawnDefaultForceOff( this );
		}
	}
	
	public void Spawn() {
		_ST.Spawn();
	}
}
