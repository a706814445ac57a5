/*
 * Spins a UI element endlessly while enabled. OnEnable starts a linear DOTween rotation to 180 or
 * -180 degrees on Z over 2 s, looping forever, with the sign chosen by Direction; OnDisable kills
 * the tween and puts back the rotation captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ScoreStarTween : MonoBehaviour
{
    [SerializeField]
    private TweenType Direction;

    private Tweener tween;
    private Quaternion rot;

    IEnumerator Start()
    {
        rot = transform.GetComponent<RectTransform>().rotation;
        yield return new WaitForSeconds(0.1f);
    }

    void OnEnable()
    {
        if (Direction == TweenType.Right)
        {
            tween = transform.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 180), 2f).SetEase(Ease.Linear).SetLoops(-1);
        }
        else
        {
            tween = transform.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -180), 2f).SetEase(Ease.Linear).SetLoops(-1);
        }
    }

    private void OnDisable()
    {
        if (tween != null)
        {
            tween.Kill();
        }
        // Restoring rot means every re-enable starts spinning from the same angle.
        transform.GetComponent<RectTransform>().rotation = rot;
    }

    enum TweenType
    {
        Right, Left
    }
}
