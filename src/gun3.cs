/*
 * Sets up the ten-round gun: Awake shows the fire3 button and writes gun 3 and a ten-round
 * capacity into arbazstaticclass. Every frame, Update mirrors the static bullet count onto the
 * bullets3 icons.
 */
using UnityEngine;

public class gun3 : MonoBehaviour {
	public GameObject[] bullets3;
	public GameObject fire1;
	public GameObject fire2;
	public GameObject fire3;

	public GameObject zoomoff;
	public GameObject zoomwalabutton;

	private int bulletsLeft;

	// Use this for initialization
	void Awake(){
		
		fire1.SetActive (false);
		fire2.SetActive (false);
		fire3.SetActive (true);
		arbazstaticclass.gun = 3;
		arbazstaticclass.bullets = 10;
		arbazstaticclass.assaultmodelevel1 = 10;
	} 

	void Start () {

		bulletsLeft = arbazstaticclass.bullets;
		for (int i = 0; i < bulletsLeft; i++) {

			bullets3 [i].SetActive (true);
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
		// With a capacity of 10 and 4 left, icons 0 to 5 are hidden and icons 6 to 9 are shown.
		// bullets3 needs at least ten entries.
		for (int i = 0; i < arbazstaticclass.assaultmodelevel1-bulletsLeft ; i++) {

			  bullets3 [i].SetActive (false);

		}

		for (int i = arbazstaticclass.assaultmodelevel1-bulletsLeft; i < arbazstaticclass.assaultmodelevel1; i++) {
			bullets3 [i].SetActive (true);
		}


	}


}
