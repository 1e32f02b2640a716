/*
 * Each time the object is enabled, it slides up from y equal to Screen.height to its placed
 * position over one second using iTween.MoveFrom.
 */
using UnityEngine;

public class fromdown : MonoBehaviour
{
    void OnEnable()
    {
        playAnimation();
    }
    void playAnimation()
    {
        iTween.MoveFrom(gameObject, iTween.Hash
            ("y", Screen.height,
             "time", 1f));
    }
}
