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
        private static int lastFrame;

        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        /// <summary>Stand-in only: the result the next ad shown ends with (used once); null means Finished.</summary>
        public static ShowResult? NextResult;

        public static void Initialize(string gameId) { Initialize(gameId, false); }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = !string.IsNullOrEmpty(gameId);
            if (isInitialized) Debug.Log("[Ads] initialized " + gameId + (testMode ? " (test mode)" : ""));
            else Debug.LogError("[Ads] Initialize needs a game id");
        }

        public static bool IsReady() { return IsReady(null); }

        // Every placement is ready once initialized, while no other ad is showing.
        public static bool IsReady(string placementId) { return isInitialized && !isShowing; }

        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            CheckReset();
            ShowResult result = ShowResult.Failed;
            if (!IsReady(placementId))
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

        // The frame count going back means the engine was reset: ads of the old run are dropped.
        private static void CheckReset()
        {
            if (EngineLoop.FrameCount < lastFrame) { pending.Clear(); isShowing = false; }
            lastFrame = EngineLoop.FrameCount;
        }

        // Ends the ads shown on an earlier frame and reports their results.
        private static void Update()
        {
            CheckReset();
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
