/*
 * Enter strategies run on each pool handout; the time and distance variants reset their OPdestroy
 * component so the limit counts from this handout.
 */
using UnityEngine;

public abstract class OPobjectEnter {
	public OPobject script;//storage
	public abstract void Enter();//Method
}
public class OPobjectEnterDefault : OPobjectEnter {
	
	//Constructor
	public OPobjectEnterDefault( OPobject scr ) {
		script = scr;
	}
	
	//Method
	public override void Enter() {
		
	}
}
public class OPobjectEnterTime : OPobjectEnter {
	
	//Constructor
	public OPobjectEnterTime( OPobject scr ) {
		script = scr;
	}
	
	//Method
	public override void Enter() {
		script.GetComponent<OPdestroyDefaultTime>().Timer = 0.0f;
	}
}
public class OPobjectEnterDistance : OPobjectEnter {
	
	//Constructor
	public OPobjectEnterDistance( OPobject scr ) {
		script = scr;
	}
	
	//Method
	public override void Enter() {
		OPdestroyDefaultDistance token = script.GetComponent<OPdestroyDefaultDistance>();
		token.TraveledDistance = 0.0f;
		// Starting oldPos at the spawn point keeps the jump to that point from counting as travel.
		token.oldPos = token.newPos = script.transform.position;
	}
}
