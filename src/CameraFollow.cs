/*
 * Makes the camera chase a target, letterboxes the viewport to a 1280 by 1920 design aspect, zooms
 * the field of view with DOTween and switches the background between two colors. ZoomInOut tweens
 * to 60 over one second. When that tween completes, the camera waits 0.3 seconds and tweens back
 * to 95. StopZoomTween kills whichever tween is current and snaps the field of view to 95.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CameraFollow : SingletonComponent<CameraFollow>
{
    private float jumpIter = 9.5f;
    public float interpVelocity;
    public float minDistance;
    public float followDistance;
    public GameObject target;
    public Vector3 offset;
    Vector3 targetPos;

    public float time = 1.5f;

    Color blueColor;
    Color yellowColor;

    Camera camera;
    int cameraTweenId1;
    int cameraTweenId2;
    Tweener tween;



    // Use this for initialization
    void Start()
    {
        blueColor = new Color32(0, 219, 255, 255);
        yellowColor = new Color32(252, 199, 0, 255);
        calculateSize();
        targetPos = transform.position;
        // Sets the global time scale, so all scaled time in the game runs at this factor.
        Time.timeScale = time;
        camera = gameObject.GetComponent<Camera>();
    }

    void FixedUpdate()
    {

        if (target)
        {
            Vector3 posNoZ = transform.position;
            // Taking the target's z makes the chase direction lie in x and y only.
            posNoZ.z = target.transform.position.z;

            Vector3 targetDirection = (target.transform.position - posNoZ);

            interpVelocity = targetDirection.magnitude * 10f;

            // Example: with a target 2 units away, interpVelocity is 20, so a 0.02 s step moves
            // targetPos 0.4 units toward the target before the quarter-way lerp.
            targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);

            transform.position = Vector3.Lerp(transform.position, targetPos + offset, 0.25f);
        }
    }

    void calculateSize()
    {

        // Example: a 1080 by 1920 screen gives 0.84375 over 1.0, so the viewport height is
        // 0.84375. On 1080 by 2400 the height is 0.675.
        float widthRatio = Screen.width / 1280f;
        float heightRatio = Screen.height / 1920f;
        Camera.main.rect = new Rect(0f, 0f, 1, widthRatio / heightRatio);
    }

    public void ZoomInOut()
    {
            tween = transform.GetComponent<Camera>().DOFieldOfView(60, 1).SetEase(Ease.InSine).OnComplete(onComp);
    }

    public void onComp()
    {
        StartCoroutine(camOutEnum());
    }

    public void StopZoomTween()
    {
        if(tween != null)
        {
            tween.Kill();
        }
        Camera.main.fieldOfView = 95;
    }

    public void ChangeColor(CameraColor clr)
    {
        if (clr == CameraColor.yellow)
        {
            camera.backgroundColor = yellowColor;
        }
        else
        {
            camera.backgroundColor = blueColor;
        }
    }

    IEnumerator camOutEnum()
    {
        yield return new WaitForSeconds(0.3f);
        tween = transform.GetComponent<Camera>().DOFieldOfView(95, 1).SetEase(Ease.InSine);
    }

}
