/*
 * Shows a confirmation panel for a gold transfer. Show sets the items label, activates the object,
 * initialises the VIP and mobile sub-panel, starts the opening tween and fills the amount labels.
 * The amounts come from the shared gold bank panel, the player's data and the VIP fee table. Hide
 * plays the closing tween, and each tween's finish callback sets the object's active state to
 * match its direction.
 */
using Game.Core.Common;
using Game.Project;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Scene;
using Game.Form.Table;
using Game.Common;

namespace Game.Gui.Component
{
    public class UiGoldBankTransferConfirm : MonoBehaviour
    {
        [SerializeField]
        private UILabel _directionsLabel;          //交易单说明
        [SerializeField]
        private UILabel _itemsLabel;               //交易项目
        [SerializeField]
        private UILabel _payeeNameLabel;           //收款人姓名
        [SerializeField]
        private UILabel _transferAmountLabel;      //转账金
        [SerializeField]
        private UILabel _feeLabel;                 //手续费
        [SerializeField]
        private UILabel _obtainedPropertyLabel;    //到账金额
        [SerializeField]
        private UILabel _originPropertyLabel;      //原有财产
        [SerializeField]
        private UILabel _remainingPropertyLabel;   //剩余财产
        [SerializeField]
        private UiGoldBankVipAndMobile _uiGoldBankVipAndMobile;
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        private void Awake()
        {
            // Starts hidden, so the panel only appears once Show activates it.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        public void Show(EventDelegate.Callback finishCb = null)
        {
            _itemsLabel.text = DefString.GetString(3123);
            gameObject.SetActive(true);
            _uiGoldBankVipAndMobile.InitData();
            PlayTweener(true, finishCb);
            // Labels are filled in the same call as the tween start, so they are already set when
            // the panel becomes visible.
            InitData();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            PlayTweener(false, finishCb);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            string payeeName = SingletonBase<SceneGlobal>.Instance.PanelGoldBank.PayeeName;
            int transferAmount = SingletonBase<SceneGlobal>.Instance.PanelGoldBank.TransferAmount;
            int vipRank = SingletonBase<PlayerData>.Instance.Info.VipRank;
            int feeRate = SingletonBase<DesignTableManager>.Instance.GetDesignTable<VipDesignTable>().GetFeeRateByVipRank(vipRank);
            double origProperty = SingletonBase<PlayerData>.Instance.Info.Gold; // 当前财产

            _payeeNameLabel.text = payeeName;
            _transferAmountLabel.text = transferAmount.ToString("N0");
            // The fee rate is a whole percentage, and integer division drops the remainder: a
            // transfer of 1,234 at rate 3 gives 3702 / 100 = 37.
            var result = transferAmount * feeRate / 100;
            _feeLabel.text = result.ToString("N0"); // 手续费（手续费 = 转账金额 * 手续费比率）
            _obtainedPropertyLabel.text = (transferAmount - result).ToString("N0"); // 到账金额（到账金额 = 转账金额 - 手续费）
            _originPropertyLabel.text = (origProperty + transferAmount).ToString("N0"); // 原有财产（原有财产 = 当前财产 + 转账金额）
            _remainingPropertyLabel.text = origProperty.ToString("N0"); // 剩余财产
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Captures the direction, so the object stays active after the opening tween and is
            // deactivated once the closing tween ends.
            EventDelegate.Callback callback = () =>
            {
                gameObject.SetActive(isForward);
            };
            // The true flag registers the delegate as one-shot, so callbacks do not pile up over
            // repeated Show and Hide calls.
            EventDelegate.Add(_uiPlayTween.onFinished, callback, true);
            if (finishCb != null) EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            // Group 0 holds the opening tweens and group 1 the closing ones; both are played
            // forward.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
    }
}
