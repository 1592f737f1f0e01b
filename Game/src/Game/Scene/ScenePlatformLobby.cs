/*
 * Drives the lobby scene: each time it is enabled, it registers its sub-scenes and starts three
 * coroutines that preload them from a shared queue. It also loads the lobby panel and three audio
 * sets through one CoroutineAggregator, and sends a title system request. Progress mirrors the
 * aggregator, and sub-scene enable events are ignored until it reaches 1. After that, opening
 * listed sub-scenes hides the lobby panel, and closing one when none remains current shows it
 * again. Once loading ends, the panel is shown, a delayed title bar check runs, and a repeating
 * Facebook step begins that posts friend and inviter data to the server.
 */
#region Using directive

using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui.Component;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Manager;
using Game.RpcImplement;
using Game.Utility;
using UnityEngine;
using Object = UnityEngine.Object;
using AudioType = Game.Core.Audio.AudioType;
#endregion

namespace Game.Scene
{
    public class ScenePlatformLobby : SceneBase
    {
        #region Private Member Function

        /// <summary>
        /// Number of PreloadSubScene coroutines started together. They all drain
        /// preloadSubScenePool, and each takes the next queued sub-scene after finishing with its
        /// own, so the work is shared rather than split up front.
        /// </summary>
        private const int preloadSubSceneCoroutineMax = 3;
        /// <summary>
        /// Sub-scene names that hide the lobby panel while open. OnSubSceneEnabled tests them with
        /// List.Contains, which is an exact, case-sensitive match, so each entry must be spelled
        /// exactly as the sub-scene reports its name.
        /// </summary>
        private readonly string[] HidePanelSubScenes =
        {
            "config",
            "events",
            "store",
            "item",
            "playerinfo",
            "mail",
            "VipCertificate",
            "bankruptcy",
            "friend",
            "ranking"
        };

        /// <summary>
        /// Sub-scenes still waiting for their preload step. AddSubScenesAndPreload refills it and
        /// the PreloadSubScene coroutines empty it; Unity runs coroutines on the main thread, so
        /// their Dequeue calls never overlap.
        /// </summary>
        private Queue<SceneBase> preloadSubScenePool = new Queue<SceneBase>();

        /// <summary>
        /// Passed to StartCoroutine by name, so it must match the PreloadSubScene method name; a
        /// rename breaks the preload without any compile error.
        /// </summary>
        private const string FuncNamePreloadSubScene = "PreloadSubScene";

        /// <summary>
        /// Passed to Invoke by name, so it must match the CheckTitleBar method name; a rename
        /// breaks the title bar check without any compile error.
        /// </summary>
        private const string funcNameCheckTitleBar = "CheckTitleBar";

        #endregion

        #region Private Variable

        /// <summary>
        /// Parent transform for the lobby panel and, through AddSubScenesAndPreload, for every
        /// registered sub-scene.
        /// </summary>
        [SerializeField]
        private Transform _anchorCenter;
        /// <summary>
        /// Filled by LoadPanel's PanelManager route when ZENROTOR.RunLua is false.
        /// </summary>
        [SerializeField]
        private PanelPlatformLobby _panelPlatformLobbyCS;
        /// <summary>
        /// Filled by LoadPanel's polling loop when ZENROTOR.RunLua is true, and kept inactive until
        /// LoadAsset finishes.
        /// </summary>
        [SerializeField]
        private GameObject _panelPlatformLobbyObj;
        /// <summary>
        /// Resolves to the Lua-loaded GameObject or the C# panel, depending on ZENROTOR.RunLua. It is
        /// null until LoadPanel has finished for that mode.
        /// </summary>
        private UnityEngine.Object _panelPlatformLobby
        {
            get
            {
                if (ZENROTOR.RunLua)
                {
                    return _panelPlatformLobbyObj;
                }
                return _panelPlatformLobbyCS;
            }
        }
        private List<string> _hidePanelSubSceneList;
        /// <summary>
        /// Built from HidePanelSubScenes on first read and reused afterwards.
        /// </summary>
        private List<string> HidePanelSubSceneList
        {
            get
            {
                if (_hidePanelSubSceneList == null)
                {
                    _hidePanelSubSceneList =
                        new List<string>(HidePanelSubScenes);
                }

                return _hidePanelSubSceneList;
            }
        }
        private AudioCtrl _audioBgmController;
        /// <summary>
        /// These stay null when their build request reports an error, and PlaySound checks them
        /// before use.
        /// </summary>
        private AudioCtrl _audioSoundController;
        private AudioCtrl _audioSound2Controller;

        #endregion

        #region Scene Life Cycle

        protected override void OnSceneAwake()
        {
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            // Sub-scene preload and asset loading both run as coroutines side by side; the request
            // with arguments 1 and 0 is sent without waiting for either.
            AddSubScenesAndPreload();
            StartCoroutine(LoadAsset());
            RpcSender.TitleSystemRequest(1, 0);
        }

        protected override void OnSceneDisabled()
        {
            // Hides the shared title bar and closes any open sub-scene, so neither remains once
            // the lobby is disabled.
            SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Hide(null);
            CloseCurSubScene();
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnSubSceneEnabled(string subSceneName)
        {
            // While the lobby is still loading, events are dropped, so they cannot hide the panel
            // before LoadAsset has shown it.
            if (Progress < 1f)
            {
                return;
            }

            // Only names in HidePanelSubSceneList hide the lobby panel, and any other sub-scene
            // opens over it. The title bar below is hidden for every sub-scene either way.
            if (HidePanelSubSceneList.Contains(subSceneName) && _panelPlatformLobby != null)
            {
                GlobalFunc.SetGOActive(_panelPlatformLobby, false);
            }

            if (SingletonBase<SceneGlobal>.Instance.PanelTitleBar.IsActive)
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Hide(null);
            }
        }

        protected override void OnSubSceneDisabled(string subSceneName)
        {
            if (!Application.isPlaying)
            {
                return;
            }

            // A sub-scene that is still preloading is skipped, so its disable during preload
            // neither re-shows the lobby panel nor schedules a title bar check.
            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene(subSceneName) != null && SingletonBase<SceneManager>.Instance.CurScene.GetSubScene(subSceneName).IsPreloading)
                return;

            // The panel comes back only when no sub-scene is current, so closing one while another
            // stays open leaves it hidden.
            if (curSubScene == null && _panelPlatformLobby != null)
            {
                GlobalFunc.SetGOActive(_panelPlatformLobby, true);
            }

            // The title bar decision is deferred 0.1 s and made by CheckTitleBar from CurSubScene
            // at that time.
            Invoke(funcNameCheckTitleBar, 0.1f);
        }

        #endregion

        #region Interface Function

        /// <summary>
        /// Looks for the clip in the main sound-effect set first, then in the second set, and a
        /// name found in neither is ignored with no log. The null warning returns before the second
        /// set is consulted.
        /// </summary>
        public void PlaySound(string soundName)
        {
            if (_audioSoundController == null)
            {
                TitanUtil.Log.Warn("AudioSoundController is null! file=" + soundName);

                return;
            }

            if (_audioSoundController.HasClip(soundName))
            {
                _audioSoundController.Play(soundName);               
            }
            else if (_audioSound2Controller != null && _audioSound2Controller.HasClip(soundName))
            {
                _audioSound2Controller.Play(soundName);
            }
        }
        /// <summary>
        /// Passes the flag to GlobalFunc.SetGOActive on whichever object _panelPlatformLobby
        /// resolves to for the current mode.
        /// </summary>
        public void SetPanelActive(bool active)
        {
            if (active)
            {
                GlobalFunc.SetGOActive(_panelPlatformLobby, true);
            }
            else
            {
                GlobalFunc.SetGOActive(_panelPlatformLobby, false);
            }
        }

        /// <summary>
        /// Called every 10 s by the InvokeRepeating in LoadAsset. It does nothing until the account
        /// is bound and a non-empty game id is returned, then cancels its own repetition, so the
        /// steps below run once per LoadAsset run.
        /// </summary>
        void FacebookAction()
        {
            if (com.telveza.mars.FacebookFunction.IsBindFacebook())
            {
                string facebookId = com.telveza.mars.FacebookFunction.GetGameFBUID();
                if (!facebookId.Equals(string.Empty))
                {
                    CancelInvoke("FacebookAction");

                    // The id is sent with command 1 only when the player's stored FbUID is still
                    // empty.
                    if (PlayerData.Instance.Info.FbUID.Equals(string.Empty))
                    {
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        dict.Add("fb_id", com.telveza.mars.FacebookFunction.GetGameFBUID());
                        string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(dict);

                        RpcSender.FbInviteServerCmd(1, jsonString);
                    }

                    // The callback is stored before RequestFriendList is called, so it is in place
                    // when the friend list result arrives.
                    LoginManager.RequestFriendListSuccessCb = delegate()
                        {
                            // CheckedFacebookFriend is set only after a non-empty list is sent
                            // with command 13, so an empty list leaves it false and a later
                            // callback tries again.
                            if (PlayerData.Instance.PlayerFriend.CheckedFacebookFriend)
                                return;

                            string[] friendList = com.telveza.mars.FacebookFunction.GetFriendList();
                            List<string> lstFriend = new List<string>(friendList);
                            if (lstFriend.Count > 0)
                            {
                                string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(lstFriend);
                                RpcSender.FbInviteServerCmd(13, jsonString);
                                PlayerData.Instance.PlayerFriend.CheckedFacebookFriend = true;
                            }
                        };
                    com.telveza.mars.FacebookFunction.RequestFriendList();

                    // OnRequestInviterListSuccess receives the game request list as a JSON string.
                    LoginManager.RequestInviterListSuccessCb = OnRequestInviterListSuccess;
                    com.telveza.mars.FacebookFunction.GetGameRequestList();
                }
            }
        }

        /// <summary>
        /// Expects a JSON object whose data member is an array of requests, each with an id plus to
        /// and from objects holding id and name. Each request is deleted through FacebookFunction
        /// and its sender id is collected, and the ids go to the server as one JSON array with
        /// command 5. Example: two requests from ids a and b send ["a","b"].
        /// </summary>
        static void OnRequestInviterListSuccess(string jsonString)
        {
            Dictionary<string, Newtonsoft.Json.Linq.JToken> jsonResult =
                Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Newtonsoft.Json.Linq.JToken>>(jsonString);

            // A missing data key, or data that serializes to an empty array or empty object, sends
            // nothing.
            if (jsonResult.ContainsKey("data") &&
                !jsonResult["data"].ToString().Equals("[]") && !jsonResult["data"].ToString().Equals("{}"))
            {
                List<Dictionary<string, Newtonsoft.Json.Linq.JToken>> dataList =
                    Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dictionary<string, Newtonsoft.Json.Linq.JToken>>>(jsonResult["data"].ToString());
                List<string> inviterIDList = new List<string>();

                for (int i = 0; i < dataList.Count; i++)
                {
                    Dictionary<string, Newtonsoft.Json.Linq.JToken> data = dataList[i];
                    string request_id = (string)data["id"];

                    Dictionary<string, Newtonsoft.Json.Linq.JToken> toInfo =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Newtonsoft.Json.Linq.JToken>>(data["to"].ToString());
                    string to_id = (string)toInfo["id"];
                    string to_name = (string)toInfo["name"];

                    Dictionary<string, Newtonsoft.Json.Linq.JToken> fromInfo =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Newtonsoft.Json.Linq.JToken>>(data["from"].ToString());
                    string from_id = (string)fromInfo["id"];
                    string from_name = (string)fromInfo["name"];

                    // Each request is deleted as soon as it is read, before the server call below
                    // is made.
                    com.telveza.mars.FacebookFunction.DeleteGameRequest(request_id);
                    Debug.Log(string.Format("{0}, {1}, {2}, {3}, {4}, {5}", i, request_id, to_id, to_name, from_id, from_name));

                    inviterIDList.Add(from_id);
                }

                if (inviterIDList.Count > 0)
                {
                    string jsonString2 = Newtonsoft.Json.JsonConvert.SerializeObject(inviterIDList);
                    RpcSender.FbInviteServerCmd(5, jsonString2);
                }
            }
        }

        #endregion

        #region Private Function
        /// <summary>
        /// Runs the panel and three audio loaders together and copies the aggregator's Progress to
        /// the scene each frame. Both sound sets are added with the same second argument, 2.
        /// </summary>
        private IEnumerator LoadAsset()
        {
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(LoadPanel(), 0);
            aggregator.AddCoroutine(LoadAudioBgm(), 1);
            aggregator.AddCoroutine(LoadAudioSound(), 2);
            aggregator.AddCoroutine(LoadAudioSound2(), 2);

            IEnumerator aggregatorEnumerator = aggregator.ExecuteAll();
            while (aggregatorEnumerator.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // Runs only after every loader has ended, so any SceneGameGlobalBase objects are gone
            // before the panel is shown.
            DestroyNotUsingGlobal();

            Progress = aggregator.Progress;

            // If the aggregator's final Progress is below 1, this waits until Progress reads 1
            // before showing the panel and starting the title bar and Facebook steps.
            while (Progress < 1f)
            {
                yield return null;
            }

            // The panel stays inactive through loading and is shown here. FacebookAction first
            // runs 5 s later and repeats every 10 s until it cancels itself.
            GlobalFunc.SetGOActive(_panelPlatformLobby, true);
            Invoke(funcNameCheckTitleBar, 0.1f);
            InvokeRepeating("FacebookAction", 5f, 10f);
        }

        /// <summary>
        /// Builds and starts the looping lobby music. On a failed request, ErrorHandle gets the
        /// message and _audioBgmController stays null.
        /// </summary>
        private IEnumerator LoadAudioBgm()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Bgm);
            builder.AddClipToBuild("platform_lobby");

            BuildAudioRequest req = builder.Build();
            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle((uint)ErrorType.AudioLoading, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                _audioBgmController.Play("platform_lobby");
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;
            }
        }

        /// <summary>
        /// Loads the main sound-effect set that PlaySound tries first; on failure the controller
        /// stays null and every PlaySound call logs a warning.
        /// </summary>
        private IEnumerator LoadAudioSound()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Sfx);
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("game_click");

            BuildAudioRequest req = builder.Build();
            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle((uint)ErrorType.AudioLoading, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        /// <summary>
        /// Loads a second sound-effect set holding only sys_get_chat, which PlaySound falls back to
        /// when the main set lacks a clip.
        /// </summary>
        private IEnumerator LoadAudioSound2()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Sfx);
            builder.AddClipToBuild("sys_get_chat");

            BuildAudioRequest req = builder.Build();
            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle((uint)ErrorType.AudioLoading, req.Error.Message);
            }
            else
            {
                _audioSound2Controller = req.AudioCtrl;
                _audioSound2Controller.GetComponent<AudioSource>().playOnAwake = true;
            }
        }
            
        /// <summary>
        /// Loads the lobby panel by the route ZENROTOR.RunLua selects and fills the matching field.
        /// The C# route waits on PanelManager and, on error, logs and ends with the field still
        /// null. The Lua route asks Lua to build the panel, then polls every frame until it returns
        /// the object.
        /// </summary>
        private IEnumerator LoadPanel()
        {
            if (!ZENROTOR.RunLua)
            {
            LoadPanelRequest req = SingletonBase<PanelManager>.Instance.LoadPanel("panel_platform_lobby", _anchorCenter);
            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.Error != null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, req.Error.ToString());
                yield break;
            }
            _panelPlatformLobbyCS = SingletonBase<PanelManager>.Instance.GetPanel<PanelPlatformLobby>("panel_platform_lobby");
            }
            else
            {
                ProjLuaCalls.LuaLoadPanelAndTable("panel_platform_lobby", _anchorCenter.gameObject,
                    "ZENROTOR/panel/PanelPlatformLobby", "PanelPlatformLobby");
                while (_panelPlatformLobbyObj == null)
                {
                    yield return null;
                    // The first lookup happens one frame after the Lua load call has been issued.
                    _panelPlatformLobbyObj = ProjLuaCalls.LuaGetPanelObj("panel_platform_lobby");
                }
                // Kept hidden here; LoadAsset activates it once all loaders have finished.
                _panelPlatformLobbyObj.SetActive(false);
                yield break;
            }
        }

        /// <summary>
        /// Registers each lobby sub-scene under the lobby's center anchor, queues every child
        /// SceneBase whose SceneType is Sub, and starts preloadSubSceneCoroutineMax coroutines to
        /// preload them.
        /// </summary>
        private void AddSubScenesAndPreload()
        {
           AddNewSubScene<SubSceneDailyReward>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneBankruptcy>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneVipCertificate>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneLuckyDeposit>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubScenePrepaidPromotion>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneMail>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneEvents>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneItem>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneMission>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubScenePlayerInfo>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneStore>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneConfig>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneFriend>()._anchorCenter = _anchorCenter;
           AddNewSubScene<SubSceneRanking>()._anchorCenter = _anchorCenter;
            
            // This overload also returns this scene's own component and leaves out inactive
            // children; the SceneType check below drops anything that is not a sub-scene.
            SceneBase[] subScenes = GetComponentsInChildren<SceneBase>();

            // Cleared first so entries from an earlier enable do not stay queued.
            preloadSubScenePool.Clear();
            for (int i = 0; i < subScenes.Length; i++)
            {
                if (subScenes[i].SceneType != SceneType.Sub)
                {
                    continue;
                }

                preloadSubScenePool.Enqueue(subScenes[i]);
            }

            for (int i = 0; i < preloadSubSceneCoroutineMax; ++i)
            {
                StartCoroutine(FuncNamePreloadSubScene);
            }
        }

        /// <summary>
        /// Each running copy takes a sub-scene, calls Preload once, and waits one frame only if
        /// IsPreloadDone is still false before taking the next. A copy ends when the queue is
        /// empty.
        /// </summary>
        private IEnumerator PreloadSubScene()
        {
            if (preloadSubScenePool.Count == 0)
            {
                yield break;
            }

            var subScene = preloadSubScenePool.Dequeue();

            while (subScene != null)
            {
                subScene.Preload();

                if (!subScene.IsPreloadDone)
                {
                    yield return null;
                }

                subScene = preloadSubScenePool.Count > 0 ? preloadSubScenePool.Dequeue() : null;
            }
        }

        /// <summary>
        /// Shows the title bar only when no sub-scene is current, and otherwise just logs which one
        /// is open; it is reached only through Invoke.
        /// </summary>
        private void CheckTitleBar()
        {
            if (CurSubScene == null)
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Show(0f, null);
            }
            else
            {
                TitanUtil.Log.Info("TitleBar is not show[CurSubScene(SceneName:{0}, objectName:{1})]", CurSubScene.SceneName, CurSubScene.name);
            }
        }

        /// <summary>
        /// Destroys the GameObject of each SceneGameGlobalBase that FindObjectsOfType returns,
        /// which by default covers active objects only; Unity completes Object.Destroy at the end
        /// of the frame.
        /// </summary>
        static void DestroyNotUsingGlobal()
        {
            var sgg = FindObjectsOfType<SceneGameGlobalBase>();
            foreach (SceneGameGlobalBase s in sgg)
            {
                Object.Destroy(s.gameObject);                
            }
        }
        #endregion
    }
}
