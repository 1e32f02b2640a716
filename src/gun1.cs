/*
 * Sets up the five-round gun: Awake shows the fire2 button and writes gun 1 and a five-round
 * capacity into arbazstaticclass before any Start reads them. Every frame, Update mirrors the
 * static bullet count onto the bullet icons.
 */
using UnityEngine;

public class gun1 : MonoBehaviour {
	public GameObject[] bullets;
	public GameObject fire1;
	public GameObject fire2;
	public GameObject fire3;

	public GameObject zoomoff;
	public GameObject zoomwalabutton;

	private int bulletsLeft;

	// Use this for initialization
	void Awake(){

		fire2.SetActive (true);
		fire1.SetActive (false);
		fire3.SetActive (false);
		arbazstaticclass.gun = 1;
		arbazstaticclass.bullets = 5;
		arbazstaticclass.assaultmodelevel1 = 5;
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
		print ("zoom off reload ");
		zoomoff.SetActive (false);
		zoomwalabutton.SetActive (false);
	}
	public void zoomonreload(){
		print ("zoom on reload ");
		zoomoff.SetActive (true);
		zoomwalabutton.SetActive (true);
	}

	public void sirfzoomwalabutton(){
		zoomwalabutton.SetActive (true);
	}

	void Update () {

		bulletsLeft = arbazstaticclass.bullets;
		// Spent rounds are hidden from the start of the array. With a capacity of 5 and 3 left,
		// icons 0 and 1 are hidden and icons 2 to 4 are shown. bullets needs at least
		// assaultmodelevel1 entries.
		for (int i = 0; i < arbazstaticclass.assaultmodelevel1-bulletsLeft ; i++) {
			
			bullets [i].SetActive (false);
		  
		}

		for (int i = arbazstaticclass.assaultmodelevel1-bulletsLeft; i < arbazstaticclass.assaultmodelevel1; i++) {
			bullets [i].SetActive (true);
		}
	}


}
