/*
 * Drives the end-of-round settlement panel: a four-row player list, one of two score panels
 * (normal or ranked), a countdown timer, OK and show-tiles buttons, and win, chucker or self-pick
 * highlight tweens. A caller runs Reset, fills the panel through the Set methods, then calls Show.
 * Show plays the slide-in tween, and only when that tween finishes does ShowEffect place and play
 * the highlight chosen by SetWinEffect or SetSelfPickEffect. Hide plays the slide-out tween and
 * sets the scale to zero afterwards. Both buttons go through one click handler to callbacks that
 * the caller supplies and Reset clears.
 */
using Game.Common;
using System;
using Game.Project.Data;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

namespace Game.Gui.Component
{
    public class UiMjRoundSettlement : MonoBehaviour
    {

        /// <summary>
        /// Labels and scroll view of the normal score panel; the three win labels form parallel
        /// columns, one line per scoring entry.
        /// </summary>
        [Serializable]
        public class NormalSettlementInfo
        {
            public GameObject gameObj;
            public UILabel winCardTypes;
            public UILabel winCounts;
            public UILabel winUints;
            public UILabel total;
            public UIScrollView scrollView;

            /// <summary>
            /// Scroll position and clip offset captured by InitScrollView, so that ResetScrollView
            /// can return the list to its starting scroll before new content is shown.
            /// </summary>
            private Vector3 originalScrollViewPos;
            private Vector2 originalClipOffset;
            public void InitScrollView()
            {
                originalScrollViewPos = new Vector3(this.scrollView.gameObject.transform.localPosition.x, this.scrollView.gameObject.transform.localPosition.y, this.scrollView.gameObject.transform.localPosition.z);
                originalClipOffset = new Vector2(this.scrollView.panel.clipOffset.x, this.scrollView.panel.clipOffset.y);
            }
            /// <summary>
            /// Restores the captured values. InitScrollView must have run first, which Reset
            /// ensures; until then both fields hold zero vectors.
            /// </summary>
            public void ResetScrollView()
            {
                this.scrollView.gameObject.transform.localPosition = originalScrollViewPos;
                this.scrollView.panel.clipOffset = originalClipOffset;
            }
            /// <summary>
            /// Builds three newline-joined columns with no trailing newline. For example, types
            /// ["A","B"] and counts [8,16] give "A\nB", "8\n16" and string 1212 on two lines. If
            /// any target label is unassigned nothing changes; a null list clears all three labels.
            /// </summary>
            public void SetWinInfo(List<string> winCardTypes, List<uint> winCounts)
            {
                if (this.winCardTypes == null || this.winCounts == null || this.winUints == null)
                {
                    return;
                }
                if (winCardTypes == null || winCounts == null)
                {
                    this.winCardTypes.text = string.Empty;
                    this.winCounts.text = string.Empty;
                    this.winUints.text = string.Empty;
                    return;
                }
                var sb1 = string.Empty;
                for (int i = 0; i < winCardTypes.Count; i++)
                {
                    sb1 += string.Format("{0}{1}", winCardTypes[i], i == winCardTypes.Count - 1 ? string.Empty : "\n");
                }
                var sb2 = string.Empty;
                for (int i = 0; i < winCounts.Count; i++)
                {
                    sb2 += string.Format("{0}{1}", winCounts[i], i == winCounts.Count - 1 ? string.Empty : "\n");
                }
                var sb3 = string.Empty;
                // Repeats the same unit string once per count, so this column has as many lines as
                // the counts column.
                for (int i = 0; i < winCounts.Count; i++)
                {
                    sb3 += string.Format("{0}{1}", DefString.GetString(1212), i == winCounts.Count - 1 ? string.Empty : "\n");
                }
                this.winCardTypes.text = sb1;
                this.winCounts.text = sb2;
                this.winUints.text = sb3;
            }
            /// <summary>
            /// Passes string 1211 to string.Format as the format, with a space as argument {0} and
            /// the total as argument {1}; nothing is written if the label is unassigned.
            /// </summary>
            public void SetTotal(uint total)
            {
                if (this.total == null)
                {
                    return;
                }
                this.total.text = string.Format(DefString.GetString(1211), " ", total);
            }
        }

        /// <summary>
        /// Same layout and behaviour as NormalSettlementInfo, plus three labels for ranking points
        /// and rank.
        /// </summary>
        [Serializable]
        public class RankSettlementInfo
        {
            public GameObject gameObj;
            public UILabel winCardTypes;
            public UILabel winCounts;
            public UILabel winUints;
            public UILabel total;
            public UILabel gainPoint;
            public UILabel nowPoint;
            public UILabel nowRank;
            public UIScrollView scrollView;

            private Vector3 originalScrollViewPos;
            private Vector2 originalClipOffset;
            public void InitScrollView()
            {
                originalScrollViewPos = new Vector3(this.scrollView.gameObject.transform.localPosition.x, this.scrollView.gameObject.transform.localPosition.y, this.scrollView.gameObject.transform.localPosition.z);
                originalClipOffset = new Vector2(this.scrollView.panel.clipOffset.x, this.scrollView.panel.clipOffset.y);
            }
            public void ResetScrollView()
            {
                this.scrollView.gameObject.transform.localPosition = originalScrollViewPos;
                this.scrollView.panel.clipOffset = originalClipOffset;
            }
            /// <summary>
            /// Writes the three values as plain numbers; it is skipped entirely if any of the three
            /// labels is unassigned.
            /// </summary>
            public void SetRankInfo(uint gainPoint, uint nowPoint, uint nowRank)
            {
                if (this.gainPoint == null || this.nowPoint == null || this.nowRank == null)
                {
                    return;
                }
                this.gainPoint.text = gainPoint.ToString();
                this.nowPoint.text = nowPoint.ToString();
                this.nowRank.text = nowRank.ToString();
            }
            public void SetWinInfo(List<string> winCardTypes, List<uint> winCounts)
            {
                if (this.winCardTypes == null || this.winCounts == null || this.winUints == null)
                {
                    return;
                }
                if (winCardTypes == null || winCounts == null)
                {
                    this.winCardTypes.text = string.Empty;
                    this.winCounts.text = string.Empty;
                    this.winUints.text = string.Empty;
                    return;
                }
                var sb1 = string.Empty;
                for (int i = 0; i < winCardTypes.Count; i++)
                {
                    sb1 += string.Format("{0}{1}", winCardTypes[i], i == winCardTypes.Count - 1 ? string.Empty : "\n");
                }
                var sb2 = string.Empty;
                for (int i = 0; i < winCounts.Count; i++)
                {
                    sb2 += string.Format("{0}{1}", winCounts[i], i == winCounts.Count - 1 ? string.Empty : "\n");
                }
                var sb3 = string.Empty;
                for (int i = 0; i < winCounts.Count; i++)
                {
                    sb3 += string.Format("{0}{1}", DefString.GetString(1212), i == winCounts.Count - 1 ? string.Empty : "\n");
                }
                this.winCardTypes.text = sb1;
                this.winCounts.text = sb2;
                this.winUints.text = sb3;
            }
            public void SetTotal(uint total)
            {
                if (this.total == null)
                {
                    return;
                }
                this.total.text = string.Format(DefString.GetString(1211), " ", total);
            }
        }

        public UIButton okBtn;
        public UIButton showTilesBtn;
        public UIPlayTween moveInOut;
        public UIPlayTween win;
        public UIPlayTween chucker;
        public UIPlayTween selfPick;
        public UjScrollView roundSettlementInfoScrollView;
        public NormalSettlementInfo normalSettlementInfo;
        public RankSettlementInfo rankSettlementInfo;
        public UiMjTimer timer;
        
        /// <summary>
        /// Caller callbacks fired by OnBtnClick; null means the click does nothing.
        /// </summary>
        private Action _okBtnCb;
        private Action _showTilesBtnCb;
        /// <summary>
        /// 0 selects the win-plus-chucker highlight and 1 the self-pick highlight; the positions
        /// are seat rows 1 to 4, mapped to screen positions in ShowEffect.
        /// </summary>
        private int _effectType;
        private int _winPos;
        private int _losePos;

        /// <summary>
        /// Guards the one-time capture of both scroll views' starting positions in Reset.
        /// </summary>
        private bool scrollViewInit = false;

        /// <summary>
        /// Both buttons share OnBtnClick, which tells them apart by the clicked GameObject.
        /// </summary>
        private void Start()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(this.okBtn.gameObject).onClick = OnBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(this.showTilesBtn.gameObject).onClick = OnBtnClick;
        }
        /// <summary>
        /// Returns the panel to an empty, hidden state. The settlement calls run normal then
        /// ranked, so afterwards the ranked panel is the active one and both are emptied. Scale
        /// zero hides the panel while it stays active.
        /// </summary>
        public void Reset()
        {
            // Capture happens on the first Reset only, before the settlement setters below call
            // ResetScrollView.
            if (!scrollViewInit)
            {
                scrollViewInit = true;
                this.normalSettlementInfo.InitScrollView();
                this.rankSettlementInfo.InitScrollView();
            }
            SetOkBtnCb(null);
            SetShowTilesBtnCb(null);
            SetTimer(0, null);
            timer.Reset();
            SetPlayerInfos(null, null, null, null, null, null);
            SetNormalSettlement(null, null, 0);
            SetRankSettlement(null, null, 0, 0, 0, 0);
            win.gameObject.SetActive(false);
            chucker.gameObject.SetActive(false);
            selfPick.gameObject.SetActive(false);
            transform.localScale = Vector3.zero;
            _effectType = 0;
            _winPos = 0;
            _losePos = 0;
        }
        public void SetOkBtnCb(Action btnCb)
        {
            _okBtnCb = btnCb;
        }
        public void SetShowTilesBtnCb(Action btnCb)
        {
            _showTilesBtnCb = btnCb;
        }
        public void SetTimer(int timer, Action timeUpCb)
        {
            this.timer.SetTimeUpCb(timeUpCb);
            this.timer.SetTimer(timer);
        }
        /// <summary>
        /// Always fills exactly four rows. Each list is used only when it is non-null and
        /// non-empty; it is then indexed by row, so it needs at least four entries. A null or empty
        /// list gives the row an empty nickname, zero points and money, no item icons, and roleId
        /// 0, which hides the role icon.
        /// </summary>
        public void SetPlayerInfos(List<string> nicknames, List<double> gainPoints, List<double> gainMoneys, List<List<ItemDetail>> itemIconDetails, List<int> roleIds, List<int> roleStates)
        {
            roundSettlementInfoScrollView.Reposition(null);
            roundSettlementInfoScrollView.SetContent<UiMjRoundSettlementInfo>(4, (uiItem, index) =>
            {
                uiItem.SetNickname(nicknames == null || nicknames.Count == 0 ? string.Empty : nicknames[index]);
                uiItem.SetGainPoint(gainPoints == null || gainPoints.Count == 0 ? 0 : gainPoints[index]);
                uiItem.SetGainMoney(gainMoneys == null || gainMoneys.Count == 0 ? 0 : gainMoneys[index]);
                uiItem.SetItemIcons(itemIconDetails == null || itemIconDetails.Count == 0 ? null : itemIconDetails[index]);
                uiItem.SetMMIcon(roleIds == null || roleIds.Count == 0 ? 0 : roleIds[index], roleStates == null ||roleStates.Count == 0 ? 0 : roleStates[index]);
            });
        }
        /// <summary>
        /// Shows the normal panel, hides the ranked one and scrolls back to the captured start
        /// before filling the labels.
        /// </summary>
        public void SetNormalSettlement(List<string> cardTypePointStrings, List<uint> scorings, uint totalScoring)
        {
            normalSettlementInfo.gameObj.SetActive(true);
            rankSettlementInfo.gameObj.SetActive(false);
            normalSettlementInfo.ResetScrollView();
            normalSettlementInfo.SetWinInfo(cardTypePointStrings, scorings);
            normalSettlementInfo.SetTotal(totalScoring);
        }
        /// <summary>
        /// Mirror of SetNormalSettlement for the ranked panel, which also fills points and rank.
        /// </summary>
        public void SetRankSettlement(List<string> cardTypePointStrings, List<uint> scorings, uint totalScoring, uint gainRankPoint, uint nowRankPoint, uint nowRank)
        {
            rankSettlementInfo.gameObj.SetActive(true);
            normalSettlementInfo.gameObj.SetActive(false);
            rankSettlementInfo.ResetScrollView();
            rankSettlementInfo.SetWinInfo(cardTypePointStrings, scorings);
            rankSettlementInfo.SetTotal(totalScoring);
            rankSettlementInfo.SetRankInfo(gainRankPoint, nowRankPoint, nowRank);
        }
        public void SetWinEffect(int winPos, int chuckerPos)
        {
            _effectType = 0;
            _winPos = winPos;
            _losePos = chuckerPos;
        }
        /// <summary>
        /// Leaves _losePos as it was; the self-pick branch of ShowEffect does not read it.
        /// </summary>
        public void SetSelfPickEffect(int winPos)
        {
            _effectType = 1;
            _winPos = winPos;
        }
        private void ShowEffect()
        {
            // Maps seat index 1 to 4 to rows 160 units apart; effect 2 (the chucker marker) sits
            // 30 units lower than the others. For example, seat 3 gives (40, -66) for the win or
            // self-pick marker and (40, -96) for the chucker. Any other index returns
            // Vector3.zero.
            Func<int, int, Vector3> getLocalPos = (effect, posIndex) =>
            {
                Vector3 vec = Vector3.zero;
                switch (posIndex)
                {
                    case 1:
                        vec = effect == 2 ? new Vector3(40f, 224f, 0f) : new Vector3(40f, 254f, 0);
                        break;
                    case 2:
                        vec = effect == 2 ? new Vector3(40f, 64f, 0f) : new Vector3(40f, 94f, 0f);
                        break;
                    case 3:
                        vec = effect == 2 ? new Vector3(40f, -96f, 0f) : new Vector3(40f, -66f, 0f);
                        break;
                    case 4:
                        vec = effect == 2 ? new Vector3(40f, -256f, 0f) : new Vector3(40f, -226f, 0f);
                        break;
                    default:
                        break;
                }
                return vec;
            };
            if (_effectType == 0)
            {
                selfPick.gameObject.SetActive(false);
                win.gameObject.transform.localPosition = getLocalPos(0, _winPos);
                // Each marker plays tween group 0 first; when it finishes, the handler switches to
                // group 2 and plays again. EventDelegate.Set replaces any earlier handler, so
                // repeated showings do not stack handlers.
                EventDelegate.Set(this.win.onFinished, () =>
                {
                    this.win.tweenGroup = 2;
                    this.win.Play(true);
                });
                // The group must be set back to 0 before the first Play, because the finished
                // handler left it at 2 from the previous showing.
                this.win.tweenGroup = 0;
                chucker.gameObject.transform.localPosition = getLocalPos(2, _losePos);
                EventDelegate.Set(this.chucker.onFinished, () =>
                {
                    this.chucker.tweenGroup = 2;
                    this.chucker.Play(true); 
                });
                this.chucker.tweenGroup = 0;
                win.Play(true);
                chucker.Play(true);
            }
            else
            {
                // Self-pick has no chucker, so both markers of the win branch are hidden.
                win.gameObject.SetActive(false);
                chucker.gameObject.SetActive(false);
                selfPick.gameObject.transform.localPosition = getLocalPos(1, _winPos);
                EventDelegate.Set(this.selfPick.onFinished, () =>
                {
                    this.selfPick.tweenGroup = 2;
                    this.selfPick.Play(true);
                });
                this.selfPick.tweenGroup = 0;
                selfPick.Play(true);
            }
        }
        /// <summary>
        /// The highlight waits for the slide-in tween: ShowEffect runs from its finished handler,
        /// not directly.
        /// </summary>
        public void Show()
        {
            transform.localScale = Vector3.one;
            timer.Play();
            EventDelegate.Set(this.moveInOut.onFinished, () =>
            {
                ShowEffect();
            });
            // DoNotDisable stops the tween from deactivating the panel when it finishes.
            this.moveInOut.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            this.moveInOut.tweenGroup = 0;
            moveInOut.Play(true);
            // Only the visible panel's labels get their colliders resized to the text set earlier.
            if (normalSettlementInfo.gameObj.activeSelf)
            {
                this.normalSettlementInfo.winCardTypes.ResizeCollider();
                this.normalSettlementInfo.winCounts.ResizeCollider();
                this.normalSettlementInfo.winUints.ResizeCollider();
            }
            if (rankSettlementInfo.gameObj.activeSelf)
            {
                this.rankSettlementInfo.winCardTypes.ResizeCollider();
                this.rankSettlementInfo.winCounts.ResizeCollider();
                this.rankSettlementInfo.winUints.ResizeCollider();
            }
        }
        /// <summary>
        /// Replaces Show's finished handler, so the slide-out tween (group 1) sets the scale to
        /// zero instead of starting the highlight again.
        /// </summary>
        public void Hide()
        {
            timer.Reset();
            EventDelegate.Set(this.moveInOut.onFinished, () =>
            {
                transform.localScale = Vector3.zero;
            });
            this.moveInOut.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            this.moveInOut.tweenGroup = 1;
            moveInOut.Play(true);
        }
        /// <summary>
        /// Compares the clicked object against each button's GameObject; clicks with no callback
        /// set are ignored.
        /// </summary>
        void OnBtnClick(GameObject obj)
        {
            if (obj == this.okBtn.gameObject)
            {
                if (_okBtnCb != null)
                {
                    _okBtnCb();
                }
            }
            else if (obj == this.showTilesBtn.gameObject)
            {
                if (_showTilesBtnCb != null)
                {
                    _showTilesBtnCb();
                }
            }
        }
    }
}
