/*
 * Runs the derby race scene: on awake it creates the settle sub-scene, queues every child
 * sub-scene for preloading and starts one asset-loading coroutine. That coroutine runs the panel,
 * four audio and racecourse loaders together through a CoroutineAggregator and copies the
 * aggregator's progress into the scene each frame. It then applies the render settings and shows
 * the panel. Only after that does it start the opening music and send the Ready action to the
 * server. The audio controllers filled in by the loaders are shared with PlayBgm and PlaySound.
 * Disabling the scene resets time scale and clears the per-race data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Common;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Core.Scene;
using Game.Project.Derby;
using Game.Core.Gui;
using Game.Core.Conf;
using Game.Conf;
using Game.Core.Asset;
using Game.RpcImplement;
using Game.Project;
using Game.Form.Table;
using Game.Gui.Panel;
using Game.Scene;
using Game.Utility;
using Game.Scene.SubScene;
using AudioType = Game.Core.Audio.AudioType;

namespace Game.Scene
{
    public class SceneDerbyPlay : SceneBase
    {
        //widget
        private Queue<SceneBase> _preloadSubScenePool = new Queue<SceneBase>();

        //const
        private const int PreloadSubSceneCoroutineMax = 1;
        /// <summary>
        /// Must equal the PreloadSubScene method name, because the coroutine is started by this
        /// string.
        /// </summary>
        private const string FuncNamePreloadSubScene = "PreloadSubScene";

        //local
        [SerializeField]
        private Transform _anchorCenter;

        /// <summary>
        /// May still be null after awake; LoadAsset keeps searching for it each frame until it
        /// exists.
        /// </summary>
        private SceneRenderSettingConfig _sceneRenderSettingConfig;
        /// <summary>
        /// Holds the two start clips; it is the first controller PlayBgm tries.
        /// </summary>
        private AudioCtrl _audioBgmController=null;
        /// <summary>
        /// Holds the cheers clip; PlayBgm falls back to it when the first BGM controller lacks the
        /// clip.
        /// </summary>
        private AudioCtrl _audioBgm2Controller = null;		
        /// <summary>
        /// Sound-effect controller for the race calls, start and result clips; PlaySound tries it
        /// first.
        /// </summary>
        private AudioCtrl _audioSoundController = null;
        /// <summary>
        /// Second sound-effect controller with the system and UI clips, used by PlaySound when the
        /// first one lacks the clip.
        /// </summary>
        private AudioCtrl _audioSound2Controller = null;

        public SceneDerbyPlay()
        {

        }
        #region HOOK

        /// <summary>
        /// Registers the scene's cameras, builds and starts preloading the sub-scenes, and starts
        /// LoadAsset. It then empties any queued message boxes and hides the message boxes and
        /// title panel so none of them cover the race.
        /// </summary>
        protected override void OnSceneAwake()
        {
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
            this.SceneName = "derbyplay";
            _sceneRenderSettingConfig = FindObjectOfType<SceneRenderSettingConfig>();


            AddSubScenesAndPreload();
            StartCoroutine(LoadAsset());

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ClearMsgBoxQueue();
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Hide();
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.HideWithScrollBar();

            //title
            SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
        }

        /// <summary>
        /// Restores normal time speed so a changed time scale from the race does not carry into the
        /// next scene. It also drops this race's in-game data.
        /// </summary>
        protected override void OnSceneDisabled()
        {
            Time.timeScale = 1.0f;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.Clear();

        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnScenePreload()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        #endregion

        #region FUNCTION

        /// <summary>
        /// The settle sub-scene is added before the child search, so it can be found and queued.
        /// Children whose SceneType is not Sub are skipped, which keeps this scene out of its own
        /// queue, since GetComponentsInChildren also returns the component on the object itself.
        /// </summary>
        private void AddSubScenesAndPreload()
        {
            //== sub scene ==
            var subSceneRanking = this.AddNewSubScene<SubSceneDerbySettle>();
            subSceneRanking._anchorCenter = this._anchorCenter;

            //== preload ==
            var subSceneArray = GetComponentsInChildren<SceneBase>();
            _preloadSubScenePool.Clear();
            for (int i = 0; i < subSceneArray.Length; i++)
            {
                if (subSceneArray[i].SceneType != SceneType.Sub)
                {
                    continue;
                }

                _preloadSubScenePool.Enqueue(subSceneArray[i]);
            }

            for (int i = 0; i < PreloadSubSceneCoroutineMax; i++)
            {
                StartCoroutine(FuncNamePreloadSubScene);
            }
        }

        /// <summary>
        /// Loading order matters: the asset loaders run first, then the render-setting wait, then
        /// the panel is shown. The Ready command goes to the server only after the half-second
        /// delay, so the server is told the client is ready once assets are in place.
        /// </summary>
        private IEnumerator LoadAsset()
        {
        
            // Puts the DistanceMain object under rider_04 so that it moves with that object.
            var nameSearch = GameObject.Find("DistanceMain");

            nameSearch.transform.parent = GameObject.Find("rider_04").transform;



            // All six loaders share priority 0.
            CoroutineAggregator aggregator = new CoroutineAggregator();

            aggregator.AddCoroutine(LoadPanel(), 0);
            aggregator.AddCoroutine(LoadAudioSound(), 0);
            aggregator.AddCoroutine(LoadAudioSound2(), 0);
            aggregator.AddCoroutine(LoadAudioBgm(), 0);
            aggregator.AddCoroutine(LoadAudioBgm2(), 0);
            aggregator.AddCoroutine(LoadRacecourse(), 0);

            // Stepping the aggregator by hand, instead of yielding it, lets Progress be updated
            // once per frame while it runs.
            IEnumerator cor = aggregator.ExecuteAll();
            while (cor.MoveNext() == true)
            {
                this.Progress = aggregator.Progress;
                yield return null;
            }

            //color
            while (_sceneRenderSettingConfig == null)
            {
                _sceneRenderSettingConfig = FindObjectOfType<SceneRenderSettingConfig>();
                yield return null;
            }
            // Applies the found render and light-map settings through the scene manager.
            SingletonBase<SceneManager>.Instance.SetRanderSettingAndLightMap(_sceneRenderSettingConfig);

            this.Progress = aggregator.Progress;


            if (_panelDerbyPlay != null)
            {
                _panelDerbyPlay.SetActive(true);
            }

            // Waits half a second after the panel appears before starting the opening music and
            // the Ready call.
            yield return new WaitForSeconds(0.5f);

            _audioBgmController.Play("derby_start7s");
            RpcSender.DerbyServerCmd((int)DerbyOpAction.Ready, string.Empty);

        }

        PanelDerbyPlay _panelDerbyPlay;
        /// <summary>
        /// Loads the derby panel under the center anchor and polls each frame until the request
        /// finishes. On error _panelDerbyPlay stays null and LoadAsset skips activating it.
        /// </summary>
        private IEnumerator LoadPanel()
        {
            LoadPanelRequest req = PanelManager.Instance.LoadPanel("panel_derby_play", this._anchorCenter);
            while (req.IsDone == false)
            {
                yield return null;
            }

            if (req.Error == null)
            {
                _panelDerbyPlay = req.Panel as PanelDerbyPlay;
            }
        }

        /// <summary>
        /// Instantiated racecourse; stays null until the asset callback builds it.
        /// </summary>
        GameObject _racecourse;
        /// <summary>
        /// Set by CbLoadRacecourseToBuild on both success and failure.
        /// </summary>
        bool _racecourseLoadDone;

        /// <summary>
        /// Gets the racecourse name from the first element returned by the Lua call, then starts
        /// the asset load and waits until a racecourse exists or the load callback has run.
        /// </summary>
        private IEnumerator LoadRacecourse()
        {
            var result = HLUA.CallMethod("ZENROTOR/player/derby/PlayerDerby.lua", "PlayerDerby", "get_racecourse_name");
            string RacecourseName = GlobalFunc.AryObjtoT<string>(result, 0);

            LoadRacecourse(RacecourseName);

            // Completion is signalled by the asset callback setting _racecourseLoadDone. If the load
            // fails, _racecourse stays null and this loop ends without it.
            while (_racecourse == null && _racecourseLoadDone == false)
            {
                yield return null;
            }
            yield break;
        }


        /// <summary>
        /// Builds a BGM controller holding the 7-second and 22-second start clips and waits for it.
        /// On error it reports LOAD_SOUND through the global error handler and leaves the
        /// controller null.
        /// </summary>
        private IEnumerator LoadAudioBgm()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Bgm);
            builder.AddClipToBuild("derby_start7s");
            builder.AddClipToBuild("derby_start22s");
            BuildAudioRequest req = builder.Build();
            while (req.IsDone == false)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.LOAD_SOUND, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
            }
        }

        /// <summary>
        /// Same pattern as LoadAudioBgm, but for a separate BGM controller that holds only the
        /// cheers clip.
        /// </summary>
        private IEnumerator LoadAudioBgm2()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Bgm);
            builder.AddClipToBuild("derby_cheers");
            BuildAudioRequest req = builder.Build();
            while (req.IsDone == false)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.LOAD_SOUND, req.Error.Message);
            }
            else
            {
                _audioBgm2Controller = req.AudioCtrl;
            }
        }


        /// <summary>
        /// Builds the main sound-effect controller with the start, count, race-progress and result
        /// clips. The clip names listed here are the names PlaySound can find in it.
        /// </summary>
        private IEnumerator LoadAudioSound()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Sfx);
            builder.AddClipToBuild("derby_start_1");
            builder.AddClipToBuild("derby_start_2");
            builder.AddClipToBuild("derby_one2");
            builder.AddClipToBuild("derby_two2");
            builder.AddClipToBuild("derby_three3");
            builder.AddClipToBuild("derby_four2");
            builder.AddClipToBuild("derby_five2");
            builder.AddClipToBuild("derby_six2");
            builder.AddClipToBuild("derby_one1");
            builder.AddClipToBuild("derby_two1");
            builder.AddClipToBuild("derby_three1");
            builder.AddClipToBuild("derby_four1");
            builder.AddClipToBuild("derby_five1");
            builder.AddClipToBuild("derby_six1");
            builder.AddClipToBuild("derby_process1_1");
            builder.AddClipToBuild("derby_process1_2");
            builder.AddClipToBuild("derby_process2_1");
            builder.AddClipToBuild("derby_process2_2");
            builder.AddClipToBuild("derby_process2_3");
            builder.AddClipToBuild("derby_process3_1");
            builder.AddClipToBuild("derby_process3_2");
            builder.AddClipToBuild("derby_process3_3");
            builder.AddClipToBuild("derby_process4_1");
            builder.AddClipToBuild("derby_process4_2");
            builder.AddClipToBuild("derby_process5_1");
            builder.AddClipToBuild("derby_process5_2");
            builder.AddClipToBuild("derby_process6_1_1");
            builder.AddClipToBuild("derby_process6_1_2");
            builder.AddClipToBuild("derby_process6-2");
            builder.AddClipToBuild("derby_process1_3");
            builder.AddClipToBuild("derby_process6-3");
            builder.AddClipToBuild("derby_process6-4");
            builder.AddClipToBuild("derby_process7");
            builder.AddClipToBuild("derby_startFiveSec");
            builder.AddClipToBuild("derby_gun");
            builder.AddClipToBuild("derby_double");
            builder.AddClipToBuild("derby_smallWin");
            builder.AddClipToBuild("derby_noWin");
            builder.AddClipToBuild("derby_spray_money");
            builder.AddClipToBuild("derby_start_3");
            builder.AddClipToBuild("derby_process6-5");
            builder.AddClipToBuild("derby_process6-6");

            BuildAudioRequest req = builder.Build();
            while (req.IsDone == false)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.LOAD_SOUND, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                // Sets playOnAwake on the controller's AudioSource.
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
           
            }
        }

        /// <summary>
        /// Builds the second sound-effect controller with the system, UI and shutter clips.
        /// PlaySound falls back to it for names the main controller lacks.
        /// </summary>
        private IEnumerator LoadAudioSound2()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Sfx);
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("game_click");
            builder.AddClipToBuild("slot1_shimmer");
            builder.AddClipToBuild("derby_Shutter");
            BuildAudioRequest req = builder.Build();
            while (req.IsDone == false)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.LOAD_SOUND, req.Error.Message);
            }
            else
            {
                _audioSound2Controller = req.AudioCtrl;
                _audioSound2Controller.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        /// <summary>
        /// Takes sub-scenes from the shared queue one at a time and calls Preload on each. When a
        /// sub-scene reports it is not yet done, it waits one frame before moving to the next. It
        /// ends when the queue is empty, so several copies of this coroutine split the queue
        /// between them.
        /// </summary>
        private IEnumerator PreloadSubScene()
        {
            //task completed
            if (_preloadSubScenePool.Count == 0)
            {
                yield break;
            }

            //dequeue
            SceneBase subScene = this._preloadSubScenePool.Dequeue();
            while (subScene != null)
            {
                subScene.Preload();

                if (subScene.IsPreloadDone == false)
                {
                    yield return null;
                }

                if (this._preloadSubScenePool.Count != 0)
                {
                    subScene = this._preloadSubScenePool.Dequeue();
                }
                else
                {
                    subScene = null;
                }
            }

            yield break;
        }
        #endregion
        #region Derby

        /// <summary>
        /// Resets the racecourse state, then asks AssetsManager for the prefab at RACECOURSEROOT
        /// plus "/" plus the name. For example, name "c01" gives RACECOURSEROOT + "/c01". The
        /// RaceCourseAsset is passed as the callback argument and comes back as args[0].
        /// </summary>
        private void LoadRacecourse(string racecourseName)
        {

            _racecourse = null;
            _racecourseLoadDone = false;
            var raceAsset = new RaceCourseAsset(racecourseName);
            string racecousePath = GuiPathDefine.RACECOURSEROOT;

            racecousePath += string.Format("/{0}", racecourseName);
            AssetUri racecourseUri = new AssetUri(racecousePath, racecourseName, TypeControl.Prefab);
            raceAsset.SetRacecourseToLoad(racecourseUri);
            SingletonBase<AssetsManager>.Instance.GetObject(racecourseUri, CbLoadRacecourseToBuild, raceAsset);
        }

        /// <summary>
        /// The done flag is set first so the waiting LoadRacecourse coroutine ends on every
        /// outcome. An exception only logs a warning, a null asset only logs a message, and the
        /// racecourse is built only in the remaining case.
        /// </summary>
        private void CbLoadRacecourseToBuild(AssetData assetData, AssetException assetException, params object[] args)
        {
            _racecourseLoadDone = true;
            if (assetException != null)
            {
                Debug.LogWarning(string.Format("{0}", assetException.Message));
            }
            else
            {
                var racecourseAsset = args[0] as RaceCourseAsset;
                if (assetData == null)
                {
                    Debug.Log("load racecourse " + racecourseAsset.RacecourseName + "fail.");
                    return;
                }
                racecourseAsset.SetRacecourseLoaded(assetData);

                this.BuildFromLoadedAsset(racecourseAsset);   

            }
        }

        /// <summary>
        /// Instantiates the loaded prefab at the world origin with unit scale and renames it to
        /// "scene_c01". Returns false without building anything when no asset is loaded.
        /// </summary>
        private bool BuildFromLoadedAsset(RaceCourseAsset racecourseAsset)
        {

           if (racecourseAsset.GetRacecourseLoaded() == null)
                return false;

           _racecourse = (Instantiate(racecourseAsset.GetRacecourseLoaded().Asset) as GameObject);
           _racecourse.name = "scene_c01";
           _racecourse.transform.position = Vector3.zero;
           _racecourse.transform.localScale = Vector3.one;

           return true;


        }



        /// <summary>
        /// Plays a clip once (Loop off). It tries the first BGM controller, then the cheers
        /// controller. A name found in neither plays nothing and logs nothing.
        /// </summary>
        public void PlayBgm(string bgmName)
        {
            if (_audioBgmController == null)
            {
                Debug.LogWarning("AudioSoundController is null! file=" + bgmName);
            }
            else
            {
                if (_audioBgmController.HasClip(bgmName) == true)
                {
                    _audioBgmController.Loop = false;
                    _audioBgmController.Play(bgmName);
                }
                else if (_audioBgm2Controller != null)
                {
                    if (_audioBgm2Controller.HasClip(bgmName) == true)
                    {
                        _audioBgm2Controller.Loop = false;
                        _audioBgm2Controller.Play(bgmName);
                    }
                }
                   

            }
		}

        /// <summary>
        /// Plays a sound effect once from the main controller, or from the second controller when
        /// the main one does not hold the name.
        /// </summary>
        public void PlaySound(string soundName)
        {
            if (_audioSoundController == null)
            {
                Debug.LogWarning("AudioSoundController is null! file=" + soundName);
            }
            else
            {
                if (_audioSoundController.HasClip(soundName) == true)
                {
                    _audioSoundController.Loop = false;
                    _audioSoundController.Play(soundName);
                }
                else
                {
                    if (_audioSound2Controller.HasClip(soundName) == true)
                    {
                        _audioSound2Controller.Loop = false;
                        _audioSound2Controller.Play(soundName);
                    }
                   
                    
                }

            }
		}
        /// <summary>
        /// Hands the whole list to the main sound-effect controller with looping off. When that
        /// controller is missing, the warning lists every name.
        /// </summary>
        public void PlaySound(List<string> playlist)
        {
            if (_audioSoundController == null)
            {
                var msg = "AudioSoundController is null! file=";
                for (int i = 0; i < playlist.Count; i++)
                {
                    msg += playlist[i];
                }
                Debug.LogWarning(msg);
            }
            else
            {
                _audioSoundController.Loop = false;
                _audioSoundController.Play(playlist, false);
            }
        }
        /// <summary>
        /// Fills the derby data with a random race result. It builds a shuffled ranking of horses 1
        /// to 6 and sets the race type to DoubleLine. It appends each horse's finishing rank to its
        /// record, advances the race number, and stores the first-place and first-two odds for that
        /// race.
        /// </summary>
        private void WhenDebugDo()
        {

            //-----debug begin-----
            List<int> rankFromServer = new List<int>();
          
            rankFromServer.Add(1);
            rankFromServer.Add(2);
            rankFromServer.Add(3);
            rankFromServer.Add(4);
            rankFromServer.Add(5);
            rankFromServer.Add(6);
            rankFromServer.Shuffle();

            DerbyRacingType racin = DerbyRacingType.DoubleLine;
            PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer = new List<int>(rankFromServer);
            PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType = racin;

            PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData.CreateRacingData(rankFromServer, (int)racin);
            PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData.CreateRacingFinalData(rankFromServer, racin);
		
            //horse number2 raceRecord
            Dictionary<int, int> hn2Rank = new Dictionary<int, int>();
            // Position i in the ranking holds a horse number, and its rank is i + 1. For example,
            // ranking [4, 2, ...] gives horse 4 rank 1 and horse 2 rank 2.
            for (int i = 0; i < rankFromServer.Count; i++)
            {
                int rank = i + 1;
                hn2Rank.Add(rankFromServer[i], rank);
            }
            for (int i = 1; i <= 6; i++)
            {
                int horseNumber = i;
                bool result = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2RaceRecord.ContainsKey(horseNumber);

                // Missing or null records start as an empty list, so every horse 1 to 6 gets
                // exactly one new entry.
                List<int> raceRecordList = result ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2RaceRecord[horseNumber] : new List<int>();
              
                if(raceRecordList == null)
                    raceRecordList = new List<int>();


                raceRecordList.Add(hn2Rank[horseNumber]);
                PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2RaceRecord[horseNumber] = raceRecordList;
            }

            //raceNumber2RaceRecord
            int raceNumber = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber;
            // The race number is the day of the year times 1,000,000 plus a counter. On day 45, a
            // stored 45000007 becomes 45000008. A stored number from another day restarts at
            // 45000000, and the increment makes it 45000001.
            int yearNumber = raceNumber / 1000000;
            if (yearNumber != GameTime.instance.clientTime.DayOfYear)
            {
                raceNumber = GameTime.instance.clientTime.DayOfYear * 1000000;
            }
            raceNumber++;

            PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber = raceNumber;

            PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RaceRecord[raceNumber] = new List<int>(PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer);

            //raceNumber2FirstwinOdd
            if (PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer.Count > 0)
            {
                // The first-place key is the winning horse number as text; an unknown key records
                // odds of 0.
                string firstWinKey = PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[0].ToString();
                bool result = PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(firstWinKey);
                var firstWinOdd = result ? PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[firstWinKey] : 0;
               
                PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2FirstwinOdd[raceNumber] = firstWinOdd;
            }
            //raceNumber2DoublewinOdd
            if (PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer.Count > 1)
            {
                var first = PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[0];
                var second = PlayerData.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[1];
                // The key for the first two horses comes from DerbyData.CombineKey; an unknown key
                // records odds of 0.
                var doubleWinKey = DerbyData.CombineKey(first, second);
                bool result = PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(doubleWinKey);
                var doubleWinOdd = result ? PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[doubleWinKey] : 0;
                PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2DoublewinOdd[raceNumber] = doubleWinOdd;
            }

            //----debug end-----
        }
        #endregion
    }
}
