/*
 * Shows and hides the game-end widgets held by the Objects singleton. Start hides them; Play shows
 * the match score, score, status, best score and the main, rematch and leaderboard buttons and
 * hides RightButton; CloseUI hides the same set plus the rewarded-ad button. Both disable every
 * button in Btns before switching, and only Play enables them again afterwards. The Q and A keys
 * call Play and CloseUI from Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndTweenController : SingletonComponent<GameEndTweenController>
{

    Vector3 tempVector;
    public Button[] Btns;

    void Start()
    {
        // The panel starts hidden, with Btns left disabled until Play runs.
        CloseUI();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Play();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            CloseUI();
        }
    }

    void AllButtonEnable()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].enabled = true;
        }
    }

    void AllButtonDisable()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].enabled = false;
        }
    }

    void playUIFlatSound()
    {
        if (Options.SoundEffect)
        {
            // Audios is filled by Objects.Start from the Sounds object's AudioSource components,
            // so that object needs at least 11 of them.
            Objects.Instance.Audios[10].Play();
        }
    }

    public void Play()
    {
        AllButtonDisable();

        SingletonComponent<Objects>.Instance.GameEnd_MainButton.SetActive(true);
        SingletonComponent<Objects>.Instance.GameEnd_RematchButton.SetActive(true);
        SingletonComponent<Objects>.Instance.GameEnd_LeaderboardButton.SetActive(true);

        SingletonComponent<Objects>.Instance.GameEnd_MatchScore.SetActive(true);
        SingletonComponent<Objects>.Instance.GameEnd_Score.SetActive(true);
        SingletonComponent<Objects>.Instance.GameEnd_Status.SetActive(true);
        SingletonComponent<Objects>.Instance.GameEnd_BestScore.SetActive(true);

        // Play leaves GameEnd_RewardedAdButton as it is; only CloseUI changes it here.
        SingletonComponent<Objects>.Instance.RightButton.SetActive(false);

        AllButtonEnable();
    }

    public void CloseUI()
    {
        AllButtonDisable();

        SingletonComponent<Objects>.Instance.GameEnd_MainButton.SetActive(false);
        SingletonComponent<Objects>.Instance.GameEnd_RematchButton.SetActive(false);
        SingletonComponent<Objects>.Instance.GameEnd_LeaderboardButton.SetActive(false);

        SingletonComponent<Objects>.Instance.GameEnd_MatchScore.SetActive(false);
        SingletonComponent<Objects>.Instance.GameEnd_Score.SetActive(false);
        SingletonComponent<Objects>.Instance.GameEnd_Status.SetActive(false);
        SingletonComponent<Objects>.Instance.GameEnd_BestScore.SetActive(false);
        SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(false);
    }
}
