using System;
using CommonLibrary.Http;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// Requests through CommonLibrary.Http.ApiRepository (WebManager's coroutines) against the server stand-in.
    /// </summary>
    public class ServerRequestTests : PlayerTest
    {
        /// <summary>What reached the callbacks of one request.</summary>
        private class Outcome
        {
            public bool Succeeded, Failed;
            public int Code;
            public string Message;
        }

        /// <summary>Sends a request and runs frames, as the game's frame loop would, until a callback fired.</summary>
        private static Outcome Call<T>(Action<Action<T>, Action<int, string>> send)
        {
            var outcome = new Outcome();
            send(data => outcome.Succeeded = true,
                (code, message) => { outcome.Failed = true; outcome.Code = code; outcome.Message = message; });
            for (int i = 0; i < 100 && !outcome.Succeeded && !outcome.Failed; i++)
            {
                Engine.Frame();
            }
            return outcome;
        }

        /// <summary>
        /// A server that does not answer reaches only the failed callback, as a network error with its message
        /// (the loading page then shows its retry dialog).
        /// </summary>
        [Fact]
        public void AServerThatDoesNotAnswerReachesOnlyTheFailedCallback()
        {
            ApiService.BaseUrl = "http://127.0.0.1:" + GameServer.Server.FreePort() + "/api";

            var login = Call<FishGame.Entity.GuestLoginEntity>(ApiRepository.Instance.GuestLogin);

            Assert.False(login.Succeeded);
            Assert.True(login.Failed);
            Assert.Equal(WebManager.NET_ERROR, login.Code);
            Assert.False(string.IsNullOrEmpty(login.Message));
        }
    }
}
