/*
 * Holds the player's client-side state as one shared object: a SingletonBase<PlayerData> whose
 * read-only properties each point to a subsystem such as the account, backpack, store, missions or
 * ranking. Unity calls Awake first, which builds the subsystems, and then Start, which launches a
 * coroutine that waits for DesignTableManager to report Ready before running a follow-up hook. The
 * class also looks up platform game data components through the separate
 * SingletonBase<IPlatfomGameData> instance, by generic type or by type name.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;
using Game.Core.Form;
using Game.Project.Player;
using Game.Core.Extension;
using System;
namespace Game.Project
{
    /// <summary>
    /// The calls to Start and StartCoroutine show this derives from MonoBehaviour through
    /// SingletonBase, so its lifecycle follows the GameObject it sits on. The subsystem properties
    /// have private setters, so only this class assigns them, and each is null until Awake runs.
    /// </summary>
    public sealed class PlayerData : SingletonBase<PlayerData>
    {
        #region PlayerInfo Property Get << 也可用於分享功能使用 >>
        /// <summary>
        /// 玩家帳號
        /// </summary>
        public Player.Acc.PlayerAcc Account{ get; private set; }

        /// <summary>
        /// 玩家計費
        /// </summary>
        public Player.Billing.PlayerBilling Billing{ get; private set; }

        /// <summary>
        /// GM
        /// </summary>
        public Player.Gm.PlayerGm Gm{ get; private set; }

        /// <summary>
        /// 玩家命名
        /// </summary>
        public Player.Naming.PlayerNaming Naming{ get; private set; }

        /// <summary>
        /// 玩家連線
        /// </summary>
        public Player.Session.PlayerSession Session{ get; private set; }

        /// <summary>
        /// 玩家資訊
        /// </summary>
        public Player.Info Info{ get; private set; }

        /// <summary>
        /// 玩家的職業角色列表
        /// </summary>
        public Player.RoleData Role{ get; private set; }

        /// <summary>
        /// 註冊時間
        /// </summary>
        public Player.SignUpInfo SignUpInfo{ get; private set; }

        /// <summary>
        /// 訊息資料
        /// </summary>
        public Player.Message Message{ get; private set; }

        /// <summary>
        /// 背包資料
        /// </summary>
        public Player.Backpack.BackpackData Backpack { get; private set; }

        /// <summary>
        /// 背包-合成
        /// </summary>
        public Player.Backpack.CompositeData CompositeData { get; private set; }

        /// <summary>
        /// 商店資料
        /// </summary>
        public StoreManager StoreManager{ get; private set; }

        /// <summary>
        /// 破產救濟資料
        /// </summary>
        public Player.BankruptcyProtectData BankruptcyProtect{ get; private set; }

        /// <summary>
        /// 每日獎金
        /// </summary>
        public Player.DailyReward DailyReward { get; private set; }

        /// <summary>
        /// 每日任務
        /// </summary>
        public Player.DailyMission DailyMission { get; private set; }

        /// <summary>
        /// 儲值優惠
        /// </summary>
        public Player.PrepaidPromotion PrepaidPromotion { get; private set; }

        /// <summary>
        /// 賽事獎勵資料
        /// </summary>
        public Player.Race Race { get; private set; }

        /// <summary>
        /// 系統公告
        /// </summary>
        public Player.SystemNotice SystemNotice { get; private set; }

        /// <summary>
        /// 段位賽
        /// </summary>
        public MahjongKingRecord MahjongKingRecord { get; private set; }

        /// <summary>
        /// 名人賽
        /// </summary>
        public CelebrityRecord CelebrityRecord { get; private set; }

        public Evaluation Evaluation { get; private set; }

        /// <summary>
        /// 平台資訊
        /// </summary>
        public Player.GamePlatform.PlayerGamePlatform GamePlatform { get; private set; }

        /// <summary>
        /// 金庫
        /// </summary>
        public Player.Bank.BankData Bank { get; private set; }

        /// <summary>
        /// 大廳公告
        /// </summary>
        public PlatformLobbyPopupManager PlatformLobbyPopupManager { get; private set; }

        /// <summary>
        /// 麻將大廳公告
        /// </summary>
        public MjLobbyPopupManager MjLobbyPopupManager { get; private set; }

        /// <summary>
        /// slot1大廳公告
        /// </summary>
        public Slot1LobbyPopupManager Slot1LobbyPopupManager { get; private set; }

        /// <summary>
        /// slot2大廳公告
        /// </summary>
        public Slot2LobbyPopupManager Slot2LobbyPopupManager { get; private set; }

        /// <summary>
        /// VIP
        /// </summary>
        public Player.Vip.VipData Vip{ get; private set; }
		/// <summary>
        /// 破產救濟引導資料
        /// </summary>
        public Player.BankruptcyGuideData BankruptcyGuide { get; private set; }
        /// <summary>
        /// 活動資訊
        /// </summary>
        public Player.EventInfo EventInfo { get; private set; }
		/// <summary>
        /// 玩家好友 
        /// </summary>
        public Player.PlayerFriend PlayerFriend { get; private set; }

        /// <summary>
        /// 排行榜
        /// </summary>
        public Player.PlayerRanking PlayerRanking { get; private set; }
        /// <summary>
        /// 排行榜圖
        /// </summary>
public LuaInterface.LuaTable LuaPlayerRanking { get; private set; }
        

        /// <summary>
        /// 統計
        /// </summary>
        public Player.Statistics Statistics { get; private set; }

        /// <summary>
        /// 玩家成就
        /// </summary>
        public Player.TitleInfo TitleInfo { get; private set; }

        #endregion

        #region UnityMethod

        #region 執行時間相關事件

        /// <summary>
        /// [Unity Function]
        /// 在Awake()時建立Master Data需要的物件
        /// </summary>
        void Awake()
        {
            #region Player Init
            // Every subsystem is built here with its parameterless constructor. Other components
            // can reach them through the singleton from their own Start onward, but reading them
            // from another Awake depends on script execution order.
            Account = new Player.Acc.PlayerAcc();
            Billing = new Player.Billing.PlayerBilling();
            Gm = new Player.Gm.PlayerGm();
            Naming = new Player.Naming.PlayerNaming();
            Session = new Player.Session.PlayerSession();
            Info = new Player.Info();
            Role = new Player.RoleData();
            SignUpInfo = new Player.SignUpInfo();
            Message = new Player.Message();
            Backpack = new Player.Backpack.BackpackData();
            CompositeData = new Player.Backpack.CompositeData();
            StoreManager = new Player.StoreManager();
            BankruptcyProtect = new Player.BankruptcyProtectData();
            DailyReward = new Player.DailyReward();
            DailyMission = new Player.DailyMission();
            PrepaidPromotion = new Player.PrepaidPromotion();
            Race = new Player.Race();
            SystemNotice = new Player.SystemNotice();
            MahjongKingRecord = new Player.MahjongKingRecord();
            CelebrityRecord = new Player.CelebrityRecord();
            Evaluation = new Player.Evaluation();
            GamePlatform = new Player.GamePlatform.PlayerGamePlatform();
            Bank = new Player.Bank.BankData();
            PlatformLobbyPopupManager = new Player.PlatformLobbyPopupManager();
            MjLobbyPopupManager = new Player.MjLobbyPopupManager();
            Slot1LobbyPopupManager = new Player.Slot1LobbyPopupManager();
            Slot2LobbyPopupManager = new Player.Slot2LobbyPopupManager();
            Vip = new Player.Vip.VipData();
          BankruptcyGuide = new Player.BankruptcyGuideData();
          PlayerFriend = new Player.PlayerFriend();
                    EventInfo = new Player.EventInfo();
            PlayerRanking = new Player.PlayerRanking();
          // Statistics is created only when ZENROTOR.RunLua is false. Otherwise the property stays
          // null, so callers must null-check it.
          if(!ZENROTOR.RunLua) 
          {
             Statistics = new Player.Statistics();
           }
            TitleInfo = new Player.TitleInfo();
            #endregion

        }

        /// <summary>
        /// [Unity Function]
        /// </summary>
        void Start()
        {
            // Start runs after Awake on this object, so every subsystem built there exists when
            // the coroutine begins. The coroutine belongs to this component and stops if its
            // GameObject is deactivated or destroyed, and in that case the hook never runs.
            StartCoroutine(WaitDesignTableManager());
        }

        #endregion


        public Texture iconCache { get; set; }
        

        #endregion

        #region Public Method

        #region GM测试



        /// <summary>
        /// Generic lookup: T must implement IPlatfomGameData. The result is whatever
        /// SingletonBase&lt;IPlatfomGameData&gt;.Instances&lt;T&gt;() returns for it, and this
        /// method adds no checks of its own.
        /// </summary>
        public T GetPlatformGameData<T>() where T : IPlatfomGameData
        {
            return SingletonBase<IPlatfomGameData>.Instances<T>();
        }

        public IPlatfomGameData GetPlatformGameData(string data_class_string)
        {
            // throwOnError is true, so an unknown or unloadable name raises an exception such as
            // TypeLoadException, or ArgumentNullException for a null string, rather than giving
            // null. A name without an assembly qualifier is searched only in the calling assembly
            // and the core library, so types from other assemblies need an assembly-qualified
            // name.
            System.Type type = System.Type.GetType(data_class_string, true);
            if(null == type)
            {
                return null;
            }

            // The shared IPlatfomGameData instance is cast to Component to reach its GameObject,
            // so it must be a Component or the cast throws InvalidCastException. The requested
            // type goes to that same GameObject through GetAddComponent, and the as-cast yields
            // null when the returned object does not implement IPlatfomGameData.
            return ((Component)SingletonBase<IPlatfomGameData>.Instance).gameObject.GetAddComponent(type) as IPlatfomGameData;
        }
        #endregion

        #endregion

        #region coroutine

        /// <summary>
        /// Runs once, on the first frame the coroutine finds DesignTableManager.Instance.Ready
        /// true. It is the one point in this class that runs after that readiness check passes.
        /// </summary>
        void DoSomethingAfterDesignTableManagerReady()
        {
        }

        IEnumerator WaitDesignTableManager()
        {
            //必須等待DesignTableManager準備好 避免異常狀況發生
            while (DesignTableManager.Instance.Ready == false)
            {
                // yield return null resumes the loop on the next frame, so Ready is polled once
                // per frame without blocking the main thread. If Ready never becomes true, the
                // coroutine keeps polling for as long as it lives and the hook is not called.
                yield return null;
            }
            DoSomethingAfterDesignTableManagerReady();
        }

        #endregion
    }
}
