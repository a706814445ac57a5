/*
 * Builds one-field forms for the weekly score and weekly match updates, reading each value from
 * GameUserController when called.
 */
using UnityEngine;

public static class ApiForms
{
    public static WWWForm WeeklyMatch()
    {
        WWWForm data = new WWWForm();
        data.AddField("WeeklyMatch", SingletonComponent<GameUserController>.Instance.WeeklyMatch);

        return data;
    }

    public static WWWForm WeeklyScore()
    {
        WWWForm data = new WWWForm();
        data.AddField("WeeklyScore", SingletonComponent<GameUserController>.Instance.WeeklyScore);
        return data;
    }
}
