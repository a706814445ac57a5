/*
 * Initializes DOTween, makes tweens ignore Time.timeScale by default, and moves this object to the
 * origin.
 */
using DG.Tweening;
using UnityEngine;

public class TweenSetup : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        DOTween.Init();
        DOTween.defaultTimeScaleIndependent = true;

        transform.DOMove(Vector3.zero, 1f);
    }
}
