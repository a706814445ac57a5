/*
 * Sets the z rotation on each physics step from a counter that grows by 10 per step, multiplied by
 * the step time.
 */
using UnityEngine;

public class SunStar : MonoBehaviour
{

    Quaternion rotation;
    int a = 1;
    // Use this for initialization
    void Start()
    {
        rotation = gameObject.GetComponent<Transform>().rotation;
    }

    void FixedUpdate()
    {
        a += 10;
        transform.localRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z + (a * Time.deltaTime));
    }
}
