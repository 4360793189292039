using UnityEngine;

//Main class that lets a gameObject enact behaviours on itself [Simply pointed in the direction of the specific behaviour object to run]
public class BehaviourManager : MonoBehaviour {
	private bool InitBehaviour = false; //Used to tell this object it hasn't had behaviour invoked yet
	private ObjectBase.ObjectShape presumedShape;
	ObjectBase controlObj; //Object where logic is held at

	public SquareBehaviours SquareBehaviour = new SquareBehaviours();
	public CircleBehaviours CircleBehaviour = new CircleBehaviours();
	public TriangleBehaviours TriangleBehaviour = new TriangleBehaviours();
	public HexBehaviours HexBehaviour = new HexBehaviours();
	public PlayerBehaviours PlayerBehaviours = new PlayerBehaviours();

	/// <summary>
	/// Every behaviour needs its manager before its first Run, and Awake runs before any Update.
	/// </summary>
	private void Awake() {
		controlObj = gameObject.GetComponent<ObjectBase>();
		SquareBehaviour.SetManager(this);
		CircleBehaviour.SetManager(this);
		TriangleBehaviour.SetManager(this);
		HexBehaviour.SetManager(this);
		PlayerBehaviours.SetManager(this);

		//Disable any line renderers that would mess things up
		if (gameObject.GetComponent<LineRenderer>()) {
			gameObject.GetComponent<LineRenderer>().renderer.enabled = false;
		}
	}

	private void Update() {
		if (controlObj.isEnabled()) {
			RunBehaviours(controlObj.ObjShape);
		}
	}

	//Used to return a ping (by use of lasers)
	public void ReturnPing(bool gain) {
		if (this.PlayerBehaviours.ENABLED) {
			PlayerBehaviours.ReturnPing(gain);
		}
	}

	//Run through all behaviours and set inactive ones to off
	public void RunBehaviours(ObjectBase.ObjectShape SHAPE) {
		//Handle transforming between shapes
		if (presumedShape != controlObj.ObjShape) {
			if (presumedShape != ObjectBase.ObjectShape.None) {
				RunOnDisableEvent();
			}
			presumedShape = controlObj.ObjShape; //Set new presumed shape
			InitBehaviour = true;
		}
		
		// Player behaviours take priority over every shape behaviour whatever the shape.
		if (PlayerBehaviours.ENABLED) {
			PlayerBehaviours.Run(InitBehaviour);
		} else {
			if (SHAPE == ObjectBase.ObjectShape.Square) {
				SquareBehaviour.Run (InitBehaviour);
			} else if (SHAPE == ObjectBase.ObjectShape.Circle) {
				CircleBehaviour.Run (InitBehaviour);
			} else if (SHAPE == ObjectBase.ObjectShape.Triangle) {
				TriangleBehaviour.Run (InitBehaviour);
			} else if (SHAPE == ObjectBase.ObjectShape.Hex) {
				HexBehaviour.Run (InitBehaviour);
			}
		}
		InitBehaviour = false;
	} // RunBehaviours

	//Run the OnDisable for our current behaviour
	public void RunOnDisableEvent() {
		// Player behaviours ran instead of the shape's, as in RunBehaviours.
		if (PlayerBehaviours.ENABLED) {
			PlayerBehaviours.OnDisable();
		} else if (presumedShape == ObjectBase.ObjectShape.Square) {
			SquareBehaviour.OnDisable();
		} else if (presumedShape == ObjectBase.ObjectShape.Circle) {
			CircleBehaviour.OnDisable();
		} else if (presumedShape == ObjectBase.ObjectShape.Triangle) {
			TriangleBehaviour.OnDisable();
		} else if (presumedShape == ObjectBase.ObjectShape.Hex) {
			HexBehaviour.OnDisable();
		}
	} //End of OnDisableEvent()
}
