/*
 * Sends one "GameEnd" analytics event per call. The single property is keyed by the game mode's
 * label, with the won result as its value.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticController : SingletonComponent<AnalyticController>
{
    public void GameEnd(Status.Game GameType, bool challenge, bool won)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();

        string gameType = "";

        // Only Singleplayer looks at challenge; for example, Singleplayer with challenge true and
        // won false sends {"Challenge": false}, and any other mode sends "Two Player".
        if (GameType == Status.Game.Singleplayer)
        {
            if (challenge)
            {
                gameType = "Challenge";
            }
            else
            {
                gameType = "One Player";
            }
        }
        else
        {
            gameType = "Two Player";
        }
        eventProperties.Add(gameType, won);
        Analytics.CustomEvent("GameEnd", eventProperties);
    }
}
