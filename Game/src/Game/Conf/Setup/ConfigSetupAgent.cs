/*
 * Runs the client's startup setup as a singleton. RequestInfo returns a managed async request and
 * starts a coroutine that first settles versions and endpoints, then fetches the game server list.
 * LoadVersion either copies the inspector defaults, when the setup is not askable, or asks each
 * configured URI for the server version and compares it with the bundle version. It then writes
 * the resulting endpoints, patch paths, flags and maintenance state into RuntimeSetup,
 * ConfigWebApis, ConfigPatch and GameRuntime. Failures travel as ConfigSetupAgentException values
 * and reach the caller through ConfigSetupAgentRequest.Done. While a request is pending, later
 * calls share it.
 */
using System.Collections;

namespace Game.Conf.Setup
{
  public sealed class ConfigSetupAgent : Game.Core.Common.SingletonBase<ConfigSetupAgent>
  {
    private ConfigSetupAgentRequest _infoReq;

    /// <summary>
    /// Fetched from ConfigManager on every access rather than stored.
    /// </summary>
    private ConfigSetup ConfigSetup
    {
      get { return Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<ConfigSetup>(); }
    }

    /// <summary>
    /// True when the setup is not askable; LoadVersion then applies DefaultSetup values without
    /// contacting any server.
    /// </summary>
    public bool IsUseDefaultSetting()
    {
      return !ConfigSetup.Askable;
    }

    public bool IsAlwaysSelectServer()
    {
      return ConfigSetup.Default.AlwaysSelectServer;
    }

    public void SetDefaultServerName(string val)
    {
      ConfigSetup.Default.ServerName = val;
      TitanUtil.Log.Info("setup Default server default: '{0}'", val);
    }

    public string GetDefaultServerName()
    {
      return ConfigSetup.Default.ServerName;
    }

    private void SetRuntimeServers(Game.Conf.GameServer[] servers)
    {
      ConfigSetup.Runtime.GameServers = servers;
    }

    public Game.Conf.GameServer[] GetRuntimeServers()
    {
      return ConfigSetup.Runtime.GameServers;
    }

    private void SetRuntimeServerDefault(string val)
    {
      ConfigSetup.Runtime.ServerDefault = val;
      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "setup runtime server default: '{0}'", val);
    }

    private void SetRuntimeInMaintenanceMode(bool val)
    {
      ConfigSetup.Runtime.InMaintenanceMode = val;
    }

    private void SetRuntimeNeedUpdateApp(bool val)
    {
      ConfigSetup.Runtime.NeedUpdateApp = val;
    }

    /// <summary>
    /// The app stays free unless the bundle version parses and its second number is a defined
    /// BuildPlatform equal to AndroidPay or IosPay. An invalid version or an undefined platform
    /// leaves it free.
    /// </summary>
    private void SetRuntimeIsFreeApp()
    {
      bool isFree = true;

      var configGeneral = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<Game.Core.Conf.ConfigGeneral>();
      if (VersionInfo.IsValid(configGeneral.bundleVersion))
      {
        VersionInfo clientVersion = new VersionInfo(configGeneral.bundleVersion);

        if (System.Enum.IsDefined(typeof(Game.Common.BuildPlatform), clientVersion.appType))
        {
          switch ((Game.Common.BuildPlatform)clientVersion.appType)
          {
            case Game.Common.BuildPlatform.AndroidPay:
            case Game.Common.BuildPlatform.IosPay:
              isFree = false;
              break;

            default:
              break;
          }
        }
      }

      ConfigSetup.Runtime.IsFreeApp = isFree;
    }

    private void SetRuntimeAppDownloadUrl(string val)
    {
      ConfigSetup.Runtime.AppDownloadUrl = val;
      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "setup runtime app download: '{0}'", val);
    }

    /// <summary>
    /// Does nothing unless the server enabled it and a login account is stored. It then activates
    /// the child named Camera under the scene object TitanConsole, if that object exists.
    /// </summary>
    private void SetTitanConsole(bool bEnableSetting)
    {
      if (!bEnableSetting)
        return;

      string account = Game.Core.Common.ClientPrefs.LoginAcc;
      if (string.IsNullOrEmpty(account))
      {
        TitanUtil.Log.Warn("didn't have account, don't set from server.");
        return;
      }

      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "enable TitanConsole.");

      UnityEngine.GameObject os = UnityEngine.GameObject.Find("TitanConsole");
      UnityEngine.GameObject oschild = null;
      if (os != null) {
       oschild = os.transform.FindChild("Camera").gameObject;
      }
      bool existoc = oschild != null;
      if (existoc)
        oschild.SetActive(true);
    }

    /// <summary>
    /// Logs the login and billing URIs that GetApiUri builds from this new root.
    /// </summary>
    private void SetWebApiUriRoot(string val)
    {
      var apis = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<ConfigWebApis>();

      apis.WebApiRoot = val;
      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "setup api login: '{0}'", apis.GetApiUri(ConfigWebApis.WebModule.Login));
      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "setup api billing: '{0}'", apis.GetApiUri(ConfigWebApis.WebModule.Billing));
    }

    /// <summary>
    /// The same value goes to both ConfigWebApis and GameRuntime.
    /// </summary>
    private void SetMarsApiUriRoot(string val)
    {
      var apis = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<ConfigWebApis>();
      apis.MarsApiRoot = val;
      Game.Core.Common.GameRuntime.MarsUrl = val;
    }

    private void SetFacebookId(string fbid)
    {
      Game.Core.Common.GameRuntime.FacebookId = fbid;

      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "set fbid : " + fbid);
    }

    private void SetForceEnableTracePointer(bool value_)
    {
        Game.Core.Common.GameRuntime.ForceEnableTracePointer = value_;
    }

    private void SetForceDisableTracePointer(bool value_)
    {
        Game.Core.Common.GameRuntime.ForceDisableTracePointer = value_;
    }

    /// <summary>
    /// Picks the patch root by load mode. When loading from the patch server, it is the Host of the
    /// ConfigPatch entry named patchName; otherwise, with LoadFromAbd, it is a file URL to the
    /// assetbundle folder under Application.dataPath. Every other case, including an empty or
    /// unknown patchName, yields an empty string.
    /// </summary>
    private string GetPatchRootFromConfigPatch(string patchName)
    {
      var cPat = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<Game.Core.Conf.ConfigPatch>();
      string val = string.Empty;

      if (Game.Core.Common.GameRuntime.LoadAssetBundleFromPatchServer)
      {
        if (!string.IsNullOrEmpty(patchName))
        {
          Game.Core.Conf.PatchServer pat = cPat[patchName];
          if (pat != null)
            val = pat.Host;
        }
      }
      else
      {
        if (!Game.Core.Common.GameRuntime.LoadAssetBundleFromPatchServer)
        {
          if (Game.Core.Common.GameRuntime.LoadFromAbd)
          {
            val = string.Format("file://{0}/Game/assetbundle/", UnityEngine.Application.dataPath);
          }
        }
      }

      return val;
    }

    /// <summary>
    /// Returns the sub-folder appended to the patch root. Local bundles loaded through LoadFromAbd
    /// use ConfigResource.BundleVersionPath; otherwise the folder is derived from the bundle
    /// version.
    /// </summary>
    private string GetPatchBundleFolder()
    {
      if (!Game.Core.Common.GameRuntime.LoadAssetBundleFromPatchServer)
      {
        if (Game.Core.Common.GameRuntime.LoadFromAbd)
        {
          var cProj = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<Game.Core.Conf.ConfigResource>();
          if (cProj != null)
          {
            return cProj.BundleVersionPath;
          }
          else
            return null;
        }
      }

      var confGeneral = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<Game.Core.Conf.ConfigGeneral>();
      if (!VersionInfo.IsValid(confGeneral.bundleVersion))
        return null;

      VersionInfo clientVersion = new VersionInfo(confGeneral.bundleVersion);

      // Null when the first version number is not a defined BuildNationality.
      if(!System.Enum.IsDefined(typeof(Game.Common.BuildNationality), clientVersion.country) || !System.Enum.IsDefined(typeof(Game.Common.BuildPlatform), clientVersion.appType) && clientVersion.appType > 200 && clientVersion.appType < 100) {
        return null;
      }
      
      Game.Common.BuildPlatform attr = (Game.Common.BuildPlatform)clientVersion.appType;
      
      // Every platform other than IosFree and IosPay uses the Android head. The result is the
      // nationality name and head, lower-cased: nationality N with IosPay gives "n.ios".
      Game.Common.AssetBundlePathHead head = Game.Common.AssetBundlePathHead.Android;
      if (attr == Game.Common.BuildPlatform.IosFree || attr == Game.Common.BuildPlatform.IosPay)
        head = Game.Common.AssetBundlePathHead.Ios;

      return string.Format("{0}.{1}", (Game.Common.BuildNationality)clientVersion.country, head).ToLower();
    }

    /// <summary>
    /// Appends a trailing slash to the folder when needed and joins it to the root: root "r/" with
    /// folder "a.android" gives "r/a.android/". A null or empty folder leaves the bundle path equal
    /// to the root. The same string is stored in ConfigPatch and AssetBundlePath.Host.
    /// </summary>
    private void SetPatchRoot(string val)
    {
      var cPat = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<Game.Core.Conf.ConfigPatch>();

      var reduceFolder = GetPatchBundleFolder();

      if (!string.IsNullOrEmpty(reduceFolder))
      {
        if (!reduceFolder.EndsWith("/"))
        {
          reduceFolder += "/";
        }
      }
        
      cPat.PatchRoot = val;
      cPat.PatchBundlePath = Game.Core.Asset.AssetBundlePath.Host = val + reduceFolder;

      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "setup patch root: '{0}'", val);
      Game.Core.Util.DebugTracer.Debug(Game.Core.Util.DebugTracer.KEY_INFO, "setup patch bundle path: '{0}'", Game.Core.Asset.AssetBundlePath.Host);
    }

    /// <summary>
    /// While a request is pending, returns that same object instead of starting a second coroutine.
    /// The callback sets IsFreeApp, completes the request with the error or null, and clears
    /// _infoReq so the next call starts fresh.
    /// </summary>
    public ConfigSetupAgentRequest RequestInfo()
    {
      if (_infoReq != null)
        return _infoReq;

      var res = Game.Core.Common.SingletonBase<Game.Core.Async.AsyncOpManager>.Instance.CreateManagedAsyncOp<ConfigSetupAgentRequest>(120f);
      
      _infoReq = res;

      var cb = new System.Action<ConfigSetupAgentException>((ex) =>
      {
        SetRuntimeIsFreeApp();
        _infoReq.Done(ex);
        _infoReq = null;
      });

      StartCoroutine(LoadRequestInfo(cb));
      
      return res;
    }

    /// <summary>
    /// Steps LoadVersion by hand, one frame per step, and keeps its last yielded value as the
    /// outcome.
    /// </summary>
    private IEnumerator LoadRequestInfo(System.Action<ConfigSetupAgentException> cb)
    {
      object rs = null;
      var co = LoadVersion();
      while (co.MoveNext())
      {
        rs = co.Current;

        yield return null;
      }

      // Only a value whose runtime type is exactly ConfigSetupAgentException counts as failure and
      // skips the server list; null or any other value continues.
      if (rs != null &&
          rs.GetType() == typeof(ConfigSetupAgentException))
      {
        ConfigSetupAgentException err = (ConfigSetupAgentException)rs;
        // For error 20 the hex prefix is cut from the message. No 20 formats as "(0x0014) ", so a
        // message holding that text loses those nine characters.
        if (err.No == 20)
        {
          string info = err.Message.Replace(string.Format("(0x{0:X4}) ", err.No), string.Empty);
          rs = new ConfigSetupAgentException(err.No, info);
        }

        cb(rs as ConfigSetupAgentException);
        
        yield break;
      }

      GetServerListReq serReq = WebGameApis.SendGetServers();

      while (!serReq.IsDone)
      {
        yield return null;
      }

      // Servers are stored even when the request failed, replacing any earlier list.
      SetRuntimeServers(serReq.GameServers);
      if (serReq.Error != null)
      {
        string info = string.Empty;
        if (serReq.Error.No == 20)
        {
          // Error 20 from the server list also puts the client into maintenance mode, as it does
          // in LoadVersion.
          SetRuntimeInMaintenanceMode(true);
          info = serReq.Error.Message.Replace(string.Format("(0x{0:X4}) ", serReq.Error.No), string.Empty);
        }
        else
        {
          info = serReq.Error.Message;
        }

        ConfigSetupAgentException ex_ = new ConfigSetupAgentException(serReq.Error.No, info);
        cb(ex_);
      }
      else
      {
        cb(null);
      }
    }

    /// <summary>
    /// Parses a version "a.b.c" of three digit runs into country, appType and code: "3.21.140"
    /// gives country 3, appType 21, code 140 and key "3.21.140". An invalid string leaves the
    /// numbers at 0 and key null.
    /// </summary>
    private class VersionInfo
    {
      public VersionInfo(string str)
      {
        if (string.IsNullOrEmpty(str) || !IsValid(str))
          return;

        int[] ps = Split(str);

        if(ps != null)
        {
          country = ps[0];
          appType = ps[1];
          code = ps[2];

          key = string.Format("{0}.{1}.{2}", country, appType, code);
        }
      }

      public int country
      {
        get;
        private set;
      }

      public int appType
      {
        get;
        private set;
      }

      public int code
      {
        get;
        private set;
      }

      public string key
      {
        get;
        private set;
      }

      public static bool IsValid(string str)
      {
          return !string.IsNullOrEmpty(str) &&
                  System.Text.RegularExpressions.Regex.IsMatch(str, @"^\d+\.\d+\.\d+$");
      }

      /// <summary>
      /// Collects each digit run in order. A run too large for int makes Convert.ToInt32 throw
      /// OverflowException, since IsValid does not bound its length.
      /// </summary>
      public int[] Split(string str)
      {
        if (!IsValid(str))
          return null;

        var values = new System.Collections.Generic.List<int>();

        for (var m = System.Text.RegularExpressions.Regex.Match(str, @"\d+"); m.Success; m = m.NextMatch())
          values.Add(System.Convert.ToInt32(m.Value));

        return values.ToArray();
      }
    }

    /// <summary>
    /// Sets runtime state. On failure, its last yielded value is a ConfigSetupAgentException;
    /// waiting steps yield null.
    /// </summary>
    private IEnumerator LoadVersion()
    {
      // Non-askable setup clears the maintenance and update flags and takes every endpoint and
      // list from DefaultSetup, with both trace-pointer overrides switched off.
      if (!ConfigSetup.Askable)
      {
        SetRuntimeInMaintenanceMode(false);

        SetRuntimeNeedUpdateApp(false);
        SetRuntimeServerDefault(ConfigSetup.Default.ServerName);
        
        SetWebApiUriRoot(ConfigSetup.Default.WebUrl);
        SetMarsApiUriRoot(ConfigSetup.Default.MarsUrl);
        SetFacebookId(ConfigSetup.Default.FacebookId);
        SetForceEnableTracePointer(false);
        SetForceDisableTracePointer(false);
        Game.Core.Common.GameRuntime.SetEnableList(ConfigSetup.Default.EnableList);
        Game.Core.Util.PlayerPrefsOverwriter.SetPlayerprefsOverwriteData(ConfigSetup.Default.PPOverwriteList);


        SetPatchRoot(GetPatchRootFromConfigPatch(ConfigSetup.Default.PatchName));

        yield break;
      }

      var uris = ConfigSetup.AskUris;  
      // Ending without an exception lets LoadRequestInfo go on to fetch servers, with runtime
      // state left as it was.
      if (uris == null || uris.Length == 0)
        yield break;

      var confGeneral = Game.Core.Common.SingletonBase<Game.Core.Conf.ConfigManager>.Instance.GetConfig<Game.Core.Conf.ConfigGeneral>();
      if (!VersionInfo.IsValid(confGeneral.bundleVersion))
      {
        // Error 35 carries the unparsable bundle version as its message.
        yield return new ConfigSetupAgentException(35, string.Format("{0}", confGeneral.bundleVersion));
        yield break;
      }

      VersionInfo clientVersion = new VersionInfo(confGeneral.bundleVersion);
      // Collects the client key and each server key seen, for the message of errors 36 and 33.
      string errorMsg = string.Format("[Client]: {0}", clientVersion.key);
      
      // URIs are tried in order. Any request error ends the check at once; the next URI is tried
      // only when that server's code is higher than the client's.
      for (int i = 0; i < uris.Length; ++i)
      {
        var versionReq = Game.Core.Common.SingletonBase<Game.Core.Async.AsyncOpManager>.Instance.CreateManagedAsyncOp<WebGameApiVersionReq>(120f);

        versionReq.Execute(new object[] { uris[i], clientVersion.key });

        while (!versionReq.IsDone)
        {
          yield return null;
        }

        // Error 20 sets maintenance mode, 34 passes the request's own error object on, and any
        // other error is converted first.
        if (versionReq.Error != null)
        {
          if (versionReq.Error.No == 20)
          {
            SetRuntimeInMaintenanceMode(true);
            yield return new ConfigSetupAgentException(versionReq.Error.No, versionReq.Error.Message);
            yield break;
          }
          else if (versionReq.Error.No == 34)
          {
            yield return versionReq.Error;
            yield break;
          }
          else
          {
            yield return versionReq.ConvertException();
            yield break;
          }
        }

        // Only the third number, code, is compared; the server version's country and appType are
        // not used here.
        VersionInfo serverVersion = new VersionInfo(versionReq.Version);
        errorMsg += string.Format("\n[Server]: {0}", serverVersion.key);

        // Example: client code 5 against server 4 with DownwardCapatible true is a compatible
        // newer client; with it false, error 36 follows below.
        bool newClientCapatible = (clientVersion.code > serverVersion.code) && versionReq.DownwardCapatible;

        // Client code 5 against server 7 marks an app update as needed and, because neither branch
        // below applies, moves on to the next URI.
        bool needUpdateApp = clientVersion.code < serverVersion.code;
        SetRuntimeNeedUpdateApp(needUpdateApp);

        SetRuntimeAppDownloadUrl(versionReq.App);

        SetRuntimeInMaintenanceMode(false);

        Game.Core.Common.GameRuntime.GetNewApp = versionReq.GetNewApp;
        
        if (clientVersion.code > serverVersion.code)
        {
          if (!versionReq.DownwardCapatible)
          {
            yield return new ConfigSetupAgentException(36, errorMsg);
            yield break;
          }
        }

        // Equal codes, or a compatible newer client: apply every endpoint and switch from this
        // reply, then stop.
        if (newClientCapatible || clientVersion.code == serverVersion.code)
        {
          SetRuntimeServerDefault(versionReq.Server);

          SetWebApiUriRoot(versionReq.Web);
          SetMarsApiUriRoot(versionReq.Mars);
          SetFacebookId(versionReq.FacebookId);

          SetPatchRoot(versionReq.Patch);

          SetForceEnableTracePointer(versionReq.ForceEnableTracePointer);
          SetForceDisableTracePointer(versionReq.ForceDisableTracePointer);

          Game.Core.Common.GameRuntime.DisableSomeThing = versionReq.Disabled;
          Game.Core.Common.GameRuntime.SetEnableList(versionReq.EnableList);
          Game.Core.Util.PlayerPrefsOverwriter.SetPlayerprefsOverwriteData(versionReq.PPOverwriteList);

          SetTitanConsole(versionReq.TitanConsole);

          if (clientVersion.code < serverVersion.code)
            TitanUtil.Log.Info("now: " + clientVersion.code + " need: " + serverVersion.code);
          if (newClientCapatible)
            TitanUtil.Log.Warn("client: " + clientVersion.code + " server: " + serverVersion.code + ", disable new feature!");
          yield break;
        }
      }

      // Reached only when every URI answered with a higher code than the client's, for example
      // client 5 against servers 7 and 8; the message lists all the keys.
      yield return new ConfigSetupAgentException(33, errorMsg);
    }
  }

  /// <summary>
  /// Async op handed to callers of RequestInfo. Its Error is the exception passed to Done, or else
  /// one built from the base op's internal error.
  /// </summary>
  public class ConfigSetupAgentRequest : Game.Core.Async.AsyncOpBase
  {
    private ConfigSetupAgentException _exception;

    public ConfigSetupAgentRequest(ulong id, float timeout)
      : base(id, timeout)
    {
      _exception = null;
    }

    /// <summary>
    /// Converts InternalError once and caches it: a process timeout becomes RequestTimeout, and
    /// anything else becomes InternalError with the error's text. An exception passed to Done takes
    /// precedence, because _exception is then already set.
    /// </summary>
    private ConfigSetupAgentException ConfigSetupAgentException
    {
      get
      {
        if (_exception == null && InternalError != null)
        {
          switch (InternalError.No)
          {
            case (int)Game.Core.Async.AsyncOpError.ProcTimeout:
              _exception = new ConfigSetupAgentException(ConfigSetupAgentException.ExceptionID.RequestTimeout);
              break;

            default:
              _exception = new ConfigSetupAgentException(ConfigSetupAgentException.ExceptionID.InternalError, InternalError.ToString());
              break;
          }
        }

        return _exception;
      }
    }

    public override Game.Core.Common.ExceptionBase Error
    {
      get { return ConfigSetupAgentException; }
    }

    /// <summary>
    /// The exception is stored before base.Done so that Error returns it once the op is done.
    /// </summary>
    public void Done(ConfigSetupAgentException ConfigSetupAgentException)
    {
      _exception = ConfigSetupAgentException;

      base.Done();
    }
  }
}
