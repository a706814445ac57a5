/*
 * Handles the left player's head hitting an object tagged Ground. In a match it spawns a HeadStar
 * copy when ReadyGame is set and credits the right side; in logo mode it restarts the playing
 * logo.
 */
using UnityEngine;

public class LeftHead : MonoBehaviour
{
    public bool Logo;

    private void OnCollisionEnter2D(Collision2D col)
    {

        if (col.gameObject.tag == "Ground")
        {
            if (!Logo)
            {

                if (SingletonComponent<Controller>.Instance.ReadyGame)
                {
                    GameObject starParticle = Instantiate(SingletonComponent<Objects>.Instance.HeadStar, this.gameObject.GetComponent<Transform>().position, Quaternion.identity);
                    starParticle.SetActive(true);
                }
                // RightScores runs even when ReadyGame is false; only the particle depends on it.
                SingletonComponent<Controller>.Instance.RightScores();
            }

            else
            {
                SingletonComponent<PlayingLogoController>.Instance.Busy = true;
                SingletonComponent<PlayingLogoController>.Instance.Restart();
            }
        }
    }
}
