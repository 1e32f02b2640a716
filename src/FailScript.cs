using UnityEngine;

/// <summary>
/// The level-fail screen: FailClick shows its panel, and AfterWatchVideo hides it again.
/// </summary>
public class FailScript : MonoBehaviour {
	public GameObject failPanel;

	public void FailClick(){
		failPanel.SetActive (true);
	}

	public void AfterWatchVideo(){
		failPanel.SetActive (false);
	}
}
