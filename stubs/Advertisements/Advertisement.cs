// Stand-in for Unity Ads (UnityEngine.Advertisements) without a network: an ad "shown" logs its placement and ends on a
// later frame, answering Finished unless a test asked for another result through Advertisement.NextResult.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private struct Pending { public int frame; public ShowResult result; public ShowOptions options; }
        private static readonly List<Pending> pending = new List<Pending>();
        private static bool isInitialized, isShowing;

        // A reset of the engine drops the ads of the old run.
        static Advertisement()
        {
            EngineLoop.Resetting += () => { pending.Clear(); isShowing = false; };
        }

        /// <summary>Stand-in only: the result the next ad shown ends with (used once); null means Finished.</summary>
        public static ShowResult? NextResult;

        public static void Initialize(string gameId)
        {
            isInitialized = !string.IsNullOrEmpty(gameId);
            if (isInitialized) Debug.Log("[Ads] initialized " + gameId);
            else Debug.LogError("[Ads] Initialize needs a game id");
        }

        // Every placement is ready once initialized, while no other ad is showing.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = ShowResult.Failed;
            if (!isInitialized || isShowing)
                Debug.LogWarning("[Ads] placement " + (placementId ?? "default") + " is not ready");
            else
            {
                Debug.Log("[Ads] showing " + (placementId ?? "default"));
                isShowing = true;
                result = NextResult ?? ShowResult.Finished;
                NextResult = null;
            }
            pending.Add(new Pending { frame = EngineLoop.FrameCount, result = result, options = showOptions });
            EngineLoop.Tick -= Update;
            EngineLoop.Tick += Update;
        }

        // Ends the ads shown on an earlier frame and reports their results.
        private static void Update()
        {
            var due = pending.FindAll(p => p.frame < EngineLoop.FrameCount);
            if (due.Count == 0) return;
            pending.RemoveAll(p => p.frame < EngineLoop.FrameCount);
            foreach (var p in due)
            {
                if (p.result != ShowResult.Failed) isShowing = false;
                if (p.options != null && p.options.resultCallback != null) p.options.resultCallback(p.result);
            }
        }
    }
}
