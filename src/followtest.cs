/*
 * Fires enemy bullets along random spline paths on a repeating timer once activated, and lowers a
 * health bar whenever the chosen path is named "ReduceHealth". Awake hides every trail and bullet
 * and schedules HitBulletEnemy. Each tick enables one bullet's splineMove, plays "Fire", assigns a
 * random path, then schedules activeBulletTrail 0.1 s later and hideBullet after hideTime. The
 * shared index picks the bullet: activeBulletTrail advances it, and HitBulletEnemy wraps it to 0.
 * Update stops firing when health reaches zero or the static game-over flag is set, and keeps
 * parentObject facing the player.
 */
using UnityEngine;
using System.Collections;
using SWS;
using UnityEngine.UI;
public class followtest : MonoBehaviour {
public GameObject playerobj;


public Transform target;
public Transform origin;
public int moveSpeed = 0;
public int rotationSpeed = 0;
public GameObject[] bullets;
public GameObject parentObject;
public PathManager[] paths;
private PathManager currentpath;
/// <summary>
/// Indexed with the same index as bullets, so it needs at least as many entries as bullets.
/// </summary>
public TrailRenderer[] lines;
private bool bulletmovement;
private bool once;

	void Awake(){

			int b = 0 ;

		// Random.Range with ints excludes the upper bound, so the first shot starts at any bullet.
		index = Random.Range (0, bullets.Length);
		if (origin != null) {
			
			vec = origin.transform.position;
		}
		for (b = 0; b < lines.Length; b++) {
			lines [b].enabled = false;

		}

		// With an origin, each bullet is moved to the origin's position and rotation, its first
		// child's first child is hidden, and all bullets are deactivated; with no origin the
		// bullets keep their scene state.
		for (b = 0; b < bullets.Length; b++) {
			
			if (origin != null) {
				bullets [b].transform.position = origin.transform.position;

				bullets [b].transform.eulerAngles = origin.transform.eulerAngles;

				bullets [b].transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (false);

				for (int i = 0; i < bullets.Length; i++) {

					bullets [i].SetActive (false);
				}
			}

				
			}

		// Cancelling first keeps a single repeating schedule: the first call comes after 1 s, then
		// every delayInInvokeReapeating seconds, and that interval is read only here.
		CancelInvoke ("HitBulletEnemy");
		InvokeRepeating("HitBulletEnemy", 1f, delayInInvokeReapeating);

	}

	/// <summary>
	/// is_active starts false, so ticks do nothing until this is called.
	/// </summary>
	public void activefiring_enemy(){
		is_active = true;
	}

	private Vector3 vec;
	public float hideTime = 0.3f;
	int index = 0;
	public float delayInInvokeReapeating = 2f;



	public Image healthbar;
private bool is_active;

	void HitBulletEnemy()
	{
		
		// index can reach bullets.Length because activeBulletTrail increments it after each shot.
		// With 3 bullets, bullet 2 fires, index becomes 3, and the next tick resets it to 0.
		if (index >= bullets.Length) 
		{
			
			index = 0;
		
		}

		if(is_active){
			

		if (origin != null) {
			

			vec = origin.transform.position;

		}
			if (!bulletmovement && target != null) {

				bullets [index].GetComponent<splineMove> ().enabled = true;
				parentObject.GetComponent<Animation>().Play("Fire");

				bullets [index].SetActive (true);

				// Random.Range with ints excludes the upper bound, so any path can be picked.
				currentpath = paths [Random.Range(0,paths.Length)];

				// Only shots on the path named "ReduceHealth" cost health, 0.05 each, so 20 such
				// shots empty a full bar.
				if (currentpath.gameObject.name.Equals("ReduceHealth"))
				{
					
					healthbar.fillAmount -= 0.05f;

				}


				bullets [index].GetComponent<splineMove> ().SetPath (currentpath); 

					// StartMove is only called when moveToPath is false, and currentPoint is reset
					// to 0 afterwards.
					if (!bullets [index].GetComponent<splineMove> ().moveToPath) 
					{
						bullets [index].GetComponent<splineMove> ().StartMove ();
						bullets [index].GetComponent<splineMove> ().currentPoint = 0;
					}

					// activeBulletTrail reads index when it runs 0.1 s later and then advances it,
					// so the next tick fires the next bullet.
					Invoke ("activeBulletTrail", 0.1f);

					if (this.gameObject != null && this.gameObject.activeInHierarchy) 
					{
						// index is passed by value, so hideBullet resets the bullet fired now even
						// after the field moves on. A coroutine can only be started on an active
						// object, hence the check.
						StartCoroutine(hideBullet(hideTime, bullets[index],index));

					}


				}


		}


	}

	void activeBulletTrail()
	{
		bullets [index].transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
		lines [index].enabled = true;

		index++;
	}

	void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("working "+collision.gameObject.name);
	}

	/// <summary>
	/// After the delay, disables the bullet's movement and trail, deactivates it, and puts it back
	/// at the origin pose with its effect child hidden, ready for reuse.
	/// </summary>
	IEnumerator hideBullet(float delay,GameObject obj,int j)
	{
		yield return new WaitForSeconds (delay);

		bullets[j].GetComponent<splineMove>().enabled = false;
		lines [j].enabled = false;

		obj.SetActive (false);

		if (parentObject != null && origin != null) {


			bullets [j].transform.position = origin.transform.position;

			bullets [j].transform.eulerAngles = origin.transform.eulerAngles;

			bullets [j].transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (false);
		}

	}




	void Update()
	{
		// Image.fillAmount clamps to 0..1, so repeated 0.05 decreases end exactly at 0. The once
		// flag makes the fail message go out a single time.
		if (healthbar.fillAmount == 0 && !once) {
			
			once = true;
			is_active = false;


			// A scene object named "AllKilledScript" must exist for the SendMessage to reach it.
			GameObject g = GameObject.Find ("AllKilledScript");


			g.SendMessage ("AssaultGameFail");

			Debug.Log ("Level end o gya player mar gaya e bhai jaan");


		}

		if (arbazstaticclass.assaultmodeGameOver) {


			is_active = false;

		}


		// Runs every frame regardless of is_active.
		parentObject.transform.LookAt(playerobj.transform, Vector3.up);

	}

	void OnDisable()
	{
		// StopAllCoroutines cancels any pending hideBullet, so bullets in flight are not reset.
		StopCoroutine ("hideBullet");
		StopAllCoroutines ();
	}


	void OnDestroy()
	{

		StopCoroutine ("hideBullet");
		StopAllCoroutines ();

	}
}
