/*
 * Rotates the object on each physics step using its starting Euler angles, with only the z term
 * (angle plus 250) scaled by the step time. The object is destroyed 0.7 seconds after Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public class StarScript : MonoBehaviour {

    private Quaternion rotation;

    void Start()
    {
        rotation = gameObject.GetComponent<Transform>().rotation;
        StartCoroutine(waittodelete());
    }
    
    void FixedUpdate()
    {
        transform.Rotate(rotation.eulerAngles.x, rotation.eulerAngles.y, (rotation.eulerAngles.z + 250) * Time.deltaTime);
    }

    private IEnumerator waittodelete()
    {
        yield return new WaitForSeconds(0.7f);
        DestroyImmediate(gameObject);
    }
}
