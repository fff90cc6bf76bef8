// Stand-in for the UniWebView plug-in (a native web view over the game): no page is fetched; a load reports the page
// finished on the next frame. Its enums are the vendored src/UniWebView.cs.
using System;
using Sdk;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);

    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);

    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);

    public delegate bool ShouldCloseDelegate(UniWebView webView);

    public event PageFinishedDelegate OnPageFinished;
    public event PageErrorReceivedDelegate OnPageErrorReceived;
    public event MessageReceivedDelegate OnMessageReceived;
    public event ShouldCloseDelegate OnShouldClose;

    public Rect Frame { get; set; }

    /// <summary>
    /// Only one page is ever loaded, so there is no history to go back in.
    /// </summary>
    public bool CanGoBack
    {
        get { return false; }
    }

    /// <summary>
    /// A destroyed view reports nothing.
    /// </summary>
    public void Load(string url, bool skipEncoding = false, string readAccessURL = null)
    {
        SdkCallbacks.Post(() =>
        {
            if (this != null)
            {
                OnPageFinished?.Invoke(this, 200, url);
            }
        });
    }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None,
        float duration = 0.4f, Action completionHandler = null)
    {
        completionHandler?.Invoke();
        return true;
    }

    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None,
        float duration = 0.4f, Action completionHandler = null)
    {
        completionHandler?.Invoke();
        return true;
    }

    public void GoBack()
    {
    }

    public void CleanCache()
    {
    }
}

/// <summary>
/// A message the page sends by navigating to "scheme://path?args".
/// </summary>
public struct UniWebViewMessage
{
    public string Path { get; private set; }
}
