/*
 * Plays a loading bar while the main page data is fetched, then loads the main scene. A two-second
 * fill tween to 1 starts in Awake, and its update handler pauses it and requests the main page
 * info once the fill reaches 0.6 while isCheck is set. On success the info is saved as JSON, and
 * one second later ShowWord clears isCheck and resumes the tween. The tween's completion calls
 * SaveIsEatFishIntent(true) and loads Scenes/MainScene. On failure the error dialog is shown and
 * the bar stays paused.
 */
using CommonLibrary.Http;
using CommonLibrary.Utils;
using DG.Tweening;
using FishGame.Entity;
using FishGame.UI;
using SUIFW;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class LoadingPageBackToMainUIForm : BaseUIForm
    {
        public Image progressBar;
        public GameObject HttpErrorDialog;
        private Tweener progressTweener;
        public Image mainBg;
        private bool isCheck = true;

        void Awake()
        {
            Sprite spr = ResourcesMgr.GetInstance().LoadResource<Sprite>(ScreenUtils.IsXScreen() ? "UI/Sprite/bg_login_xx" : "UI/Sprite/bg_login");
            mainBg.sprite = spr;
            StartLoading();
        }

        private void ShowWord()
        {
            isCheck = false;
            progressTweener.Play();
        }


        private void StartLoading()
        {
            if (progressTweener == null)
            {
                progressTweener = progressBar.DOFillAmount(1, 2f);
                progressTweener.OnUpdate(() =>
                {
                    // Pausing stops further updates, so the request is sent once per pause; if
                    // isCheck were still set after resuming, the bar, already past 0.6, would
                    // pause again at once.
                    if (isCheck && progressBar.fillAmount >= 0.6f)
                    {
                        progressTweener.Pause();
                        RequestMainPageInfo();
                    }
                });
                progressTweener.OnComplete(() =>
                {
                    PlayerPrefsUtils.SaveIsEatFishIntent(true);
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Scenes/MainScene");
                });
            }
        }

        public void RequestMainPageInfo()
        {
            // The stored info is cleared first, so a failed request leaves no earlier copy under
            // that key.
            PlayerPrefsUtils.ClearWithKey("mainPageInfo");
            ApiRepository.Instance.MainPageInfo((mainPageInfoEntity) =>
            {
                PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(mainPageInfoEntity));
                Invoke(nameof(ShowWord),1f);
            }, (code, msg) =>
            {
                ShowHttpErrorDialog();
            });
        }

        private void ShowHttpErrorDialog()
        {
            HttpErrorDialog.SetActive(true);
        }

        private void DismissHttpErrorDialog()
        {
            HttpErrorDialog.SetActive(false);
        }
    }
}
