/*
 * Opens the Unity Analytics data privacy page: OpenDataPrivacyUrl fetches the URL, OpenUrl opens
 * it and sets urlOpened, and when the app regains focus afterward the opt-out status is fetched
 * once and the flag cleared.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class DataPrivacyUnityDirector : MonoBehaviour
{
    public static DataPrivacyUnityDirector Instance;

    bool urlOpened;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance != null)
        {
            Instance = null;
        }
    }

    void OnFailure(string reason)
    {
        Debug.LogWarning("Failed to get data privacy url: " + reason);
    }

    void OpenUrl(string url)
    {
        Debug.Log("Received data privacy URL: " + url);
        urlOpened = true;
        Application.OpenURL(url);
    }

    public void OpenDataPrivacyUrl()
    {
        DataPrivacy.FetchPrivacyUrl(OpenUrl, OnFailure);
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus && urlOpened)
        {
            urlOpened = false;
            DataPrivacy.FetchOptOutStatus(null);
        }
    }
}
