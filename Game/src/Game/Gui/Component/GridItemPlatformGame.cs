/*
 * Drives one game tile in the platform lobby. UpdateItem looks up the PlatformInfo for a game id
 * in PlayerData, and SetItem picks a visual state from its status code and sets IsOpen. A record
 * equal to the type's default, or a status outside 1 to 5, gives an empty tile. Normal, new and
 * hot tiles show either a jackpot roll-up or a race description, then apply a money lock that
 * tints every child sprite grey and wires onMoneyLockClick when the player's gold is below the
 * game's limit. Maintenance and coming-soon tiles are tinted grey, and maintenance also hides the
 * lock. IsDownload maps the game id to a scene name and asks ABDownloadManager about it.
 */
using System;
using Game.Project.Manager;

namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Common;
    using Game.Core.Common;
    using Game.Core.Extension;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Player.GamePlatform;

    public class GridItemPlatformGame : MonoBehaviour
    {
        #region View
        [SerializeField] private UILabel _jpLabel;
        [SerializeField] private UILabel _describeLabel;
        [SerializeField] private UILabel _moneyLimitLabel;
        [SerializeField] private GameObject _jpGroup;
        [SerializeField] private GameObject _qualifiedGroup;
        [SerializeField] private UISprite _specialIcon;
        #endregion

        /// <summary>
        /// 遊戲ID
        /// </summary>
        private UInt32 _gameID;

        /// <summary>
        /// 資料
        /// </summary>
        private PlatformInfo _data;

        /// <summary>
        /// 遊戲狀態變化的時後 要用的拉霸
        /// </summary>
        private UISprite[] _sprites;

        /// <summary>
        /// 設定金額鎖的點擊事件
        /// </summary>
        public UJUIEventListener.VoidDelegate onMoneyLockClick = null;

        /// <summary>
        /// 金額鎖
        /// NGUI特殊作法關係 只讀取擔當金額鎖是否顯示的功能
        /// </summary>
        public GameObject QualifiedGroup
        {
            get { return _qualifiedGroup; }
        }

        /// <summary>
        /// 開放遊玩
        /// </summary>
        public Boolean IsOpen { get; private set; }

        /// <summary>
        /// 下載狀態
        /// </summary>
        public Boolean IsDownload
        {
            get
            {
                // Only ids 1, 2 and 3 map to a scene name. Any other id passes the empty name to
                // the download check.
                var sceneName = string.Empty;
                switch (_gameID)
                {
                    case 1:
                        sceneName = "platformlobby";
                        break;
                    case 2:
                        sceneName = "lobby";
                        break;
                    case 3:
                        sceneName = "slot1lobby";
                        break;
                }
                // The property is recomputed on every read. Nothing is cached.
                return SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit(sceneName);
            }
        }

        /// <summary>
        /// 初始化遊戲按鈕
        /// </summary>
        /// <param name="gameID"></param>
        [ContextMenu("debugs")]
        public void UpdateItem(UInt32 gameID)
        {
            // _gameID is stored before the lookup so that OnUpdateData can match incoming events
            // against this tile.
            _gameID = gameID;
            _data = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(gameID);

            this.RegEvent();

            // A lookup that yields a default-valued record is rendered as an empty, closed tile,
            // and SetItem is skipped.
            if (_data.Equals(default(PlatformInfo)))
            {
                this.SetEmpty();
                return;
            }

            this.SetItem();
        }

        /// <summary>
        /// 設定空白遊戲按鈕
        /// </summary>
        private void SetEmpty()
        {
            // Only the description, the jackpot group and the special icon are reset here. Sprite
            // tints and the money lock keep whatever an earlier state left.
            this.IsOpen = false;

            this._describeLabel.gameObject.SetActive(false);
            this._jpGroup.SetActive(false);
            this._specialIcon.spriteName = string.Empty;
        }

        /// <summary>
        /// 設定遊戲按鈕
        /// </summary>
        private void SetItem()
        {
            // Codes 1, 4 and 5 open the tile and 2 and 3 close it. Any other code, for example 0,
            // falls to SetEmpty, which also sets IsOpen to false.
            switch (_data.status)
            {
                case 1:
                    this.SetNormal();
                    this.IsOpen = true;
                    break;
                case 2:
                    this.SetMaintain();
                    this.IsOpen = false;
                    break;
                case 3:
                    this.SetComingSoon();
                    this.IsOpen = false;
                    break;
                case 4:
                    this.SetNewGame();
                    this.IsOpen = true;
                    break;
                case 5:
                    this.SetHotGame();
                    this.IsOpen = true;
                    break;
                default:
                    this.SetEmpty();
                    break;
            }
        }

        /// <summary>
        /// 正常狀態
        /// </summary>
        private void SetNormal()
        {
            // Resets every child sprite to white, inactive ones included because of the true
            // argument, undoing grey from an earlier maintenance or lock state.
            var sprites = base.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = Color.white;
            }

            // A nonzero jackpot takes priority over the race text. When jp is 0 and racing is
            // neither 0 nor 1, both groups keep their previous visibility.
            if (_data.jp != 0)
            {
                // 游戲超級獎池
                this._jpGroup.SetActive(true);
                this._describeLabel.gameObject.SetActive(false);

                Double tempJp = Convert.ToDouble(_data.jp);
                _jpLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(tempJp, 4, true);
            }
            else if (_data.racing == 0)
            {
                // 裡面沒有賽事
                this._describeLabel.gameObject.SetActive(true);
                this._jpGroup.SetActive(false);
                this._describeLabel.text = string.Format(DefString.GetString(1411));
            }
            else if (_data.racing == 1)
            {
                // 裡面有賽事
                this._describeLabel.gameObject.SetActive(true);
                this._jpGroup.SetActive(false);
                this._describeLabel.text = string.Format(DefString.GetString(1412));
            }

            // The special icon is optional. When present it is cleared here, so that SetNewGame
            // and SetHotGame can set their badge after this call.
            if (_specialIcon != null)
            {
                _specialIcon.spriteName = string.Empty;
            }

            // 檢查碼量
            this.OnUpdateQualified(_data.moneyLimit <= Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold));
        }

        /// <summary>
        /// 即將開幕
        /// </summary>
        private void SetComingSoon()
        {
            // A coming-soon tile is only greyed and described. The money lock group is not touched
            // in this state.
            var sprites = base.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = Color.gray;
            }

            this._jpGroup.SetActive(false);
            this._describeLabel.gameObject.SetActive(true);
            this._describeLabel.text = string.Format(DefString.GetString(1414));

            if (_specialIcon != null)
            {
                _specialIcon.spriteName = string.Empty;
            }
        }

        /// <summary>
        /// 維護中
        /// </summary>
        private void SetMaintain()
        {
            var sprites = base.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = Color.gray;
            }

            this._jpGroup.SetActive(false);
            this._describeLabel.gameObject.SetActive(true);
            this._describeLabel.text = string.Format(DefString.GetString(1413));

            if (_specialIcon != null)
            {
                _specialIcon.spriteName = string.Empty;
            }

            // During maintenance the lock overlay is hidden and its click cleared, whatever the
            // player's gold.
            this.OnUpdateQualifiedWhenMaintain();
        }

        /// <summary>
        /// New狀態
        /// </summary>
        private void SetNewGame()
        {
            // SetNormal runs first because it clears the special icon, and the "new" badge must be
            // written after that.
            this.SetNormal();
            if (_specialIcon != null)
            {
                _specialIcon.spriteName = "new";
            }
        }

        /// <summary>
        /// Hot狀態
        /// </summary>
        private void SetHotGame()
        {
            // SetNormal runs first for the same reason as in SetNewGame, then the "hot" badge
            // overrides the cleared icon.
            this.SetNormal();
            if (_specialIcon != null)
            {
                _specialIcon.spriteName = "hot";
            }
        }

        /// <summary>
        /// 註冊事件
        /// </summary>
        private void RegEvent()
        {
        }

        /// <summary>
        /// 反註冊事件
        /// </summary>
        private void UnregEvent()
        {
        }

        /// <summary>
        /// 遊戲狀態更新
        /// </summary>
        /// <param name="e"></param>
        private void OnUpdateData(GamePlatformEvent e)
        {
            // The first event parameter is unboxed as UInt32, so a boxed value of another type
            // throws InvalidCastException. Only an event for this tile's own game triggers a
            // rebuild.
            var gameID = (UInt32)e.paramsList[0];
            if (gameID == this._gameID)
            {
                this.UpdateItem(this._gameID);
            }
        }

        /// <summary>
        /// 金額鎖
        /// </summary>
        /// <param name="isQulified"></param>
        private void OnUpdateQualified(Boolean isQulified)
        {
            // Both lock widgets are optional. If either is missing, no lock is shown and the tints
            // set by SetNormal stay white.
            if (this._qualifiedGroup == null || _moneyLimitLabel == null)
            {
                return;
            }

            // The sprite list is collected on first use and then reused, so child sprites added
            // later are not re-tinted.
            if (this._sprites == null)
            {
                this._sprites = base.GetComponentsInChildren<UISprite>(true);
            }

            // SetNormal passes moneyLimit <= gold. For example, a limit of 50000 with 49999 gold
            // locks the tile, and 50000 gold unlocks it.
            if (isQulified)
            {
                this._qualifiedGroup.SetActive(false);
                for (var i = 0; i < this._sprites.Length; i++)
                {
                    this._sprites[i].color = Color.white;
                }

                this._qualifiedGroup.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else
            {
                this._qualifiedGroup.SetActive(true);
                this._moneyLimitLabel.text = string.Format(DefString.GetString(1418), (this._data.moneyLimit/10000).ToString());
                for (var i = 0; i < this._sprites.Length; i++)
                {
                    this._sprites[i].color = Color.grey;
                }

                // The delegate is read at this moment, so assigning onMoneyLockClick later only
                // takes effect on the next update of a locked tile.
                this._qualifiedGroup.GetAddComponent<UJUIEventListener>().onClick = this.onMoneyLockClick;
            }
        }

        /// <summary>
        /// 金額鎖
        /// </summary>
        private void OnUpdateQualifiedWhenMaintain()
        {
            if (this._qualifiedGroup == null || _moneyLimitLabel == null)
            {
                return;
            }

            this._qualifiedGroup.SetActive(false);
            this._qualifiedGroup.GetAddComponent<UJUIEventListener>().onClick = null;
        }

        private void OnAwake()
        {
            // Fills the same sprite cache that OnUpdateQualified otherwise fills lazily.
            this._sprites = base.GetComponentsInChildren<UISprite>(true);
        }

        private void OnDisable()
        {
            // Runs whenever the tile's object is disabled.
            this.UnregEvent();
        }
    }
}
