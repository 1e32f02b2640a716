/*
 * Sets up the three-round gun: Awake shows the fire1 button and writes gun 1 with a three-round
 * capacity into arbazstaticclass. Every frame, Update mirrors the static bullet count onto the
 * bullet icons.
 */
using UnityEngine;

public class gun3bullets : MonoBehaviour {
	public GameObject[] bullets;
	public GameObject fire1;
	public GameObject fire2;
	public GameObject fire3;

	public GameObject zoomoff;
	public GameObject zoomwalabutton;


	private int bulletsLeft;

	// Use this for initialization
	void Awake(){

		fire2.SetActive (false);
		fire3.SetActive (false);
		fire1.SetActive (true);
		arbazstaticclass.gun = 1;
		arbazstaticclass.bullets = 3;
		arbazstaticclass.assaultmodelevel1 = 3;
	} 

	void Start () {

		bulletsLeft = arbazstaticclass.bullets;
		for (int i = 0; i < bulletsLeft; i++) {

			bullets [i].SetActive (true);
		}
	}


	/// <summary>
	/// Reloading hides the zoom overlay and its button; zoomonreload shows both again.
	/// </summary>
	public void zoomoffreload(){

		zoomoff.SetActive (false);
		zoomwalabutton.SetActive (false);
	}
	public void zoomonreload(){

		zoomoff.SetActive (true);
		zoomwalabutton.SetActive (true);
	}

	public void sirfzoomwalabutton(){
		zoomwalabutton.SetActive (true);
	}


	void Update () {

		bulletsLeft = arbazstaticclass.bullets;
		// With a capacity of 3 and 1 left, icons 0 and 1 are hidden and icon 2 is shown.
		for (int i = 0; i < arbazstaticclass.assaultmodelevel1-bulletsLeft ; i++) {

			  bullets [i].SetActive (false);

		}

		for (int i = arbazstaticclass.assaultmodelevel1-bulletsLeft; i < arbazstaticclass.assaultmodelevel1; i++) {
			bullets [i].SetActive (true);
		}


	}


}
