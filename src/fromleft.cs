/*
 * At Start only, it slides in from x 0 to its placed position over one second.
 */
using UnityEngine;

public class fromleft : MonoBehaviour
{
    void Start()
    {
        playAnimation();
    }
    void playAnimation()
    {
        iTween.MoveFrom(gameObject, iTween.Hash
            ("x", 0f,
             "time", 1f));
    }
}
