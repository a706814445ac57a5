/*
 * Asks Unity Analytics DataPrivacy for the data privacy page URL and opens it, logging a warning
 * if the fetch fails.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class OptOutHandler : MonoBehaviour
{
    private static void OnFailure(string reason)
    {
        Debug.LogWarning(string.Format("Failed to get data privacy page URL: {0}", reason));
    }

    private void OnURLReceived(string url)
    {
        Application.OpenURL(url);
    }

    public void OpenDataURL()
    {
        DataPrivacy.FetchPrivacyUrl(OnURLReceived, OnFailure);
    }
}
