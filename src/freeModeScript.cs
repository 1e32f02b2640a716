/*
 * Runs the endless free mode: it spawns prisoners along spline paths, counts escapes, and ends the
 * round with a leaderboard submission and a rewarded-video retry. Awake resets counters and starts
 * spawnPrisonerAtStart, which spawns ten prisoners and then hands over to SpawnPrisoner at
 * newDelay. Escapes arrive through destroyPrisoner.escaped and update the chance icons and
 * counter; enough escapes trigger gameFail once. A rewarded-ad event calls incentivizeUsers, which
 * restores scores, clears prisoners and restarts spawning in batches of five. Static fields carry
 * speed and delay upgrades from UpgradePrisonersSpeed into the running instance.
 */
using UnityEngine;
using SWS;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class freeModeScript : MonoBehaviour {
	public GameObject[] prefebs;
	public GameObject[] spawnPopints;
	public GameObject[] chnaces;

	public GameObject killedUi;
	public GameObject escapedUI;
	public GameObject EscapedCount;

	public Text countText;
	public Text KilledCount;

	public Text GameFailText;

	public int deadCount;

	public FailScript levelFailScript;

	public PathManager[] paths;

	public GameObject Player;
	public GameObject PrisonDestroySound;


	public GameObject ObjectiveAchievd;


	public GameObject watchVideoEasyMode;
	public GameObject watchVideoHardMode;



	/// <summary>
	/// Picks the spawn point and path round-robin with % 5, so both arrays need at least five
	/// entries.
	/// </summary>
	static int number = 0;
	static int count = 0;
	public float speed = 0.5f;
	static float newSpeed;
	public float delay = 1f;
	public float animSpeed = 2f;
	private List<GameObject> objects = new List<GameObject>();

	/// <summary>
	/// Static guard so the game-over branch in prisonDeadCount runs once; it is reset in Awake and
	/// after a rewarded video.
	/// </summary>
	static bool once = false;

	private int prisonCount = 0;
	private int escapeCount = 0;

	static int currentBestScore = 0 ;
	static bool AfterDelayCalled = false;

	private static float newDelay =0;

	/// <summary>
	/// Paired with the unsubscribe in OnDisable, so escapes are only counted while this component
	/// is enabled.
	/// </summary>
	void OnEnable()
	{
		destroyPrisoner.escaped += onEscapeTrigger;
	
	}


	/// <summary>
	/// deadCount is saved before prisonDeadCount reads it back, so the counter text shows the new
	/// value. The prisoner is removed from the list before it is destroyed.
	/// </summary>
	void onEscapeTrigger(GameObject go)
	{
		escapeCount++;

		deadCount++;
		PlayerPrefs.SetInt ("deadCount", deadCount);

		PrisonDestroySound.GetComponent<AudioSource> ().Play ();

		prisonDeadCount ();
		objects.Remove (go); 

		Destroy (go);
	}





	/// <summary>
	/// Statics outlive the scene, so they are reset here, with newSpeed and newDelay taken from the
	/// inspector values.
	/// </summary>
	void Awake()
	{
		
		escapeCount = 0;
		prisonCount = 0;
		once = false;
		newSpeed = speed;
		newDelay = delay;
		PlayerPrefs.SetInt ("deadCount", 0);

		PlayerPrefs.SetInt ("killCountInEasyMode", 0);
		PlayerPrefs.SetInt ("killCountInHardMode", 0);


		count = 0;

		ConsoliAds.Instance.LogScreen ("User playing Free Mode Started GamePlay");
		// The first 10 prisoners spawn one second apart, then spawnPrisonerAtStart hands over to
		// SpawnPrisoner at the delay interval, as lowered by any speed upgrade.
		InvokeRepeating ("spawnPrisonerAtStart", 0.1f, 1f);

		number = 0;

	
		EscapedCount.SetActive (true);

		countText.text = "0";
	
		// The callback only logs the result.
		Social.localUser.Authenticate (ProcessAuthentication);

		for (int i = 0; i < chnaces.Length; i++)
		{
			chnaces [i].SetActive (false);

		}

		killedUi.SetActive (true);
		escapedUI.SetActive (true);

	}

	// Use this for initialization
	void Start () {
		
		// Subscribed in Start and removed in OnDestroy, so rewards still arrive while the
		// component is disabled.
		ConsoliAds.onRewardedVideoAdShownEvent += incentivizeUsers;

	}




	void spawnPrisonerAtStart()
	{
		
		// count includes ticks where SpawnPrisoner skipped spawning because 13 prisoners were
		// already running.
		if (count < 10) {

			SpawnPrisoner ();

			count++;


		} else {

			CancelInvoke ("spawnPrisonerAtStart");
			CancelInvoke ("SpawnPrisoner");
			InvokeRepeating ("SpawnPrisoner", 0.1f, newDelay);


		}


	}

	void ProcessAuthentication(bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
		} else {
			
			Debug.Log ("Failed to authenticate");


		}
	}
	void spawnPrisonAfterWatchVideo()
	{

		// Same hand-over as spawnPrisonerAtStart, but after five spawns.
		if (prisonCount < 5) {

			SpawnPrisoner ();

			prisonCount++;


		} else {

			CancelInvoke ("spawnPrisonAfterWatchVideo");
			CancelInvoke ("SpawnPrisoner");
			InvokeRepeating ("SpawnPrisoner", 0.1f, newDelay);


		}


	}

	/// <summary>
	/// Destroyed prisoners compare equal to null, so the loop prunes them, stepping i back after
	/// RemoveAt so the next entry is not skipped. No prisoner is spawned once 13 are alive.
	/// </summary>
	void SpawnPrisoner()
	{

		int runningPrison = 0;
		for (int i = 0; i < objects.Count; i++) {

			if (objects [i] != null) {
				runningPrison++;

			} else {

				objects.RemoveAt (i);
				i--;
			}
		}

		Debug.Log ("objects capcity   :" + objects.Capacity);
		if (runningPrison < 13) {
			speed = newSpeed;

			// A pending delay upgrade reschedules SpawnPrisoner at the new interval, while the new
			// speed applies to this and later spawns.
			if (AfterDelayCalled == true) {
				AfterDelayCalled = false;

				ApplyNewDelay ();
			}
			// number 7 gives spawn point 2 and path 2.
			GameObject prisoner = Instantiate (prefebs[Random.Range(0,prefebs.Length)], spawnPopints[number % 5].transform.position, spawnPopints[number%5].transform.rotation);
		
			prisoner.GetComponent<splineMove> ().SetPath(paths[number % 5]);
			prisoner.GetComponent<splineMove> ().enabled = true;
			prisoner.GetComponent<splineMove> ().speed = speed;
			prisoner.GetComponent<Animation> () ["run"].speed = animSpeed;
			prisoner.GetComponent<Animation> ().Play ("run");
			Debug.Log ("animation playes here ");
			prisoner.GetComponent<DamageManager>().killedCount = KilledCount ;
			number++;



			objects.Add (prisoner);

		} else {
			
			Debug.Log ("Running Prison Count is :" + runningPrison);
		}
	}


	/// <summary>
	/// Lights one chance icon per escape and shows the saved dead count. With three icons, escapes
	/// 1 and 2 light icons up to that count, and escape 3 lights all of them and runs the game-over
	/// branch once. With more than three icons, the game-over branch waits until escapeCount
	/// reaches the icon count.
	/// </summary>
	public void prisonDeadCount()
	{
		int savedDeadCount = PlayerPrefs.GetInt ("deadCount", 0);

		if (escapeCount == 2) {
			chnaces [0].SetActive (true);
			chnaces [1].SetActive (true);

		}

		int currentLevelNumber = PlayerPrefs.GetInt ("levelNumber", 1);

		if (escapeCount > 0)
		{
			if (escapeCount < chnaces.Length) 
			{
				for (int i = 0; i < escapeCount; i++) 
				{

					chnaces [i].SetActive (true);

				}

			}
			else if(escapeCount >= 3) 
			{
				for (int i = 0; i < chnaces.Length; i++) 
				{

					chnaces [i].SetActive (true);

				}
				if (!once)
				{

					// Level numbers 21 and 22 select the easy and hard leaderboards; other levels
					// submit nothing.
					if (currentLevelNumber == 21) 
					{
						int killedPrison = PlayerPrefs.GetInt ("killCountInEasyMode", 0);
						GoogleGameCenter.SubmitScore (GoogleGameCenter.leaderboard_most_kills__easy_mode, killedPrison);

						Debug.Log ("Your Score In Easy Mode is : " + killedPrison);


					}

					if (currentLevelNumber == 22)
				   {
						int killedPrison = PlayerPrefs.GetInt ("killCountInHardMode", 0);
						GoogleGameCenter.SubmitScore (GoogleGameCenter.leaderboard_most_kills__hard_mode, killedPrison);

						Debug.Log ("Your Score In Hard Mode is : " + killedPrison);
					}

					once = true;

					// Spawning stops and gameFail runs before every live prisoner is paused in
					// place.
					CancelInvoke("SpawnPrisoner");
					gameFail ();

					GameObject prisoner = null;
					for (int i = 0; i < objects.Count; i++) 
					{
						prisoner = objects [i];
						if (prisoner != null) 
						{
							prisoner.GetComponent<splineMove> ().Pause ();

						}
					}
					print ("fail is calling from here ");
				}
			}


		}


			countText.text = savedDeadCount.ToString();
		


		if (savedDeadCount == 2) {
			chnaces [0].SetActive (true);
			chnaces [1].SetActive (true);

		} 



	}



	 void numberOfPrisonsEscaped(int i)
	{
		// Only the value 2 does anything: it hides the third chance icon.
		if (i == 2) {
			chnaces [2].SetActive (false);
			print ("making it faLSE in ");
		}
	}

	/// <summary>
	/// Speed is raised while still below 1.2, so it can pass that limit: 1.1 plus 0.3 gives 1.4.
	/// The delay drops one second while above 1.5: from 3.5 it goes to 2.5, then 1.5, then stops.
	/// The new delay takes effect at the next spawn, through AfterDelayCalled.
	/// </summary>
	public static void UpgradePrisonersSpeed(float val)
	{
		if (newSpeed < 1.2f) {
			newSpeed += val;

		}
		if (newDelay > 1.5f) {
			newDelay--;
			AfterDelayCalled = true;
		} 
	}



	void ApplyNewDelay()
	{
		AfterDelayCalled = false;

		CancelInvoke("SpawnPrisoner");
		InvokeRepeating("SpawnPrisoner", 0.01f,newDelay);
	}
	/// <summary>
	/// Shows the video button that matches the level and sets the result text by comparing the kill
	/// count with the top leaderboard score. On levels other than 21 and 22 the kill count stays 0.
	/// The count is kept in currentBestScore so a rewarded retry can restore it.
	/// </summary>
	void gameFail()
	{
		int killCount = 0;
		int currentLevelNumber = PlayerPrefs.GetInt ("levelNumber", 1);

		if (currentLevelNumber == 21)
		{
			killCount = PlayerPrefs.GetInt ("killCountInEasyMode", 0);

			watchVideoEasyMode.SetActive (true);
			watchVideoHardMode.SetActive (false);
		}

		else if (currentLevelNumber == 22)
		{
			killCount = PlayerPrefs.GetInt ("killCountInHardMode", 0);
			watchVideoEasyMode.SetActive (false);
			watchVideoHardMode.SetActive (true);
		}


		if(killCount > GoogleGameCenter.topScoreInfo.score)
		{

			GameFailText.text = "Congratulations you are now World's No. 1 Sniper. Keep your place by playing regularly.!";
		}

		else
		{
			ObjectiveAchievd.SetActive (false);

			GameFailText.text = "Oh! You failed to complete your sniper shooting task, Better Luck Next Time ! Keep Trying.";
		}

		currentBestScore = killCount;


		levelFailScript.FailClick ();
	}


	/// <summary>
	/// Writes the kept score to both mode keys, clears the once guard, hides the third chance icon,
	/// destroys all prisoners (pruned at the next spawn), then spawns five prisoners 2 s apart
	/// before normal spawning resumes. escapeCount is not reset, so the next escape again reaches
	/// the game-over branch.
	/// </summary>
	public void incentivizeUsers()
	{
		PlayerPrefs.SetInt ("killCountInEasyMode", currentBestScore);

		PlayerPrefs.SetInt ("killCountInHardMode", currentBestScore);
		levelFailScript.AfterWatchVideo ();
		once = false;

		numberOfPrisonsEscaped (2);
		GameObject prisoner = null;
		prisonCount = 0;
		for (int i = 0; i < objects.Count; i++) 
		{
			prisoner = objects [i];
			if (prisoner != null) 
			{
				Destroy (prisoner);

			}
		}


		InvokeRepeating ("spawnPrisonAfterWatchVideo", 0.0f, 2f);

	}

	/// <summary>
	/// The reward comes back through onRewardedVideoAdShownEvent, which calls incentivizeUsers.
	/// </summary>
	public void watchVideo()
	{
		ConsoliAds.Instance.LogScreen ("Video Ad Shown !!!");

		ConsoliGSSUtills.showAd (Consoli.AdNetIndex.chartboost);
	}

	void OnDisable()
	{

		destroyPrisoner.escaped -= onEscapeTrigger;

		CancelInvoke ("SpawnPrisoner");
	}

	void OnDestroy()
	{
		ConsoliAds.onRewardedVideoAdShownEvent -= incentivizeUsers;
	}
}
