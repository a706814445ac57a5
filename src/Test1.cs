/*
 * Test behaviour that makes the Arm body dynamic, runs the game at 1.5× time scale and starts a
 * coroutine that prints once per second. Holding E pushes Leftbody right on each physics step, Y
 * restarts the coroutine and X stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test1 : MonoBehaviour
{
    public GameObject Rightbody;
    public GameObject Leftbody;

    private bool LeftWind;
    IEnumerator cor;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Arm").GetComponent<Rigidbody2D>().isKinematic = false;
        Time.timeScale = 1.5f;
        cor = enu();
        StartCoroutine(cor);
    }

    // Update is called once per frame

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            LeftWind = true;
        }
        else if(Input.GetKeyUp(KeyCode.E))
        {
            LeftWind = false;
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            StopCoroutine(cor);
            // Restarts the same iterator object instead of a new one from enu().
            StartCoroutine(cor);
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            StopCoroutine(cor);
        }
    }
    void FixedUpdate()
    {
        if(LeftWind)
        {
            Leftbody.GetComponent<Rigidbody2D>().velocity += new Vector2(10, 0);
        }
    }
    IEnumerator enu()
    {
        while (true)
        {
            print("selam");
            // WaitForSeconds uses scaled time, so at 1.5× this is about 0.67 real seconds.
            yield return new WaitForSeconds(1);
        }
    }
}
