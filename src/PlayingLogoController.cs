/*
 * Keeps at most one instance of the PlayingLogo prefab and starts bots on its right and left
 * components. Teardown stops the bots, destroys the logo and blocks respawning for one second
 * using waitSpawn. Busy stays true from the start of teardown until the next spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayingLogoController : SingletonComponent<PlayingLogoController> {

    public GameObject PlayingLogo;

    public bool Busy = false;

    public bool MainOn = false;

    private PlayingLogoRight rightPlayer;
    private PlayingLogoLeft leftPlayer;

    private GameObject logo;

    private bool waitSpawn = false;
    private bool spawned = false;

    public void SpawnLogo() {
        // spawned stops a second call from creating a duplicate before teardown clears it.
        if(!spawned) {
            spawned = true;
            logo = Instantiate(PlayingLogo);
            rightPlayer = logo.GetComponent<PlayingLogoRight>();
            leftPlayer = logo.GetComponent<PlayingLogoLeft>();

            rightPlayer.StartBot();
            leftPlayer.StartBot();

            Busy = false;
        }
    }
    public void DeSpawnLogo() {
        if(logo != null) {
            StartCoroutine(DestroyEnum());
        }
    }

    public void Restart() {
        // Does nothing unless MainOn is set and a logo with bots exists.
        if(MainOn && rightPlayer != null) {
            rightPlayer.StopBot();
            leftPlayer.StopBot();

            if(logo != null) {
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

        // Waits until the one-second hold ends, then spawns only if no logo is still there.
        if(logo == null)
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

        Destroy(logo);

        // Holds off respawning for one second after Destroy.
        yield return new WaitForSeconds(1f);

        waitSpawn = false;
    }
}
