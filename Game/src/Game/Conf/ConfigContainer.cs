/*
 * Holds the client's configuration data. RuntimeSetup carries values decided at startup
 * (maintenance, update, free app, server list), and its setters are open only inside the assembly.
 * DefaultSetup carries Unity-serialized fallback values set in the inspector. ConfigWebApis is a
 * ScriptableObject asset that lists web modules with their paths and per-API checksum keys. The
 * lookups in RuntimeSetup and ConfigWebApis are dictionaries built lazily on first use from the
 * lists and then kept, so their data must be in place before the first query. ConfigWebApis can be
 * rebuilt only in the editor outside play mode.
 */
namespace Game.Conf
{
  public sealed class RuntimeSetup
  {
    /// <summary>
    /// Starts true, so the client counts as in maintenance until a setup step clears it.
    /// </summary>
    private bool _inMaintenanceMode = true;
    private bool _needUpdateApp = false;
    /// <summary>
    /// Starts true; the setup agent recomputes it from the bundle version.
    /// </summary>
    private bool _isFreeApp = true;
    private string _appDownloadUrl = null;
    private System.Collections.Generic.Dictionary<string, GameServer> _serverLookup = null;

    public bool InMaintenanceMode
    {
      get { return _inMaintenanceMode; }
      internal set { _inMaintenanceMode = value; }
    }

    public bool NeedUpdateApp
    {
      get { return _needUpdateApp; }
      internal set { _needUpdateApp = value; }
    }

    public bool IsFreeApp
    {
      get { return _isFreeApp; }
      internal set { _isFreeApp = value; }
    }

    public string AppDownloadUrl
    {
      get { return _appDownloadUrl; }
      internal set { _appDownloadUrl = value; }
    }

    public string ServerDefault
    {
      get;
      internal set;
    }

    public GameServer[] GameServers
    {
      get;
      internal set;
    }

    /// <summary>
    /// Built once, on first access, from GameServers keyed by Name, so GameServers must be assigned
    /// before the first lookup. Two servers with the same Name make Add throw ArgumentException.
    /// With GameServers null it stays an empty dictionary.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, GameServer> ServerLookup
    {
      get
      {
        if (_serverLookup == null)
        {
          _serverLookup = new System.Collections.Generic.Dictionary<string, GameServer>();
          if (GameServers != null)
            foreach (var serv in GameServers)
              _serverLookup.Add(serv.Name, serv);
        }

        return _serverLookup;
      }
    }

    public bool HasGameServer(string serverName)
    {
      return ServerLookup.ContainsKey(serverName);
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing, by checking HasGameServer before
    /// indexing.
    /// </summary>
    public GameServer GetGameServer(string serverName)
    {
      if (!HasGameServer(serverName))
        return null;

      return ServerLookup[serverName];
    }

    /// <summary>
    /// Same result as GetGameServer with a single lookup: TryGetValue leaves result null when the
    /// name is absent.
    /// </summary>
    private GameServer TryGetGameServer(string serverName)
    {
      GameServer result;
      ServerLookup.TryGetValue(serverName, out result);
      return result;
    }
  }

  /// <summary>
  /// Plain data for one server; Name is the key RuntimeSetup looks servers up by.
  /// </summary>
  public sealed class GameServer
  {
    public string Name;
    public int Id;
    public ServerAddress[] Addresses;
  }

  public sealed class ServerAddress
  {
    public string Host;
    public int Port;
  }

  /// <summary>
  /// Serialized by Unity so these fallbacks can be set in the inspector; the setup agent applies
  /// them when the setup is not askable.
  /// </summary>
  [System.Serializable]
  public sealed class DefaultSetup
  {
    [UnityEngine.SerializeField]
    private string _serverName;
    [UnityEngine.SerializeField]
    private bool _alwaysSelectServer;
    [UnityEngine.SerializeField]
    private string _patchName;
    [UnityEngine.SerializeField]
    private string _webUrl;
    [UnityEngine.SerializeField]
    private string _marsUrl;
    [UnityEngine.SerializeField]
    private string _facebookId;
    [UnityEngine.SerializeField]
    private string _enableList;
    [UnityEngine.SerializeField]
    private string _playerprefsOverwriteList;
    [UnityEngine.SerializeField]
    private Game.Conf.LoginType _editorLoginType;
    [UnityEngine.SerializeField]
    private string _editorLoginUsername;
    [UnityEngine.SerializeField]
    private string _editorLoginPassword;

    public string ServerName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }

    public bool AlwaysSelectServer
    {
      get { return _alwaysSelectServer; }
      // Private setter: the value comes only from serialization.
      private set { _alwaysSelectServer = value; }
    }

    public string PatchName
    {
      get { return _patchName; }
      set { _patchName = value; }
    }

    public string WebUrl
    {
      get { return _webUrl; }
      set { _webUrl = value; }
    }

    public string MarsUrl
    {
      get { return _marsUrl; }
      set { _marsUrl = value; }
    }

    public string FacebookId
    {
      get { return _facebookId; }
      set { _facebookId = value; }
    }

    public string EnableList
    {
      get { return _enableList; }
      set { _enableList = value; }
    }

    public string PPOverwriteList
    {
      get { return _playerprefsOverwriteList; }
      set { _playerprefsOverwriteList = value; }
    }

    public Game.Conf.LoginType EditorLoginType
    {
      get { return _editorLoginType; }
      set { _editorLoginType = value; }
    }

    public string EditorLoginUsername
    {
      get { return _editorLoginUsername; }
      set { _editorLoginUsername = value; }
    }

    public string EditorLoginPassword
    {
      get { return _editorLoginPassword; }
      set { _editorLoginPassword = value; }
    }
  }

  /// <summary>
  /// Asset that maps each WebModule to a URL path and each WebApiID within it to a checksum key;
  /// WebApiRoot and MarsApiRoot are filled at runtime.
  /// </summary>
  public sealed class ConfigWebApis : UnityEngine.ScriptableObject
  {
    public enum WebModule
    {
      Login    = 0,
      Billing  = 1,
      Game     = 2
    }

    /// <summary>
    /// Unity stores enum fields by their numbers, so changing a value here detaches entries already
    /// saved in the asset.
    /// </summary>
    public enum WebApiID
    {
      LoginAccCreate        = 1,
      LoginTokenCreate      = 2,
      RedeemCodeCreate      = 17,
      RedeemCodeStatus      = 18,
      RedeemCodeSubmit      = 19,
      BillingGetList        = 31,
      BillingGetGold        = 33,
      BillingPurchaseUpdate = 37,
      BillingGetMPPrepay    = 39,
      BillingGetMPReport    = 41,
      PasswordCreate        = 49,
      PasswordLogin         = 50,
      MarsTokenLogin        = 65,
      GameGetServerList     = 102,
      SendABFailed          = 104,
      TracePointerLog       = 105
    }

    [System.Serializable]
    public sealed class WebApiCnf
    {
      [UnityEngine.SerializeField]
      private WebApiID _id;
      /// <summary>
      /// Read-only in code; its value comes from the asset.
      /// </summary>
      [UnityEngine.SerializeField]
      private string _checksumKey;

      public WebApiID ID
      {
        get { return _id; }
        internal set { _id = value; }
      }

      public string ChecksumKey
      {
        get { return _checksumKey; }
      }
    }

    [System.Serializable]
    public sealed class WebModuleCnf
    {
      [UnityEngine.SerializeField]
      private WebModule _module;
      [UnityEngine.SerializeField]
      private string _path;
      [UnityEngine.SerializeField]
      private System.Collections.Generic.List<WebApiCnf> _webApiCnfs = new System.Collections.Generic.List<WebApiCnf>();

      internal WebModule Module
      {
        get { return _module; }
        set { _module = value; }
      }

      internal string Path
      {
        get { return _path; }
        set { _path = value; }
      }

      internal System.Collections.Generic.List<WebApiCnf> WebApiCnfs
      {
        get { return _webApiCnfs; }
        set { _webApiCnfs = value; }
      }
    }

    /// <summary>
    /// NonSerialized fields are assigned or rebuilt at runtime and never written into the asset.
    /// </summary>
    [System.NonSerialized]
    private string _webApiRoot;
    [System.NonSerialized]
    private string _marsApiRoot;
    [System.NonSerialized]
    private System.Collections.Generic.Dictionary<WebModule, System.Collections.Generic.Dictionary<WebApiID, string>> _apiLookup;
    [System.NonSerialized]
    private System.Collections.Generic.Dictionary<WebModule, string> _modPath;
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<WebModuleCnf> _modules = new System.Collections.Generic.List<WebModuleCnf>();

    public string WebApiRoot
    {
      get { return _webApiRoot; }
      internal set { _webApiRoot = value; }
    }

    public string MarsApiRoot
    {
      get { return _marsApiRoot; }
      internal set { _marsApiRoot = value; }
    }

    /// <summary>
    /// Built on first access: one inner dictionary per module whose WebApiCnfs list is not null,
    /// mapping ID to ChecksumKey. A repeated module, or a repeated ID within a module, makes Add
    /// throw ArgumentException. The result is cached, so later edits to _modules are not seen.
    /// </summary>
    private System.Collections.Generic.Dictionary<WebModule, System.Collections.Generic.Dictionary<WebApiID, string>> ApiLookup
    {
      get
      {
        if (_apiLookup == null)
        {
          _apiLookup = new System.Collections.Generic.Dictionary<WebModule, System.Collections.Generic.Dictionary<WebApiID, string>>();

          for (int i = 0; i < _modules.Count; ++i)
            if (_modules[i].WebApiCnfs != null)
            {
              var apis = new System.Collections.Generic.Dictionary<WebApiID, string>();

              _modules[i].WebApiCnfs.ForEach(item => apis.Add(item.ID, item.ChecksumKey));

              _apiLookup.Add(_modules[i].Module, apis);
            }
        }

        return _apiLookup;
      }
    }

    /// <summary>
    /// Editor-only, outside play mode. Rebuilds _modules with one entry per WebModule in enum
    /// order, reusing the first existing entry for each module (keeping its Path and keys) and
    /// adding empty ones for missing modules. Entries for other values, and duplicates, are
    /// dropped. Each module's API list is then reset to the fixed set below.
    /// </summary>
    public void Refresh()
    {
      if (!UnityEngine.Application.isEditor || UnityEngine.Application.isPlaying)
        return;

      // Fixed assignment of API IDs to modules; an ID not listed here is removed from the asset by
      // the next Refresh.
      var modApis = new System.Collections.Generic.Dictionary<WebModule, System.Collections.Generic.List<WebApiID>>()
      {
        { WebModule.Login, new System.Collections.Generic.List<WebApiID>() 
          { 
            WebApiID.LoginAccCreate,
            WebApiID.LoginTokenCreate,
            WebApiID.RedeemCodeCreate,
            WebApiID.RedeemCodeStatus,
            WebApiID.RedeemCodeSubmit,
            WebApiID.PasswordCreate,
            WebApiID.PasswordLogin,
            WebApiID.MarsTokenLogin
          }
        },
        { WebModule.Billing, new System.Collections.Generic.List<WebApiID>()
          {
            WebApiID.BillingGetList,
            WebApiID.BillingGetGold,
            WebApiID.BillingPurchaseUpdate,
            WebApiID.BillingGetMPPrepay,
            WebApiID.BillingGetMPReport
          }
        },
        { WebModule.Game, new System.Collections.Generic.List<WebApiID>()
          {
            WebApiID.GameGetServerList,
            WebApiID.SendABFailed,
            WebApiID.TracePointerLog
          }
        }
      };

      var mods = new System.Collections.Generic.List<WebModuleCnf>();
      
      foreach (WebModule mod in System.Enum.GetValues(typeof(WebModule)))
      {
        // Local copy captured by the Find lambda.
        var webModule   = mod;
        var curWebMod = _modules.Find(m => m.Module == webModule);
        if (curWebMod == null)
        {
          mods.Add(new WebModuleCnf() { Module = webModule });
          curWebMod = mods[mods.Count - 1];
        }
        else
          mods.Add(curWebMod);

        if (modApis.ContainsKey(webModule))
          RefreshApis(curWebMod, modApis[webModule]);
      }
      
      _modules = mods;
    }

    /// <summary>
    /// Replaces the module's API list with one entry per ID in ids, in that order. It keeps the
    /// existing WebApiCnf, and so its checksum key, where the ID already exists, and creates an
    /// empty one otherwise.
    /// </summary>
    private void RefreshApis(WebModuleCnf apis, System.Collections.Generic.List<WebApiID> ids)
    {
      if (!UnityEngine.Application.isEditor || UnityEngine.Application.isPlaying)
        return;

      var newApis = new System.Collections.Generic.List<WebApiCnf>();

      ids.ForEach(id =>
      {
        var cur = apis.WebApiCnfs.Find(item => item.ID == id);
        if (cur == null)
          newApis.Add(new WebApiCnf() { ID = id });
        else
          newApis.Add(cur);
      });

      apis.WebApiCnfs = newApis;
    }

    public void Reset()
    {
      if (!UnityEngine.Application.isEditor || UnityEngine.Application.isPlaying)
        return;

      // Clearing first means Refresh finds no existing entries, so every module and API comes back
      // with empty paths and keys.
      _modules.Clear();
      Refresh();
    }

    private bool HasApi(WebModule mod, WebApiID id)
    {
      if (ApiLookup.ContainsKey(mod))
        return ApiLookup[mod].ContainsKey(id);

      return false;
    }

    /// <summary>
    /// Returns null when the module or the ID is not in ApiLookup.
    /// </summary>
    public string GetApiChecksumKey(WebModule mod, WebApiID id)
    {
      if (HasApi(mod, id))
        return ApiLookup[mod][id];

      return null;
    }

    /// <summary>
    /// Joins WebApiRoot and the module's path with one slash between them. Root "a" or "a/" with
    /// path "login" both give "a/login", and an unknown module yields the root followed by a slash.
    /// WebApiRoot must be assigned first, since EndsWith is called on it. The module-to-path table
    /// is cached on the first call.
    /// </summary>
    public string GetApiUri(WebModule mod)
    {
      if (_modPath == null)
      {
        _modPath = new System.Collections.Generic.Dictionary<WebModule, string>();
        for (int i = 0; i < _modules.Count; ++i)
          _modPath.Add(_modules[i].Module, _modules[i].Path);
      }

      var path = _modPath.ContainsKey(mod) ? _modPath[mod] : null;

      if (WebApiRoot.EndsWith("/"))
        return string.Format("{0}{1}", WebApiRoot, path);
      else
        return string.Format("{0}/{1}", WebApiRoot, path);
    }
  }
}
