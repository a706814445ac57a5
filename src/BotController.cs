/*
 * Drives the left control of Controller for a bot using two coroutines, each of which restarts
 * itself. BotJump1 checks the public Pressing flag every 0.4 seconds, and BotJump2 runs a fixed
 * cycle of press, wait, then release. The two share the jump1C and jump2C flags, so each one holds
 * back the other. Presses and releases only go through while Controller.ReadyButton is true.
 */
using System.Collections;
using UnityEngine;

public class BotController : SingletonComponent<BotController>
{
    public bool Pressing;
    public Transform BotHead;

    IEnumerator jump1, jump2;

    bool globalJump, globalSit, jump1C, jump2C, botStart;
    void Start()
    {
        jump1 = BotJump1();
        jump2 = BotJump2();

        globalJump = true;
        globalSit = true;
        jump1C = true;
    }

    void Update()
    {

    }

    public void StartBot()
    {
        // Starts new enumerators rather than the stored jump1 and jump2.
        StartCoroutine(BotJump1());
        StartCoroutine(BotJump2());
    }

    public void StopBot()
    {
        StopCoroutine(jump1);
        StopCoroutine(jump2);
        // Also ends the coroutines that each loop started for itself, which the stored enumerators
        // do not reference.
        StopAllCoroutines();
    }

    void Jump()
    {
        if (SingletonComponent<Controller>.Instance.ReadyButton)
        {
            SingletonComponent<Controller>.Instance.LeftPress();
        }
    }

    void Sit()
    {
        if (SingletonComponent<Controller>.Instance.ReadyButton)
        {
            SingletonComponent<Controller>.Instance.LeftRelease();
        }
    }

    IEnumerator BotJump1()
    {
        yield return new WaitForSeconds(0.4f);
        if (Pressing)
        {
            // Setting jump2C stops BotJump2 from making its own jump and sit.
            jump2C = true;
            Jump();
        }
        else
        {
            jump2C = false;
            // jump1C is true while BotJump2 runs its cycle, so releasing is left to that cycle.
            if (!jump1C)
            {
                Sit();
            }

        }
        StartCoroutine(BotJump1());
    }

    IEnumerator BotJump2()
    {
        // Set at the start of each cycle and cleared near the end, which blocks BotJump1's release
        // for most of the cycle.
        jump1C = true;
        if (!jump2C)
        {
            Jump();
            yield return new WaitForSeconds(0.8f);
        }

        // jump2C is checked again after the 0.8-second wait, so a Pressing change during that wait
        // can skip the sit. A full cycle with jump2C false lasts 0.8 + 0.8 + 0.5 = 2.1 seconds;
        // with it true, the cycle lasts 0.5 seconds.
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
