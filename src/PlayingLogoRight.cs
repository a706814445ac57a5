/*
 * Plays RightPlayer as a bot in the logo scene by setting its Press field from two coroutines that
 * restart themselves. BotJump1 polls Pressing every 0.4 s: while set it presses and raises jump2C,
 * which makes BotJump2 skip its moves; otherwise it clears jump2C and sits only when jump1C is
 * false. BotJump2 jumps for 0.8 s and sits for 0.8 s while jump2C is clear, then waits 0.5 s. Jump
 * and Sit change nothing while PlayingLogoController.Busy is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayingLogoRight : MonoBehaviour
{

    public RightPlayer PlayerScript;
    public GameObject Arm;

    public bool Pressing;

    public Transform BotHead;

    IEnumerator jump1;
    IEnumerator jump2;

    bool globalJump;
    bool globalSit;

    bool jump1C;
    bool jump2C;

    bool botStart;
    // Use this for initialization
    void Start()
    {
        // These stored enumerators are never started; StartBot runs fresh instances, so StopBot
        // depends on StopAllCoroutines to halt them.
        jump1 = BotJump1();
        jump2 = BotJump2();

        globalJump = true;
        globalSit = true;

        jump1C = true;

        BotHead.GetComponent<RightHead>().Logo = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartBot()
    {
        Arm.GetComponent<Rigidbody2D>().isKinematic = false;
        StartCoroutine(BotJump1());
        StartCoroutine(BotJump2());
    }

    public void StopBot()
    {
        StopCoroutine(jump1);
        StopCoroutine(jump2);
        StopAllCoroutines();
    }

    void Jump()
    {
        if (!SingletonComponent<PlayingLogoController>.Instance.Busy)
        {
            PlayerScript.Press = 1;
        }
    }

    void Sit()
    {
        if (!SingletonComponent<PlayingLogoController>.Instance.Busy)
        {
            PlayerScript.Press = 0;
        }
    }

    IEnumerator BotJump1()
    {
        yield return new WaitForSeconds(0.4f);

        if (Pressing)
        {
            jump2C = true;
            Jump();
        }
        else
        {
            jump2C = false;
            if (!jump1C)
            {
                Sit();
            }
        }

        StartCoroutine(BotJump1());
    }

    IEnumerator BotJump2()
    {
        jump1C = true;

        if (!jump2C)
        {
            Jump();
            yield return new WaitForSeconds(0.8f);
        }
        if (!jump2C)
        {
            Sit();
            yield return new WaitForSeconds(0.8f);
        }
        yield return new WaitForSeconds(0.5f);

        jump1C = false;

        StartCoroutine(BotJump2());
    }
}
