/*
 * Pool handout strategies: each takes the next object in round-robin order from the pool's array
 * and activates it, whether or not it is still out.
 */
using UnityEngine;

public abstract class OPbaseGetState {
	public OPbase script;//storage
	public abstract GameObject Get();//Method
}

public class OPbaseGetDefaultRigOff : OPbaseGetState {
	
	//Constructor
	public OPbaseGetDefaultRigOff( OPbase scr ) {
		script = scr;
	}
	
	//Method
	public override GameObject Get() {
		// For example, with Number 3, successive calls use indices 0, 1, 2, 0, 1.
		GameObject token = script._ArrayObjects[script._iCounter % script.Number];
		token.SetActive( true );
		++script._iCounter;
		return token;
	}
}

public class OPbaseGetDefaultRigOn : OPbaseGetState {
	
	//Constructor
	public OPbaseGetDefaultRigOn( OPbase scr ) {
		script = scr;
	}
	
	//Method
	public override GameObject Get() {
		GameObject token = script._ArrayObjects[script._iCounter % script.Number];
		token.SetActive( true );
		// Zeroing velocity and spin makes a reused non-kinematic body start at rest.
		token.rigidbody.velocity = Vector3.zero;
		token.rigidbody.angularVelocity = Vector3.zero;
		++script._iCounter;
		return token;
	}
}
