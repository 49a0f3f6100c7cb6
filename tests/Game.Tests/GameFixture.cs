using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Fresh engine, singletons and data folder for each test; the menu scene on demand.</summary>
    public static class GameFixture
    {
        public static string Fresh()
        {
            // ManagerAds lives across scenes and stays in its room: leave it while the old game is there to hear it
            // (a frame delivers that and any ad still showing), then, like a new process, take a new play service
            GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom();
            EngineLoop.Step(0.02f);
            typeof(GooglePlayGames.PlayGamesPlatform).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            EngineLoop.Reset();
            var dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
            ResetStatics();
            return dir;
        }

        /// <summary>Forgets every singleton instance and the menu's first-enter flag, as a new process would.</summary>
        public static void ResetStatics()
        {
            var game = typeof(GameSceneStart).Assembly;
            foreach (var t in game.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.IsAbstract))
                foreach (var open in new[] { "Assets.Sources.Core.Infrastructure.Singleton`1", "Assets.Sources.Core.Infrastructure.SingletonGetMono`1" })
                {
                    try
                    {
                        var closed = game.GetType(open).MakeGenericType(t);
                        closed.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
                    }
                    catch (ArgumentException) { }
                }
            typeof(MenuSceneStart).GetField("firstEnter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        }

        public static void StartMenu()
        {
            EngineLoop.LoadFirstScene();
            EngineLoop.Run(1f);
        }

        /// <summary>A fresh game past the cover: the car screen.</summary>
        public static void CarScreen()
        {
            Fresh();
            StartMenu();
            Click("btn_Play");
        }

        /// <summary>Clicks the n-th (from 1) active button of that name, then lets half a second pass.</summary>
        public static void Click(string name, int n = 1)
        {
            var go = Find(name, n);
            Assert(go != null, "no active object " + name);
            UnityEngine.EventSystems.PointerInput.Click(go);
            EngineLoop.Run(0.5f);
        }

        /// <summary>The n-th (from 1) active object of that name, leaving out the item templates in CacheUIItem.</summary>
        public static GameObject Find(string name, int n = 1)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(g => g.name == name && g.activeInHierarchy && !IsUnder(g.transform, "CacheUIItem"))
                .Skip(n - 1).FirstOrDefault();
        }

        static bool IsUnder(Transform t, string name)
        {
            for (; t != null; t = t.parent) if (t.name == name) return true;
            return false;
        }

        static void Assert(bool ok, string message) { if (!ok) throw new InvalidOperationException(message); }
    }
}
