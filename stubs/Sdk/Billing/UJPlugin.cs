// Stand-in for UserJoy's UJPlugin (not the real plug-in): it opens the MyCard store and the
// purchase report pages in a UniWebView stand-in and prints them. No payment is made through it:
// the store page can only be looked at and closed (back key), which runs the close callbacks.
using System;
using UnityEngine;

public class UJPlugin
{
    public static bool TestMode;
    public static bool DebugMsg;

    private static UJPlugin _instance;

    public static UJPlugin Instance
    {
        get
        {
            if (_instance == null)
                _instance = new UJPlugin();
            return _instance;
        }
    }

    private UJPlugin()
    {
        Login_UJMPStore = new UJMPStoreLogin(this);
    }

    /// <summary>The MyCard store's sign-in page.</summary>
    public UJMPStoreLogin Login_UJMPStore { get; private set; }

    /// <summary>Runs when a web view starts loading: the view and the address.</summary>
    public Action<UniWebView, string> webViewLoadBeginAction;

    /// <summary>Runs when a web view opened by RunWebView closes.</summary>
    public Action cb;

    /// <summary>Opens url in a new web view; onLoadComplete hears how the load went.</summary>
    public void RunWebView(string url, Action<UniWebView, bool, string> onLoadComplete)
    {
        Open(url, onLoadComplete, () =>
        {
            if (cb != null)
                cb();
        });
    }

    internal UniWebView Open(string url, Action<UniWebView, bool, string> onLoadComplete, Action onClosed)
    {
        if (DebugMsg)
            Debug.Log("[UJPlugin] open " + url + (TestMode ? " (test mode)" : string.Empty));

        GameObject go = new GameObject("UJPluginWebView");
        UnityEngine.Object.DontDestroyOnLoad(go);
        UniWebView webView = go.AddComponent<UniWebView>();
        webView.OnLoadComplete += (view, success, errorMessage) =>
        {
            if (onLoadComplete != null)
                onLoadComplete(view, success, errorMessage);
        };
        webView.OnWebViewShouldClose += view =>
        {
            if (onClosed != null)
                onClosed();
            UnityEngine.Object.Destroy(go);
            return true;
        };

        if (webViewLoadBeginAction != null)
            webViewLoadBeginAction(webView, url);
        webView.Load(url);
        return webView;
    }
}

public class UJMPStoreLogin
{
    private readonly UJPlugin _plugin;

    internal UJMPStoreLogin(UJPlugin plugin)
    {
        _plugin = plugin;
    }

    /// <summary>Opens the store at url and shows it once loaded; onClose runs when it closes.</summary>
    public void toLogin(string url, Action onClose)
    {
        Debug.Log("[UJPlugin] MyCard store " + url + (UJPlugin.TestMode ? " (test mode)" : string.Empty) + ": nothing is paid here");
        _plugin.Open(url, (view, success, errorMessage) =>
        {
            if (success)
                view.Show(false);
            else
            {
                // A store page that cannot load is closed at once, so the game gets its close call.
                Debug.LogWarning("[UJPlugin] store page failed: " + errorMessage);
                view.PressBack();
            }
        }, onClose);
    }
}
