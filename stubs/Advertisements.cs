// Stand-in for Unity's ad service (UnityEngine.Advertisements): no video plays here. Show answers its callback at
// once with `result`, which the host may set (Finished unless set).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
