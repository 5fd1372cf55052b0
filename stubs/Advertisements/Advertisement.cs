// Stand-in for Unity Ads: an ad service that is initialized and ready, and whose shown ad reports
// Finished. Tests change that through the settable statics isInitialized, Ready and Result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized = true;
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady()
        {
            return Ready;
        }

        public static bool IsReady(string placementId)
        {
            return Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback?.Invoke(Result);
        }
    }
}
