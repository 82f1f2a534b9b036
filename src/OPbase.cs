using UnityEngine;

/// <summary>
/// Fixed-size pool of Number copies of Sample, handed out round-robin and parked off-screen when
/// removed.
/// </summary>
public class OPbase : MonoBehaviour {
	public string Name = "N/D";
	public GameObject Sample;
	public int Number;
	
	public bool RecallBaseOnTime;
	public float RecallTime = 1.0f;
	public bool RecallBaseOnDistance;
	public float RecallDistance = 1.0f;
	
	OPbaseGetState _GS;
	[HideInInspector] public GameObject[] _ArrayObjects;
	[HideInInspector] public int _iCounter;
	
	/// <summary>
	/// Park position for removed objects, far from play so they do not overlap the level.
	/// </summary>
	[HideInInspector] public Vector3 _returnVector = new Vector3(-9999, -9999, -9999);
	
	//Initial Methods
	void Awake() {
		//initial section
		_ArrayObjects = new GameObject[ Number ];
		ErrorCheckOnSample();
		// Hidden first, so the copies are made inactive and each copy's OPobject Awake runs only
		// when it is first handed out.
		Sample.SetActive( false );
		
		//get istance and asign methods
		string name = CheckName();
		// Time recall takes precedence if both recall flags are set; only one destroy component is
		// added.
		if(RecallBaseOnTime == false && RecallBaseOnDistance == false) {
			for(int i = 0;i < Number;++i) {
				GameObject gmb = (GameObject)Instantiate( Sample, this.transform.position, Quaternion.identity );
				gmb.name = name;
				_ArrayObjects[i] = gmb;
				gmb.GetComponent<OPobject>()._scriptPool = this;
				gmb.SetActive( false );
			}
		} else if(RecallBaseOnTime == true) {
			for(int i = 0;i < Number;++i) {
				GameObject gmb = (GameObject)Instantiate( Sample, this.transform.position, Quaternion.identity );
				gmb.name = name;
				_ArrayObjects[i] = gmb;
				OPobject tn = gmb.GetComponent<OPobject>();
				tn._scriptPool = this;
				// These flags must be set before the object's OPobject Awake picks its enter
				// state; Awake runs on activation, and the copy of the hidden Sample is inactive.
				tn.ExtendEnter = true;
				tn.ExtendendEnterTipe = 1;
				gmb.SetActive( false );
				gmb.AddComponent<OPdestroyDefaultTime>();
				gmb.GetComponent<OPdestroyDefaultTime>().TimeToDestroy = RecallTime;
			}
		} else if(RecallBaseOnDistance == true) {
			for(int i = 0;i < Number;++i) {
				GameObject gmb = (GameObject)Instantiate( Sample, this.transform.position, Quaternion.identity );
				gmb.name = name;
				_ArrayObjects[i] = gmb;
				OPobject tn = gmb.GetComponent<OPobject>();
				tn._scriptPool = this;
				tn.ExtendEnter = true;
				tn.ExtendendEnterTipe = 2;
				gmb.SetActive( false );
				gmb.AddComponent<OPdestroyDefaultDistance>();
				gmb.GetComponent<OPdestroyDefaultDistance>().DistanceToDestroy = RecallDistance;
			}
		}
		
		//asign method Get
		if(Sample.rigidbody != null) {
			if(Sample.rigidbody.isKinematic == false) {
				_GS = new OPbaseGetDefaultRigOn( this );
			} else {
				_GS = new OPbaseGetDefaultRigOff( this );
			}
		} else {
			_GS = new OPbaseGetDefaultRigOff( this );
		}
	}
	
	//Methods
	public GameObject Get() {
		// Enter resets the recall timer or distance on each reuse.
		GameObject token = _GS.Get();
		token.GetComponent<OPobject>().Enter();
		return token;
	}
	public GameObject Get( Vector3 pos ) {
		GameObject token = _GS.Get();
		token.transform.position = pos;
		token.GetComponent<OPobject>().Enter();
		return token;
	}
	public GameObject Get( Vector3 pos, Quaternion rot ) {
		GameObject token = _GS.Get();
		token.transform.position = pos;
		token.transform.rotation = rot;
		token.GetComponent<OPobject>().Enter();
		return token;
	}
	public void Remove( GameObject obj ) {
		obj.GetComponent<OPobject>().Exit();
		//return object to -9999.0f, -9999.0f, -9999.0f
		obj.transform.position = _returnVector;
		obj.SetActive( false );
	}
	//Private Methods
	string CheckName() {
		// Default "N/D" means no name was set; copies are then named after the sample.
		if(Name.Equals( "N/D" ) == true) {
			return "(clone)" + Sample.name;
		}
		return Name;
	}
	void ErrorCheckOnSample() {
		OPobject scr = Sample.GetComponent<OPobject>();
		if(scr == null) {
			Debug.LogWarning("Missing script OPobject on Sample");
		}
	}
}
