/*
 * Reacts to this boot touching an object tagged Ground: with Logo set it restarts the playing
 * logo, otherwise ground contact does nothing.
 */
using UnityEngine;

public class Boot : MonoBehaviour
{

    public bool Logo;
    public Player player;
    public RightPlayer RPlayer;
    public LeftPlayer LPlayer;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            if (Logo)
            {
                // Busy goes up first so the logo bots' Jump and Sit stop writing Press during the
                // restart.
                SingletonComponent<PlayingLogoController>.Instance.Busy = true;
                SingletonComponent<PlayingLogoController>.Instance.Restart();
            }

        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {

        }
    }
}
