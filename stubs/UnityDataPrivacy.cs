// Stand-in for the Unity Analytics data privacy web service.
using System;

namespace UnityEngine.Analytics
{
    public static class DataPrivacy
    {
        public static void FetchPrivacyUrl(Action<string> success, Action<string> failure)
        {
            // Unity fetches this online; this stub reads the environment.
            string url = Environment.GetEnvironmentVariable("DATA_PRIVACY_URL");
            if (string.IsNullOrEmpty(url)) failure?.Invoke("DATA_PRIVACY_URL is not set");
            else success?.Invoke(url);
        }

        public static void FetchOptOutStatus(Action<bool> optOutAction)
        {
            optOutAction?.Invoke(false);
        }
    }
}
