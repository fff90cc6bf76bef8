using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// UI管理器: opens and closes forms by name. The names and prefab paths come from the form
    /// table UIFormsConfigInfo (a JSON file under Resources). A form is loaded once, placed under
    /// the scene's "Canvas" and named after its form name; opening it again reuses it. The manager
    /// lives in its scene (StartProject creates it) and goes with it.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        private const string UIFormsConfigInfo = "UIFormsConfigInfo";

        private static UIManager _Instance = null;

        /// <summary>form name → prefab path</summary>
        private Dictionary<string, string> _DicFormsPaths;

        /// <summary>every form loaded so far</summary>
        private Dictionary<string, BaseUIForm> _DicALLUIForms;

        /// <summary>forms shown now in Normal and HideOther mode</summary>
        private Dictionary<string, BaseUIForm> _DicCurrentShowUIForms;

        /// <summary>forms shown now in ReverseChange mode, the last opened on top</summary>
        private Stack<BaseUIForm> _StaCurrentUIForms;

        private Transform _TraCanvasTransform = null;

        public static UIManager GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("_UIManager").AddComponent<UIManager>();
            }

            return _Instance;
        }

        void Awake()
        {
            _DicALLUIForms = new Dictionary<string, BaseUIForm>();
            _DicCurrentShowUIForms = new Dictionary<string, BaseUIForm>();
            _StaCurrentUIForms = new Stack<BaseUIForm>();
            _TraCanvasTransform = GameObject.Find("Canvas").transform;
            IConfigManager configMgr = new ConfigManagerByJson(UIFormsConfigInfo);
            _DicFormsPaths = configMgr.AppSetting;
        }

        /// <summary>
        /// 显示(打开)UI窗体, by its show mode:
        /// Normal: shown beside the open forms;
        /// ReverseChange: the form on top of the stack is frozen (stays visible) and this one goes on top;
        /// HideOther: every other open form is hidden until this one closes.
        /// A form already open is left as it is.
        /// </summary>
        public void ShowUIForms(string uiFormName)
        {
            if (string.IsNullOrEmpty(uiFormName))
            {
                return;
            }

            BaseUIForm baseUIForm = LoadFormsToAllUIFormsCache(uiFormName);
            if (baseUIForm == null)
            {
                return;
            }

            switch (baseUIForm.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    LoadUIToCurrentCache(uiFormName, baseUIForm);
                    break;
                case UIFormShowMode.ReverseChange:
                    PushUIFormToStack(baseUIForm);
                    break;
                case UIFormShowMode.HideOther:
                    EnterUIFormsAndHideOther(uiFormName, baseUIForm);
                    break;
            }
        }

        /// <summary>
        /// 关闭(返回上一个)窗体:
        /// Normal: hidden;
        /// ReverseChange: the top of the stack is hidden and the form below shown again;
        /// HideOther: hidden, and the forms it hid are shown again.
        /// </summary>
        public void CloseUIForms(string uiFormName)
        {
            if (string.IsNullOrEmpty(uiFormName))
            {
                return;
            }

            BaseUIForm baseUIForm;
            _DicALLUIForms.TryGetValue(uiFormName, out baseUIForm);
            if (baseUIForm == null)
            {
                return;
            }

            switch (baseUIForm.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    ExitUIForms(uiFormName, baseUIForm);
                    break;
                case UIFormShowMode.ReverseChange:
                    PopUIForms();
                    break;
                case UIFormShowMode.HideOther:
                    ExitUIFormsAndDisplayOther(uiFormName, baseUIForm);
                    break;
            }
        }

        #region 私有方法

        /// <summary>
        /// The loaded form of this name, loading it the first time.
        /// </summary>
        private BaseUIForm LoadFormsToAllUIFormsCache(string uiFormName)
        {
            BaseUIForm baseUIResult;
            _DicALLUIForms.TryGetValue(uiFormName, out baseUIResult);
            if (baseUIResult == null)
            {
                baseUIResult = LoadUIForm(uiFormName);
            }

            return baseUIResult;
        }

        /// <summary>
        /// Instantiates the form's prefab under the Canvas, hidden, and keeps it.
        /// </summary>
        private BaseUIForm LoadUIForm(string uiFormName)
        {
            string strUIFormPaths;
            _DicFormsPaths.TryGetValue(uiFormName, out strUIFormPaths);
            if (string.IsNullOrEmpty(strUIFormPaths))
            {
                Debug.LogError("UIManager: no form named " + uiFormName + " in " + UIFormsConfigInfo);
                return null;
            }

            GameObject goCloneUIPrefabs = ResourcesMgr.GetInstance().LoadAsset(strUIFormPaths, false);
            if (goCloneUIPrefabs == null)
            {
                return null;
            }

            BaseUIForm baseUiForm = goCloneUIPrefabs.GetComponent<BaseUIForm>();
            if (baseUiForm == null)
            {
                Debug.LogError("UIManager: prefab " + strUIFormPaths + " has no BaseUIForm");
                return null;
            }

            goCloneUIPrefabs.name = uiFormName;
            goCloneUIPrefabs.transform.SetParent(_TraCanvasTransform, false);
            goCloneUIPrefabs.SetActive(false);
            _DicALLUIForms[uiFormName] = baseUiForm;
            return baseUiForm;
        }

        private void LoadUIToCurrentCache(string uiFormName, BaseUIForm baseUIForm)
        {
            if (_DicCurrentShowUIForms.ContainsKey(uiFormName))
            {
                return;
            }

            _DicCurrentShowUIForms.Add(uiFormName, baseUIForm);
            baseUIForm.Display();
        }

        private void PushUIFormToStack(BaseUIForm baseUIForm)
        {
            if (_StaCurrentUIForms.Contains(baseUIForm))
            {
                return;
            }

            if (_StaCurrentUIForms.Count > 0)
            {
                _StaCurrentUIForms.Peek().Freeze();
            }

            _StaCurrentUIForms.Push(baseUIForm);
            baseUIForm.Display();
        }

        private void ExitUIForms(string uiFormName, BaseUIForm baseUIForm)
        {
            if (!_DicCurrentShowUIForms.Remove(uiFormName))
            {
                return;
            }

            baseUIForm.Hiding();
        }

        private void PopUIForms()
        {
            if (_StaCurrentUIForms.Count == 0)
            {
                return;
            }

            _StaCurrentUIForms.Pop().Hiding();
            if (_StaCurrentUIForms.Count > 0)
            {
                _StaCurrentUIForms.Peek().Redisplay();
            }
        }

        private void EnterUIFormsAndHideOther(string uiFormName, BaseUIForm baseUIForm)
        {
            if (_DicCurrentShowUIForms.ContainsKey(uiFormName))
            {
                return;
            }

            foreach (BaseUIForm baseUI in _DicCurrentShowUIForms.Values)
            {
                baseUI.Hiding();
            }

            foreach (BaseUIForm staUI in _StaCurrentUIForms)
            {
                staUI.Hiding();
            }

            _DicCurrentShowUIForms.Add(uiFormName, baseUIForm);
            baseUIForm.Display();
        }

        private void ExitUIFormsAndDisplayOther(string uiFormName, BaseUIForm baseUIForm)
        {
            if (!_DicCurrentShowUIForms.Remove(uiFormName))
            {
                return;
            }

            baseUIForm.Hiding();
            foreach (BaseUIForm baseUI in _DicCurrentShowUIForms.Values)
            {
                baseUI.Redisplay();
            }

            foreach (BaseUIForm staUI in _StaCurrentUIForms)
            {
                staUI.Redisplay();
            }
        }

        #endregion
    }
}
