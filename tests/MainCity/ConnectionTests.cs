/*
 * Covers two ways the client leaves its connection. In the first, s.f_server drops the socket
 * while the login reply is held back. The test then accepts the reconnect, checks the new
 * LoginGame and answers it by hand, and the client must resume in the city with its gold and
 * buttons working. In the second, a ForcedLogout line must end in the login scene with the city
 * gone.
 */
using UnityEngine;
using Xunit;

namespace Tests.MainCity
{
    public class ConnectionTests
    {
        // the server drops the connection: the client reconnects, logs in again and resumes in the city
        [Fact]
        public void ADroppedConnectionResumesInTheCity()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // LoginGame is held back before the drop, so the reconnect's login gets no
                // automatic reply and the test can check it and answer with ResumeGame itself.
                s.f_server.Unanswer("LoginGame");
                s.f_server.Drop();
                s.Pump(() => GameObject.Find("UIRootMainline/DisConnectionPromptWnd") != null);
                // s.Step is passed to Accept, so the client keeps running frames while the server
                // takes the new connection.
                s.f_server.Accept(s.Step);
                object[] login = s.Expect("LoginGame").Value;
                Assert.Equal("tester", login[1]);
                // On this reconnect the second-to-last login argument is false.
                Assert.Equal(false, login[login.Length - 2]);
                s.f_server.SendLine("ResumeGame ok");
                // After ResumeGame the client asks GetFinishLevel, with ResumeGame as its first
                // argument.
                Assert.Equal("ResumeGame", s.Expect("GetFinishLevel").Value[0]);
                Assert.Null(GameObject.Find("DisConnectionPromptWnd"));
                s.f_server.SendLine("ReturnFinishLevel \"\" ResumeGame");
                s.Wait(1f);
                Assert.Null(GameObject.Find("DisConnectionPromptWnd"));
                // Gold reads 120,000 and the gold buy button still sends PrepareBuyGold, so the
                // city is usable after the resume.
                Assert.Equal("120,000", Session.Label("PlayerInfo/Gold/Label"));
                s.Click("PlayerInfo/Gold/BuyBtn");
                s.Expect("PrepareBuyGold");
            });
        }

        // ForcedLogout: two seconds later the client drops its connection and shows the login screen
        [Fact]
        public void ForcedLogoutGoesBackToTheLoginScreen()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("ForcedLogout 帐号在别处登录");
                // Pumped until the login scene is loaded and its server label shows the
                // current-server prefix.
                s.Pump(() => Application.loadedLevelName == "loginScene" && GameObject.Find("Down/CurrentServer") != null && Session.Label("Down/CurrentServer").StartsWith("当前服："));
                Assert.Null(GameObject.Find("mainline"));
            });
        }
    }
}
