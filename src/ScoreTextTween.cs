/*
 * While enabled, loops a 2 s tween of this object's world X toward 0 with the chosen ease, killed
 * on disable.
 */
using DG.Tweening;
using UnityEngine;

public class ScoreTextTween : MonoBehaviour
{
    public GameObject fromPos;
    public Ease ease;

    Vector2 oldPos;
    Tweener tween;

    Rect fromPosRect;


    void OnEnable()
    {

        fromPosRect = fromPos.GetComponent<RectTransform>().rect;


        tween = this.transform.DOMoveX(0f, 2f).SetEase(ease).SetLoops(-1);


    }

    private void OnDisable()
    {

        tween.Kill();


    }
}
