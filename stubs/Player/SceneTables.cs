// Stand-in for the game's Unity scenes: each scene is a short table of the root objects that the scripts
// look up (by field, name, tag or child index) with their scripts, and no more. Art is blank.
using System;
using cn.sharesdk.unity3d;
using FishGame;
using FishGame.UI.Page;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTables
    {
        public static void Build(string name)
        {
            switch (name)
            {
                case Game.FirstScene:
                    StartScene();
                    break;
                case "Scenes/MainScene":
                    MainScene();
                    break;
                case "Scenes/EatFishScene":
                    EatFishScene();
                    break;
                default:
                    throw new ArgumentException("no scene " + name);
            }
        }

        /// <summary>A UI object of the scene; a placeholder, so missing parts answer blank.</summary>
        internal static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = Engine.SceneObject(name, parent == null ? null : parent.transform, true);
            go.SetActive(active);
            return go;
        }

        internal static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        /// <summary>A button wired, as the inspector would, to a handler.</summary>
        internal static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
        {
            var b = Obj<Button>(name, parent, active);
            b.onClick.AddListener(onClick);
            return b;
        }

        internal static GameObject MainCamera()
        {
            var cam = Engine.SceneObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<AudioSource>();
            return cam;
        }

        /// <summary>The first scene: GameStartManager shows the login page or, with a stored login, the loading page.</summary>
        private static void StartScene()
        {
            MainCamera().AddComponent<ShareSDK>();
            var canvas = Obj<Canvas>("Canvas").gameObject;
            var manager = Obj<GameStartManager>("GameStartManager", canvas);
            manager.mainBg = Obj<Image>("Bg", canvas);

            var loading = Obj<LoadingPageUIForm>("LoadingPage", canvas, false);
            loading.progressBar = Obj<Image>("ProgressBar", loading.gameObject);
            loading.progressBar.fillAmount = 0;
            loading.HttpErrorDialog = Obj("HttpErrorDialog", loading.gameObject, false);
            Btn("RetryBtn", loading.HttpErrorDialog, loading.RequestLocalConfigInfo);

            var login = Obj<LoginPageUIForm>("LoginPage", canvas, false);
            login.loadingPage = loading.gameObject;
            login.InviteCodeDialog = Obj("InviteCodeDialog", login.gameObject, false);
            login.loadingDialog = Obj("LoadingDialog", login.gameObject, false);
            Btn("WeChatLoginBtn", login.gameObject, login.LoginWithWeChat);
            Btn("GuestLoginBtn", login.gameObject, login.LoginWithGuest);

            manager.LoadingPage = loading.gameObject;
            manager.LoginPage = login.gameObject;
            manager.LoginPagePhoneVersion = Obj<LoadingPageUIFormPhoneVersion>("LoginPagePhoneVersion", canvas).gameObject;
        }
    }
}
