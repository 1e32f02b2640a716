/*
 * Turns the object to face a target each frame while lookAt is set. setTarget picks the
 * dummyTarget child just ahead of the spline's current point, and falls back to the player after
 * the last child. Once the target is the player, setTarget leaves it there.
 */
using UnityEngine;

public class lookAtScriptSplineMove : MonoBehaviour {

	public bool lookAt= false;
	public Transform target;
	public Transform dummyTarget;
	public Transform player;
	private SWS.splineMove sM;
	// Use this for initialization
	void Start () {
		// sM stays null without a splineMove, and setTarget needs it unless the player is already
		// the target.
		if(GetComponent <SWS.splineMove>()){
			sM = GetComponent <SWS.splineMove>();
		}
	}

	// Update is called once per frame
	void Update () {
		if(target && lookAt){
			transform.LookAt(target);
		}
	}

	public void enableLookAt(){
		target = player;
		lookAt = true;
	}

	public void disableLookAt(){
		
		lookAt = false;
	}

	public void setTarget(){
		if (target == player) {
			return;
		}
		// With 4 children, currentPoint 2 aims at child 3, and currentPoint 3 switches to the
		// player.
		int indexAmt = sM.currentPoint;
		if(indexAmt < dummyTarget.childCount-1){
			target = dummyTarget.GetChild (indexAmt+1);
		}else{
			target = player;
		}
	}

	public void setTargetAsPlayer(){
		target = player;
	}

	public void stopIt(){
		GetComponent <Animation>().Play ("Idle");
	}
}
