/*
 * Singleton exposing the three main-menu button labels to other scripts.
 */
using TMPro;
using UnityEngine;

public class UITexts : SingletonComponent<UITexts>
{
    public TextMeshProUGUI Main_OnePlayer;
    public TextMeshProUGUI Main_TwoPlayer;
    public TextMeshProUGUI Main_Challenge;
}
