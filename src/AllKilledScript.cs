using UnityEngine;

/// <summary>
/// Ends the assault round: followtest sends AssaultGameFail when the player's health is gone.
/// </summary>
public class AllKilledScript : MonoBehaviour {
	public FailScript levelFailScript;

	// The statics outlive the scene, so each new round starts with the game not over.
	void Awake(){
		arbazstaticclass.assaultmodeGameOver = false;
	}

	public void AssaultGameFail(){
		arbazstaticclass.assaultmodeGameOver = true;
		levelFailScript.FailClick ();
	}
}
