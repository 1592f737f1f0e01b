// Stand-in for the UniWebView plug-in (no web engine): a component that keeps what it is given
// (url, insets, toolbar), "loads" a page by checking its address and answering OnLoadComplete on a
// later frame, and prints what would be shown. The page's own messages (uniwebview://path?...)
// and the device back key are the two ways it hears back: ReceiveMessage and Escape.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None = 0,
    Top,
    Left,
    Bottom,
    Right
}

public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    public override string ToString()
    {
        return string.Format("top {0}, left {1}, bottom {2}, right {3}", top, left, bottom, right);
    }
}

/// <summary>A message a page sends by navigating to "uniwebview://path?key=value".</summary>
public class UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage)
    {
        string rest = rawMessage ?? string.Empty;
        int schemeEnd = rest.IndexOf("://", StringComparison.Ordinal);
        if (schemeEnd >= 0)
            rest = rest.Substring(schemeEnd + 3);
        int query = rest.IndexOf('?');
        path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest).TrimEnd('/');
    }

    public string path { get; private set; }
}

public static class UniWebViewHelper
{
    public static int screenWidth
    {
        get { return Screen.width; }
    }

    public static int screenHeight
    {
        get { return Screen.height; }
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public UniWebViewEdgeInsets insets;

    private bool _loadPending;
    private bool _shown;
    private bool _toolBarShown;

    /// <summary>The address last given to Load.</summary>
    public string url { get; set; }

    /// <summary>The address of the page loaded now, empty before a load completes.</summary>
    public string currentUrl { get; private set; }

    public void Load(string aUrl)
    {
        url = aUrl;
        _loadPending = true;
    }

    private void Update()
    {
        if (_loadPending)
        {
            _loadPending = false;
            Uri uri;
            bool valid = Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFile);
            if (valid)
                currentUrl = url;
            Debug.Log("[UniWebView] load " + url + (valid ? "" : ": not a web address"));
            if (OnLoadComplete != null)
                OnLoadComplete(this, valid, valid ? null : "invalid url: " + url);
        }

        if (_shown && Input.GetKeyDown(KeyCode.Escape))
            PressBack();
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        _shown = true;
        Debug.Log(string.Format("[UniWebView] shows {0} ({1}{2})", currentUrl, insets, _toolBarShown ? ", toolbar" : ""));
        SdkMessages.Post(finishAction, duration);
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        _shown = false;
        Debug.Log("[UniWebView] hides " + currentUrl);
        SdkMessages.Post(finishAction, duration);
    }

    public void ShowToolBar(bool animate)
    {
        _toolBarShown = true;
    }

    /// <summary>The page navigated to a "uniwebview://..." address.</summary>
    public void ReceiveMessage(string rawMessage)
    {
        if (OnReceivedMessage != null)
            OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
    }

    /// <summary>The device back key (or the toolbar's Done): the view closes unless a handler says no.</summary>
    public void PressBack()
    {
        bool close = true;
        if (OnWebViewShouldClose != null)
            close = OnWebViewShouldClose(this);
        if (close)
        {
            _shown = false;
            Debug.Log("[UniWebView] closed " + currentUrl);
            Destroy(this);
        }
    }
}
