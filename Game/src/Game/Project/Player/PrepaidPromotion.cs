/*
 * Decides whether the prepaid promotion popup should appear and keeps the per-player purchase and
 * daily state that decision depends on. CheckShowPrepaidPromotion first checks a billing setting.
 * CheckShow then checks a global enable value and, for automatic checks, a first-login marker kept
 * in ClientPrefs. GetShowType picks the offer tier, which is shown only if that tier has not been
 * bought. Check compares the adjusted clock with ResetTime and, once past it, clears the daily
 * flag and asks the server for fresh state.
 */
using UnityEngine;

using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Event;
using Game.Conf;
using Game.Form.Table;
using Game.Form.Row;
using Game.Core.Form;
using Game.RpcImplement;
using Game.Common;
using Game.Project.Definition;

namespace Game.Project.Player
{
    public sealed class PrepaidPromotion
    {
        #region private constant

        /// <summary>
        /// These are the tier codes that GetShowType returns and IsShow tests; IsShow treats the
        /// fallback 0 as not showable.
        /// </summary>
        private const int _BUY_TYPE_UNKNOWN = 0;
        private const int _BUY_TYPE_1 = 1;
        private const int _BUY_TYPE_2 = 2;

        #endregion private constant

        #region const

        /// <summary>
        /// These are the values meant for ShowUIStatus; this class only stores whichever one is
        /// assigned.
        /// </summary>
        public static readonly int ShowStatusNone = 0;
        public static readonly int ShowStatusAuto = 1;
        public static readonly int ShowStatusmanually = 2;

        #endregion const

        #region private attribute

        private bool _isBuyType1;
        private bool _isBuyType2;
        private int _resetTime;
        private int _nextShowTime;
        private bool _isPlayedToday;
        private bool _firstLogin;
        private PrepaidPromotionDesignTable _designTable;
        private int _showStatus = ShowStatusNone;

        #endregion private attribute

        public PrepaidPromotion()
        {
            Event = new EventDispatcher<PrepaidPromotionEvent>();
            _showStatus = ShowStatusNone;
        }

        #region properties

        public EventDispatcher<PrepaidPromotionEvent> Event { get; private set; }

        public bool IsBuyType1
        {
            get { return _isBuyType1; }
            set { _isBuyType1 = value; }
        }

        public bool IsBuyType2
        {
            get{ return _isBuyType2; }
            set{ _isBuyType2 = value; }
        }

        public int ResetTime
        {
            get { return _resetTime; }
            set{ _resetTime = value; }
        }

        public int NextShowTime
        {
            get { return _nextShowTime; }
            set{ _nextShowTime = value; }
        }

        public bool IsPlayedToday
        {
            get { return _isPlayedToday; }
            set
            {
                if (value == true)
                { // 今天可以顯示，代表今天玩過過關禮包，將幸運儲值金禮包狀態改成預設
                    SingletonBase<LuckyDeposit>.Instance.NowType = LuckyDeposit.ShowType.PrepaidPromotion;
                }
                _isPlayedToday = value;
            }
        }

        public bool FirstLogin
        {
            get { return _firstLogin; }
            set
            {
                // Only a false-to-true change writes the preference, so repeated true assignments
                // do not re-arm the first-login path after CheckShow has consumed it.
                if( _firstLogin != value && value == true )
                {
                    ClientPrefs.GameFirstLogin = 0;
                }
                _firstLogin = value;
            }
        }

        public bool IsFirstLogin
        {
            get
            {
                // This reads the stored preference, not _firstLogin: 0 means the automatic path in
                // CheckShow may still fire, and CheckShow writes 1 once it has.
                if ( ClientPrefs.GameFirstLogin == 0 )
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsAutoShow { get; private set; }

        // 判斷 UI 要自動檢查還是手動
        public int ShowUIStatus
        {
            get { return _showStatus; }
            set { _showStatus = value; }
        }

        #endregion properties

        #region public method

        public bool CheckShowPrepaidPromotion( bool isAuto )
        {
            if ( isAuto )
            {
                IsAutoShow = true;
            }
            else
            {
                IsAutoShow = false;
            }
            ConfigBilling cfgBilling = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigBilling>();
            // Any nonzero value of this billing setting suppresses the popup for both automatic
            // and manual checks.
            if(cfgBilling.UJPluginMyCard == 0)
            {
                if ( CheckShow( isAuto ) )
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        private bool CheckShow( bool isAuto )
        {
            // A zero enable value returns false before any LuckyDeposit change, unlike the
            // already-bought outcome below.
            if( SingletonBase<DefineValue>.Instance.GetPrepaidPromotionEnabled() == 0 )
            {
                return false;
            }

            if( isAuto == true )
            {
                // The first-login marker is consumed here: the server is told and the preference
                // set to 1. Later automatic checks then return false until the preference is back
                // at 0, which the FirstLogin setter does on a false-to-true change.
                if ( IsFirstLogin == true )
                {
                    RpcSender.PrepaidPromotionFirstLogin();
                    ClientPrefs.GameFirstLogin = 1;
                }
                else
                {
                    return false;
                }
            }

            int type = GetShowType();
            if ( IsShow( type ) )
            {
                return true;
            }
            // This is reached when the chosen tier is already bought, and it clears LuckyDeposit's
            // type to None.
            SingletonBase<LuckyDeposit>.Instance.NowType = LuckyDeposit.ShowType.None;
            return false;
        }

        private bool IsShow( int type )
        {
            if ( type == _BUY_TYPE_1 )
            {
                return !_isBuyType1;
            }
            else if( type == _BUY_TYPE_2 )
            {
                return !_isBuyType2;
            }
            return false;
        }

        public PrepaidPromotionDesignData GetDesignData( int type )
        {
            // The table is fetched lazily and cached; when the fetch fails nothing is cached, so
            // the next call tries again.
            if ( _designTable == null )
            {
                _designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<PrepaidPromotionDesignTable>();
                if ( _designTable == null )
                {
                    Debug.LogError( "GetDesignTable<PrepaidPromotionDesignTable> fail, break." );
                    return null;
                }
            }

            if ( _designTable.IsIDExist( type ) )
            {
                return _designTable.GetDesignData( type );
            }
            return null;
        }

        public int GetShowType()
        {
            double gold = (double)SingletonBase< Game.Project.PlayerData >.Instance.Info.PrepaidGold;
            // Gold is divided by 1000 before being compared with the configured threshold. With
            // PrepaidGold 5000 and threshold 10, gold is 5.0 and the result is tier 1; with
            // PrepaidGold 12000 it is 12.0 and the result is tier 2.
            gold /= 1000.0;
            int buyType;
            int str = SingletonBase<DefineValue>.Instance.GetPrepaidPromotionGoldAmount();
            if ( gold <= str )
            {
                buyType = _BUY_TYPE_1;
            }
            else if( gold > str )
            {
                buyType = _BUY_TYPE_2;
            }
            else
            {
                buyType = _BUY_TYPE_UNKNOWN;
            }
            return buyType;
        }

        public void Check()
        {
            // 如果現在時間大於零點時間，從 Server 檢查使有重置資料
            int nowtime = GameTime.instance.GetAdjustTime();
            if( nowtime > ResetTime )
            {
                // Assigning false skips the LuckyDeposit change in the IsPlayedToday setter, which
                // acts only on true.
                IsPlayedToday = false;
                RpcSender.PrepaidPromotion();
            }
        }

        #endregion public method
    }

    public class PrepaidPromotionData
    {
        public int is_buy_type_1;
        public int is_buy_type_2;
        public int is_played_today;
        public int reset_time;
        public bool first_login;
    }

    public class PrepaidPromotionEvent : EventBase
    {
        public PrepaidPromotionEvent()
            : base()
        { }

        public PrepaidPromotionEvent(params object[] list)
        {
            ParamsList = list;
        }

        public object[] ParamsList { get; private set; }
    }
}
