using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayingLogoController : SingletonComponent<PlayingLogoController> {

    public GameObject PlayingLogo;

    public bool Busy = false;

    public bool MainOn = false;

    private PlayingLogoRight rightPlayer;
    private PlayingLogoLeft leftPlayer;

    private GameObject g;

    private bool waitSpawn = false;
    private bool spawned = false;

    public void SpawnLogo() {
        if(!spawned) {
            spawned = true;
            g = Instantiate(PlayingLogo);
            rightPlayer = g.GetComponent<PlayingLogoRight>();
            leftPlayer = g.GetComponent<PlayingLogoLeft>();

            rightPlayer.StartBot();
            leftPlayer.StartBot();

            Busy = false;
        }
    }
    public void DeSpawnLogo() {
        if(g != null) {
            StartCoroutine(DestroyEnum());
        }
    }

    public void Restart() {
        if(MainOn && rightPlayer != null) {
            rightPlayer.StopBot();
            leftPlayer.StopBot();

            if(g != null) {
                StartCoroutine(DestroyEnum());
            }

            StartCoroutine(SpawnEnum());
        }
    }

	void Update () {
        
    }

    IEnumerator SpawnEnum() {
        while(waitSpawn)
            yield return null;

        if(g == null)
            SpawnLogo();
    }

    IEnumerator DestroyEnum() {
        Busy = true;

        rightPlayer.StopBot();
        leftPlayer.StopBot();

        rightPlayer = null;
        leftPlayer = null;

        waitSpawn = true;
        spawned = false;

        Destroy(g);

        yield return new WaitForSeconds(1f);

        waitSpawn = false;
    }
}
