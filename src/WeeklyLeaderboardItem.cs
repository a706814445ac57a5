/*
 * Opens the weekly leaderboard detail panel for one row. ShowInfo hides the info title, stores a
 * LeaderInfoUsed flag in PlayerPrefs the first time, and, when UserInfo is set, fills the panel's
 * name, score, match and country texts from it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WeeklyLeaderboardItem : MonoBehaviour
{
    public TextMeshProUGUI InfoText;

    public void ShowInfo()
    {
        SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardInFoTitle.SetActive(false);
        if (DataIO.ReadDataStr("LeaderInfoUsed") != "true")
        {
            // Saved at once so the flag outlasts the session; later calls skip the write.
            DataIO.AddStr("LeaderInfoUsed", "true");
            DataIO.DataSave();
        }
        if (UserInfo != null)
        {
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardUserMoreInfoPanel.SetActive(true);
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboard_MoreInfoUserName.text = UserInfo.UserName;
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboard_MoreInfoScore.text = "Weekly Score: " + UserInfo.WeeklyScore.ToString();
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboard_MoreInfoMatch.text = "Weekly Match: " + UserInfo.WeeklyMatch.ToString();
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboard_MoreInfoCountry.text = UserInfo.Country;
        }
    }

    /// <summary>
    /// When this is null, ShowInfo still hides the title but leaves the panel closed.
    /// </summary>
    public UserLider UserInfo;
}
