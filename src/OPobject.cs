/*
 * Per-object pool hooks: Awake picks the enter and exit strategies from the flags, then OPbase
 * calls Enter on each handout and Exit before deactivation. The flags must be set before Awake
 * runs. Enter type 1 resets a time limit, type 2 a distance limit, and any other value does
 * nothing.
 */
using UnityEngine;

public class OPobject : MonoBehaviour
{
	public bool ExtendEnter = false;
	public int ExtendendEnterTipe = 0;
	public bool ExtendExit = false;
	public int ExtendedExitTipe = 0;
	
	[HideInInspector] public OPbase _scriptPool;
	OPobjectEnter _ENS;
	OPobjectExit _EXS;
	
	void Awake() {
		//determine the object's enter
		if(ExtendEnter == false) {
			_ENS = new OPobjectEnterDefault( this );
		} else {
			switch(ExtendendEnterTipe) {
			case 1:
				_ENS = new OPobjectEnterTime( this );
				break;
			case 2:
				_ENS = new OPobjectEnterDistance( this );
				break;
			default:
				_ENS = new OPobjectEnterDefault( this );
				break;
			}
		}
		
		//determine the object's exit
		if(ExtendExit == false) {
			_EXS = new OPobjectExitDefault( this );
		} else {
			switch(ExtendedExitTipe) {
			default:
				_EXS = new OPobjectExitDefault( this );
				break;
			}
		}
	}
	
	//Methods
	public void Enter() {
		_ENS.Enter();
	}
	public void Exit() {
		_EXS.Exit();
	}
}
