/*
 * Plays a one-second LeanTween effect of a quick scale-up, a looping spin and an eased move to
 * world x = 2, then destroys the object.
 */
using UnityEngine;

public class Shuriken : MonoBehaviour
{

    void Start()
    {
        LeanTween.scale(gameObject, new Vector3(1,1,1), 0.15f);
		LeanTween.rotateAround(gameObject, Vector3.back, 360, 0.3f).setLoopClamp();
		LeanTween.moveX(gameObject, 2, 1f).setEase(LeanTweenType.easeOutExpo);
		Destroy(gameObject, 1f);
    }

}
