/*
 * Each time the object is enabled, it slides in from x equal to Screen.width over one second.
 */
using UnityEngine;

public class fromright : MonoBehaviour {

	void OnEnable(){
		playAnimation ();
	}

	void playAnimation(){

		iTween.MoveFrom (gameObject, iTween.Hash (
			"x",Screen.width,
			"time", 1f));

	}

}
