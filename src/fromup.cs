/*
 * Each time the object is enabled, it slides in from y 0 over one second.
 */
using UnityEngine;

public class fromup : MonoBehaviour {

	void OnEnable(){
		playAnimation ();
	}

	void playAnimation(){

		iTween.MoveFrom (gameObject, iTween.Hash (
			"y",0f,
			"time", 1f));


	}


}
