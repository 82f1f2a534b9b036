/*
 * Exit strategy run when an object returns to the pool; the default does nothing.
 */
using UnityEngine;

public abstract class OPobjectExit {
	public OPobject script;//storage
	public abstract void Exit();//Method
}

public class OPobjectExitDefault : OPobjectExit {
	
	//Constructor
	public OPobjectExitDefault( OPobject scr ) {
		script = scr;
	}
	
	//Method
	public override void Exit() {
		
	}
}
