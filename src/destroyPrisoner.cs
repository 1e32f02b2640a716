using UnityEngine;

/// <summary>
/// On the escape gate, a trigger collider where the free-mode paths end: each prisoner that reaches
/// it has escaped.
/// </summary>
public class destroyPrisoner : MonoBehaviour {
	public delegate void OnEscaped(GameObject go);
	public static event OnEscaped escaped;

	void OnTriggerEnter(Collider other){
		if (escaped != null) {
			escaped (other.gameObject);
		}
	}
}
