/*
 * Spawn strategies chosen once in OPexit's Awake. Both fetch a pooled object placed at the exit's
 * position and rotation. The force variant then pushes it along the exit's forward axis with
 * Force, which requires a Rigidbody on the object.
 */
using UnityEngine;

public abstract class OPexitSpawnState {
	public OPexit script;//storage
	public abstract void Spawn();//Method
}

public class OPexitSpawnDefaultForceOff : OPexitSpawnState {
	public OPexitSpawnDefaultForceOff( OPexit scr ) {
		script = scr;
	}
	
	//Method
	public override void Spawn() {
		script.Pool.Get( script.gameObject.transform.position, script.gameObject.transform.rotation );
	}
}

public class OPexitSpawnDefaultForceOn : OPexitSpawnState {
	public OPexitSpawnDefaultForceOn( OPexit scr ) {
		script = scr;
	}
	
	//Method
	public override void Spawn() {
		GameObject obj = script.Pool.Get( script.gameObject.transform.position, script.gameObject.transform.rotation );
		obj.rigidbody.AddForce( script.transform.forward * script.Force );
	}
}
