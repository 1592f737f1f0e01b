/*
 * Info panel for one role in the photo screen. SetRoleInfo fills the role text from design tables
 * and counts the role's public clothes. SetStampCount sets the progress text, bar and button image
 * from counts the caller supplies. SetStepStampMax maps a collection stage to its required amount.
 * ShowUseCoinToBuyStamp asks for confirmation, then either sends a gold purchase to the server or
 * offers a deposit. Show and hide animate with all input locked until the tween ends, and the
 * collection button forwards clicks to _btnCb without arguments.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Project;
using Game.Core.Extension;
using Game.Form.Row;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Core.Scene;
using Game.Project.Manager;
using UnityEngine;
using System;
using Game.Form.Table;

namespace Game.Gui.Component
{
    /// <summary>
    /// UiPhotoRoleInfo.cs
    /// 人物信息界面工具类
    /// </summary>
    public class UiPhotoRoleInfo : MonoBehaviour
    { 
        /// <summary>
        /// 角色切换界面动态效果
        /// </summary>
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// 角色类别
        /// </summary>
        [SerializeField]
        private UILabel _roleType;

        /// <summary>
        /// 角色简介
        /// </summary>
        [SerializeField]
        private UILabel _roleIntroduce;

        /// <summary>
        /// 服装收藏标题
        /// </summary>
        [SerializeField]
        private UILabel _stampTitle;

        /// <summary>
        /// 服装收藏介绍
        /// </summary>
        [SerializeField]
        private UILabel _stampIntroduce;

        /// <summary>
        /// 收藏进度数量
        /// </summary>
        [SerializeField]
        private UILabel _stampCount;

        /// <summary>
        /// 收藏限制数量
        /// </summary>
        [SerializeField]
        private UILabel _stampLimit;

        /// <summary>
        /// 收藏进度条
        /// </summary>
        [SerializeField]
        private UIProgressBar _stampBar;

        /// <summary>
        /// 收藏解锁/购买按钮
        /// </summary>
        [SerializeField]
        private UIButton _stampBtn;

        /// <summary>
        /// The button's text is a sprite, switched between the buy image and the unlock image by
        /// SetStampCount.
        /// </summary>
        [SerializeField]
        private UISprite _stampBtnName;

        /// <summary>
        /// 收藏按钮回调
        /// </summary>
        private Action _btnCb;

        void Start()
        {
            _stampBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
        }

        #region Base

        public void ShowRoleInfo(Action finishCb = null)
        {
            // The sound plays before activation, so it is heard even while the in-tween is still
            // running.
            SceneGlobal.Instance.PlaySound("sys_ui");
            gameObject.SetActive(true);
            PlayTweener(true, () =>
            {
                if (finishCb != null)
                {
                    finishCb();
                }
            });
        }

        /// <summary>
        /// 隐藏人物信息界面
        /// </summary>
        public void HideRoleInfo(Action finishCb = null)
        {
            PlayTweener(false, () =>
            {
                // Deactivates only after the out-tween ends, then runs finishCb.
                gameObject.SetActive(false);
                if (finishCb != null)
                {
                    finishCb();
                }
            });
        }

        #endregion

        #region RoleInfo

        /// <summary>
        /// 设置人物信息
        /// </summary>
        public void SetRoleInfo(int roleId)
        {
            //血型、星座、身型、人物简介、服装简介
            var designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RoleZhDesignTable>();
            // The role's text row is looked up directly by roleId.
            var designData = designTable.GetDesignData(roleId);
            // String 111 is filled with constellation, blood type and body type, in that order.
            _roleType.text = string.Format(DefString.GetString(111), designData.Constellation,
                designData.BloodType, designData.BodyType);
            _roleIntroduce.text = designData.Introduce;
            _stampTitle.text = DefString.GetString(109);
            _stampIntroduce.text = designData.StampIntroduce;

            //统计公开的服装数量
            RoleClothesDesignData designData2 = null;
            int count = 0;
            // Checks clothes ids roleId * 100 + 1 through + 8; for example, role 2 checks 201–208.
            // Missing rows and rows with is_public 0 are not counted.
            for (int i = 1; i <= 8; i++)
            {
                int noId = roleId * 100 + i;
                designData2 = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RoleClothesDesignTable>().GetDesignData(noId);
                if (designData2 == null || designData2.is_public == 0)
                {
                    continue;
                }
                count++;
            }
            // The limit label shows how many public clothes the role has.
            _stampLimit.text = string.Format(DefString.GetString(139), count);
        }

        /// <summary>
        /// 设置收藏进度
        /// </summary>
        public void SetStampCount(int clothesCount, int count, int needCount)
        {
            string colorRed = "[FF0000]";

            // The current count turns red once it reaches needCount. Otherwise it is blue, and
            // needCount itself is always red.
            string colorMessage = count >= needCount ? colorRed : "[0075A9]";
            // String 122 takes, in order: clothesCount, the count colour, count, red, and
            // needCount.
            string collectionStr = string.Format(DefString.GetString(122), clothesCount, colorMessage, count, colorRed, needCount);

            string showCollectionStr = (clothesCount > 8) ? DefString.GetString(123) : collectionStr;

            _stampCount.text = showCollectionStr;
            // Above eight clothes, string 123 replaces the progress text, the bar is full and the
            // button shows the buy image. Otherwise the count decides the image.
            if (clothesCount > 8)
            {
                SetBuySpriteName();
                SetStampBar(1, 1);
            }
            else
            { 
                // Reaching needCount switches the button to unlock. Below it, the button offers
                // buy. The bar shows count against needCount in both cases.
                if (count >= needCount)
                {
                    SetUnlockSpriteName();
                    SetStampBar(count, needCount);
                }
                else
                {
                    //其次按钮为购买
                    SetBuySpriteName();
                    SetStampBar(count, needCount);
                }
            }

        }

        /// <summary>
        /// 获取下一阶段的数值
        /// </summary>
        public int SetStepStampMax(int count)
        {
            var currencyCost = 0;
            // Stage 0 to 7 asks for stamp value stage + 1; for example, count 2 gives
            // GetRoleClothesStamp(3). Any other count returns 0.
            switch (count)
            {
                case 0:
                   
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(1);
                    break;

                case 1:
                    
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(2);
                    break;

                case 2:
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(3);
                    break;

                case 3:
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(4);
                    break;

                case 4:
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(5);
                    break;
                case 5:
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(6);
                    break;
                case 6:
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(7);
                    break;
                case 7:
                    currencyCost = SingletonBase<DefineValue>.Instance.GetRoleClothesStamp(8);
                    break;
                default:
                    currencyCost = 0;
                    break;
            }
            return currencyCost;
        }

        public void ShowUseCoinToBuyStamp(string msg, int amount, int roleId)
        {
            var cancelData = new PopupBtnData(DefString.Cancel, null);
            var confirmData = new PopupBtnData(DefString.Confirm, () =>
            {
                // Not enough gold opens a deposit prompt instead of buying, and logs a trace point
                // when the deposit button is pressed.
                if (SingletonBase<PlayerData>.Instance.Info.Gold < amount)
                {
                    PopupBtnData dataRecharge = new PopupBtnData(DefString.GetString(308), () =>
                    {
                        //埋点，点充值按钮
                        SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHOTO_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY);
                        SingletonBase<DepositManager>.Instance.RequestDeposit();
                    });
                    PopupBtnData dataCancle = new PopupBtnData(DefString.Cancel, null);
                    var depositBtns = new System.Collections.Generic.List<PopupBtnData> { dataRecharge, dataCancle };
                    SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(301, DefString.GetString(301), depositBtns);
                }
                else
                {
                    // roleId and amount are sent as uint. The purchase result is not handled here.
                    SolbeNix.ServerRpc.BuyStampByGold((uint) roleId, (uint) amount);
                }
            });
            // Confirm is listed before cancel.
            var cancelcbs = new System.Collections.Generic.List<PopupBtnData> { confirmData, cancelData };
            // The coin box receives the price as a double.
            SceneGlobal.Instance.PopupWndMgr.CoinMessageBox.Show(msg, cancelcbs, Convert.ToDouble(amount));
        }

        #endregion

        #region Button

        /// <summary>
        /// 设置按钮回调
        /// </summary>
        public void SetBtnCb(Action btnCb)
        {
            _btnCb = btnCb;
        }
        private void OnBtnClick(GameObject obj)
        {
            // Only the stamp button forwards the click.
            if (obj == _stampBtn.gameObject)
            {
                _btnCb();
            }
            
        }
        #endregion

        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="count"></param>
        /// <param name="needCount"></param>
        private void SetStampBar(int count, int needCount)
        {
            //当count大于needCount时，默认为1
            float result = (float) count/ (float) needCount;
            // The division is done in float and clamped, so 5 of 4 gives 1.25 and then 1. With
            // needCount 0 and count above 0 the result is infinity, which also clamps to 1.
            if (result >= 1)
            {
                result = 1;
            }
            _stampBar.value = result;
        }

        /// <summary>
        /// 设置收藏按钮为购买样式
        /// </summary>
        private void SetBuySpriteName()
        {
            _stampBtnName.spriteName = "photo_btn_txt_buy";
        }

        /// <summary>
        /// 设置收藏按钮为解锁样式
        /// </summary>
        private void SetUnlockSpriteName()
        {
            _stampBtnName.spriteName = "photo_btn_txt_unlock02";
        }

        #region PlayTweener

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Same lock-and-tween routine as the clothes panel, under its own key.
            var lockKeyString = "PhotoRoleInfoTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            //添加解锁回调
            EventDelegate.Callback unlockCb = delegate { SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString); };
            EventDelegate.Add(_uiPlayTween.onFinished, unlockCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Group 0 plays in and group 1 plays out. The lock release and finishCb are one-shot
            // handlers on onFinished.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        #endregion
    }
}
