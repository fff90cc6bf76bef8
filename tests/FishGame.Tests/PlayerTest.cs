using System;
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
