using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, as a device runs one game: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FishGame.Tests
{
    /// <summary>A test run as the program runs: the server stand-in in process, a fresh data folder, the player's start.</summary>
    public abstract class PlayerTest : IDisposable
    {
        protected readonly GameServer.Server Server;
        protected readonly string DataDir;
        protected Player.Game Game;

        protected PlayerTest()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "fishgame-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataDir);
            Server = new GameServer.Server(GameServer.Server.FreePort());
            Server.Start();
        }

        /// <summary>Starts (or restarts) the game, keeping PlayerPrefs as a new start of the app would.</summary>
        protected Player.Game Start()
        {
            Game = new Player.Game(Server.BaseUrl);
            return Game;
        }

        protected void Run(params string[] commands)
        {
            foreach (var c in commands) Game.Command(c);
        }

        protected string Screen { get { return Game.Show(); } }

        /// <summary>First start, guest login, loading: ends in the main scene.</summary>
        protected void StartAsGuest()
        {
            Start();
            Run("tap GuestLoginBtn", "wait 5");
            Assert.Equal("Scenes/MainScene", Game.Scene);
        }

        protected string[] Lines()
        {
            return Screen.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }

        /// <summary>The text an object shows, null when it is not on the screen.</summary>
        protected string TextOf(string name)
        {
            var line = Lines().FirstOrDefault(l => l.Trim().StartsWith(name + ": "));
            return line == null ? null : line.Trim().Substring(name.Length + 2);
        }

        protected bool Shows(string name)
        {
            return Lines().Any(l => l.Trim() == name || l.Trim().StartsWith(name + ":") || l.Trim().StartsWith(name + " ("));
        }

        /// <summary>A toast on the screen with this message.</summary>
        protected bool Toasted(string message)
        {
            return Screen.Replace("\r", "").Contains("text: " + message);
        }

        /// <summary>The levels shown on the pool's fish, in screen order.</summary>
        protected List<string> PoolLevels()
        {
            var lines = Lines();
            int i = Array.FindIndex(lines, l => l.Trim() == "FishTiles");
            int depth = lines[i].Length - lines[i].TrimStart().Length;
            var levels = new List<string>();
            for (i++; i < lines.Length && lines[i].Length - lines[i].TrimStart().Length > depth; i++)
            {
                if (lines[i].Trim().StartsWith("TextLevel: ")) levels.Add(lines[i].Trim().Substring("TextLevel: ".Length));
            }
            return levels;
        }

        /// <summary>A reward the game books with the server (as the bubble fish does, type 20).</summary>
        protected void GiveDiamonds(int diamonds, int type = 20)
        {
            CommonLibrary.Http.ApiRepository.Instance.ClaimDiamondsReward(type, diamonds, s => { }, (c, m) => { });
            Run("wait 0.1");
        }

        protected bool ServerSaw(string path)
        {
            return Server.Requests.Any(r => r.Path.EndsWith(path));
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            Server.Dispose();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
