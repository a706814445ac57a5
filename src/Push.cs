/*
 * Declares a MonoBehaviour that holds one private static string, extraMessage.
 */
using UnityEngine;
using UnityEngine.UI;


public class Push : MonoBehaviour
{

    private static string extraMessage;

}
