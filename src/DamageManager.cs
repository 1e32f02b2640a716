using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the prisoner prefab: freeModeScript hands each prisoner the kill counter.
/// </summary>
public class DamageManager : MonoBehaviour {
	public Text killedCount;
}
