/*
 * Builds the derby results screen once Show is called. It reads bet, ranking and settlement data
 * from the player's derby game data, fills a grid with single-horse and horse-pair rows for the
 * top finishers, shows jackpot state and ticket numbers, and picks a win tier that sets the title,
 * sound, animation and Facebook button. ShowResult then polls a countdown every quarter second;
 * when it expires on the derbyplay scene, the game returns to the last main scene. The Facebook
 * button captures a screenshot, and a coroutine waits for the file before posting it.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Player;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using SolbeNix;
using com.telveza.mars;

namespace Game.Gui.Panel
{
    public class PanelDerbySettle : PanelBase
    {
        private const float SCREENSHOT_WAIT_SECOND = 1.5f;

        [SerializeField]
        private UIGrid _detailGrid;

        [SerializeField]
        private UILabel _jpMoneyWinLabel;

        [SerializeField]
        private UILabel _totalWinLabel;

        [SerializeField]
        private UILabel _jpLabel;

        [SerializeField]
        private UILabel _bigWinLabel;

        [SerializeField]
        private UILabel _totalWinNoBetLabel;

        [SerializeField]
        private GameObject _btnEnd;

        [SerializeField]
        private GameObject _btnPostFB;

        [SerializeField]
        private GameObject _groupCountDown;

        [SerializeField]
        private UISprite _bigTitleSprite;

        [SerializeField]
        private UISprite _finalCountDownSprite;

        [SerializeField]
        private Transform _lotteryParent;

        /// <summary>
        /// Button slots used by RepositionBtn: index 0 when one button is visible, indices 1 and 2
        /// when two are.
        /// </summary>
        [SerializeField]
        private Transform[] _btnAnchors;

        /// <summary>
        /// Rows by index: 0 is cloned for each single-horse row, 1 for each pair row, and 2 is the
        /// JP row that Show hides and JpMoneyPrint shows again.
        /// </summary>
        [SerializeField]
        private GameObject[] _printDetail = new GameObject[3];


        /// <summary>
        /// Win-tier thresholds, as multiples of the total bet, compared in ascending order by
        /// SetTotalWin; each tier is reachable only while big &lt; super &lt; mega.
        /// </summary>
        [SerializeField]
        private int bigwinmultiple = 10;

        [SerializeField]
        private int superwinmultiple = 20;

        [SerializeField]
        private int megawinmultiple = 30;

        /// <summary>
        /// SetTotalWin plays this one for wins above bigwinmultiple up to superwinmultiple;
        /// _superwinAni covers up to megawinmultiple, and _megawinAni covers anything above that
        /// and every jackpot.
        /// </summary>
        [SerializeField]
        private derby_award_bigwin _bigwinAni;

        [SerializeField]
        private derby_award_bigwin _superwinAni;

        [SerializeField]
        private derby_award_bigwin _megawinAni;

        /// <summary>
        /// Seconds from Show until CheckTimer leaves the scene; also the first value shown by the
        /// countdown sprite.
        /// </summary>
        [SerializeField]
        private float countdownSec = 7.0f;

        /// <summary>
        /// Ticket numbers from the bet data, read in Show before ShowResult so JpNumberPrint can
        /// compare them with the ranking.
        /// </summary>
        private List<int> _lotteryNum;

        private List<int> _ranking;

        /// <summary>
        /// Absolute Time.time deadline; CheckTimer subtracts the current time from it to get the
        /// seconds left.
        /// </summary>
        private float _timer;

        /// <summary>
        /// Latches the first expiry so the scene switch in CheckTimer runs at most once.
        /// </summary>
        private bool _isChangeToGambleScene;

        private bool _bigWin = false;

        private int _bingoFour;

        /// <summary>
        /// Setting the flag also refreshes the Facebook button, visible only when the account is
        /// bound and the flag is true, and then lays out the buttons again.
        /// </summary>
        private bool IsBigWin
        {
            get { return _bigWin; }
            set
            {
                _bigWin = value;
                if (FacebookFunction.IsBindFacebook())
                {
                    _btnPostFB.SetActive(_bigWin);
                }
                else
                {
                    _btnPostFB.SetActive(false);
                }

                RepositionBtn();
            }
        }

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        public void Show()
        {
            SetActive(true);
            _bigWinLabel.gameObject.SetActive(false);
            _bigTitleSprite.gameObject.SetActive(true);
            // The deadline is set before ShowResult starts polling, so the first CheckTimer sees
            // the full countdown.
            _timer = Time.time + countdownSec;

            _lotteryNum = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.ticketNum;

            // Handlers are assigned, not added, so repeated Show calls still leave one handler per
            // button.
            _btnEnd.gameObject.GetAddComponent<UIEventListener>().onClick = EndButtonClick;
            _btnPostFB.gameObject.GetAddComponent<UIEventListener>().onClick = OnBtnPostFbClick;

            _printDetail[2].SetActive(false);

            // Clears any earlier round's tier and repositions the buttons before SetTotalWin may
            // set the flag again.
            IsBigWin = false;

            ShowResult();
        }

        public void Hide()
        {
            SetActive(false);
        }

        public void EndButtonClick(GameObject button)
        {
            // Leaves for the bet scene right away instead of waiting for the countdown.
            SingletonBase<SceneManager>.Instance.SwitchScene("derbybet", true);
        }

        private void OnBtnPostFbClick(GameObject btn)
        {
            // Unity writes the capture later, so only the file name comes back and DoPostToFb
            // waits for the file to appear.
            string achiveName = TakeScreenShot();

            PostToFb(achiveName);
        }

        /// <summary>
        /// 截取遊戲畫面
        /// </summary>
        private string TakeScreenShot()
        {
            // One name per day: the short date with slashes turned into dashes, so the name stays
            // a single path segment. Any file already there is deleted first, so the wait in
            // DoPostToFb cannot find an older image.
            string achiveName = string.Format("Screenshot_{0}.png", DateTime.Now.ToShortDateString().Replace("/", "-"));
            string oldPath = string.Format("{0}/{1}", Application.persistentDataPath, achiveName);
            if (File.Exists(oldPath))
            {
                File.Delete(oldPath);
            }
            Application.CaptureScreenshot(achiveName);

            return achiveName;
        }

        /// <summary>
        /// 將遊戲畫面POST到FB
        /// </summary>
        private void PostToFb(string photoName)
        {
            StartCoroutine("DoPostToFb", photoName);
        }

        private IEnumerator DoPostToFb(string photoName)
        {
            // 讀檢間隔需配合Application.CaptureScreenshot的寫檔間隔
            string photoPath = string.Format("{0}/{1}", Application.persistentDataPath, photoName);
            // The existence check runs up to seven times with six one-second waits, about six
            // seconds in all, before it logs an error and ends without posting.
            int tryCount = 0;
            while (!File.Exists(photoPath))
            {
                if (tryCount > 5)
                {
                    TitanUtil.Log.Error("image(" + photoPath + ") isn't exists.");
                    yield break;
                }

                ++tryCount;

                yield return new WaitForSeconds(1.0f);
            }

            byte[] bytes = File.ReadAllBytes(photoPath);
            FacebookFunction.PostPhoto("ZENROTOR", bytes, string.Empty);
        }

        /// <summary>
        /// 遊戲結算畫面顯示
        /// </summary>
        private void ShowResult()
        {
            // SetTotalWin runs last so its title text can replace the sprite InitTitle chose;
            // InitDetail reads the ranking before JpNumberPrint removes entries from the list it
            // receives.
            InitTitle();
            InitDetail();
            InitJp();
            SetTotalWin();

            // First call is immediate, then every 0.25 s, until CheckTimer cancels it.
            InvokeRepeating("CheckTimer", 0f, 0.25f);
        }

        /// <summary>
        /// 設定Title
        /// </summary>
        private void InitTitle()
        {
            // Racing types not listed here leave the title sprite as it was.
            DerbyRacingType racingType = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType;
            if (racingType == DerbyRacingType.Normal)
            {
                _bigTitleSprite.spriteName = "title_1";
                // Resizes the widget to the new sprite's native size, since the title images can
                // differ in size.
                _bigTitleSprite.MakePixelPerfect();
            }
            else if (racingType == DerbyRacingType.DoubleLine)
            {
                _bigTitleSprite.spriteName = "title_3";
                _bigTitleSprite.MakePixelPerfect();
            }
            else if (racingType == DerbyRacingType.GodHorse)
            {
                _bigTitleSprite.spriteName = "title_2";
                _bigTitleSprite.MakePixelPerfect();
            }
            else if (racingType == DerbyRacingType.DoubleOdds)
            {
                _bigTitleSprite.spriteName = "title_4";
                _bigTitleSprite.MakePixelPerfect();
            }
        }

        /// <summary>
        /// 依開牌結果與玩家Bet Data設定本局每注金額與贏分
        /// </summary>
        private void InitDetail()
        {
            // Each type adds bet rows first, then unbet rows for the same finishers, and every row
            // is appended, so bet rows sit above unbet ones. Normal covers the winner and pair
            // (1st,2nd). DoubleLine covers the top two and pairs (1,2),(1,3),(2,3). GodHorse
            // covers the top six, plus (1,2) and 2nd with 3rd to 6th, five pairs. DoubleOdds
            // matches Normal but doubles the shown wins.
            DerbyRacingType racingType = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType;
            if (racingType == DerbyRacingType.Normal)
            {
                CheckFirstWinBets(1, true, false);
                CheckSecondWinBets(2, true, false);
                CheckFirstWinBets(1, false, false);
                CheckSecondWinBets(2, false, false);
            }
            else if (racingType == DerbyRacingType.DoubleLine)
            {
                CheckFirstWinBets(2, true, false);
                CheckSecondWinBets(3, true, false);
                CheckFirstWinBets(2, false, false);
                CheckSecondWinBets(3, false, false);
            }
            else if (racingType == DerbyRacingType.GodHorse)
            {
                CheckFirstWinBets(6, true, false);
                CheckSecondWinBets(6, true, false);
                CheckFirstWinBets(6, false, false);
                CheckSecondWinBets(6, false, false);
            }
            else if (racingType == DerbyRacingType.DoubleOdds)
            {
                CheckFirstWinBets(1, true, true);
                CheckSecondWinBets(2, true, true);
                CheckFirstWinBets(1, false, true);
                CheckSecondWinBets(2, false, true);
            }

            _detailGrid.enabled = true;
        }

        /// <summary>
        /// 計算與設定JP
        /// </summary>
        private void InitJp()
        {
            DerbyJpType jpType = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.jpType;
            // Both "none" cases show a wide right-aligned message and clear the amount; Star shows
            // a narrow left-aligned label beside the plain sp_money text; Jp blanks the label and
            // scrolls the amount instead.
            switch (jpType)
            {
                case DerbyJpType.NoneTicket:
                    _jpLabel.text = DefString.GetString(3645);
                    _jpLabel.alignment = NGUIText.Alignment.Right;
                    _jpLabel.width = 475;
                    _jpMoneyWinLabel.text = string.Empty;

                    break;
                case DerbyJpType.NoneBingo:
                    _jpLabel.text = DefString.GetString(3646);
                    _jpLabel.alignment = NGUIText.Alignment.Right;
                    _jpLabel.width = 475;
                    _jpMoneyWinLabel.text = string.Empty;

                    break;
                case DerbyJpType.Star:
                    _jpLabel.text = DefString.GetString(3647);
                    _jpLabel.alignment = NGUIText.Alignment.Left;
                    _jpLabel.width = 159;
                    _jpMoneyWinLabel.text = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.sp_money.ToString();
                    break;
                case DerbyJpType.Jp:
                    _jpLabel.text = string.Empty;
                    JpMoneyPrint(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.sp_money);
                    break;
            }

            // Runs for every JP type; it hides the ticket row itself when there is no ticket.
            JpNumberPrint();
        }

        /// <summary>
        /// 計算與設定玩家此局賠率相關資訊
        /// </summary>
        private void SetTotalWin()
        {
            // Example with totalBet 100 and multiples 10/20/30: finalwin 800 only plays the
            // small-win sound, 1500 plays _bigwinAni, 2500 plays _superwinAni and 3500 plays
            // _megawinAni, and the last three set IsBigWin. A jackpot always plays _megawinAni
            // with the full finalwin.
            long finalwin = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.finalwin;
            long totalBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateTotalBet();
            DerbyJpType jpType = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.jpType;
            DerbyRacingType racingType = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType;
            if (jpType == DerbyJpType.Jp)
            {
                SetWinLabelTitalMsgAndActive(DefString.GetString(3641));
                IsBigWin = true;
                SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_spray_money");
                _megawinAni.Play(finalwin);
            }
            else if (finalwin == 0 && totalBet != 0)
            {
                SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_noWin");
            }
            else if (finalwin != 0)
            {
                if (finalwin <= totalBet * bigwinmultiple)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_smallWin");
                }
                else if (finalwin <= totalBet * superwinmultiple)
                {
                    _bigwinAni.Play(finalwin);
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_spray_money");
                    IsBigWin = true;
                }
                else if (finalwin <= totalBet * megawinmultiple)
                {
                    _superwinAni.Play(finalwin);
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_spray_money");
                    IsBigWin = true;
                }
                else if (finalwin > totalBet * megawinmultiple)
                {
                    _megawinAni.Play(finalwin);
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_spray_money");
                    IsBigWin = true;
                }
            }

            // The countdown group appears only without a big win, but CheckTimer still runs and
            // switches scenes in both cases.
            if (IsBigWin)
            {
                // The generic big-win title is used only in Normal races where neither a jackpot
                // nor a star result supplies its own title.
                if (jpType != DerbyJpType.Jp && jpType != DerbyJpType.Star && racingType == DerbyRacingType.Normal)
                {
                    SetWinLabelTitalMsgAndActive(DefString.GetString(3642));
                }
            }
            else
            {
                _groupCountDown.SetActive(true);
            }

            // In a Normal race a star result gets its own title whether or not the win reached a
            // tier.
            if (jpType == DerbyJpType.Star && racingType == DerbyRacingType.Normal) { SetWinLabelTitalMsgAndActive(DefString.GetString(3643)); }


            // With no bet, the total-win label is blanked and a no-bet message is shown instead of
            // the scrolling number.
            if (totalBet != 0)
            {
                TotalWinNumPrint(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.finalwin);
            }
            else
            {

                _totalWinLabel.text = string.Empty;
                _totalWinNoBetLabel.text = DefString.GetString(3644);
            }
        }

        /// <summary>
        /// Swaps the title from the sprite to text; a later call in the same round overwrites the
        /// text.
        /// </summary>
        private void SetWinLabelTitalMsgAndActive(string msg)
        {
            _bigWinLabel.text = msg;
            _bigWinLabel.gameObject.SetActive(true);
            _bigTitleSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// 建立單馬玩家投注資訊物件
        /// </summary>
        private void CreateFirstWinDetailObject(int horseNumber, bool isDoubleOdds)
        {
            // Row children by index: 0 horse number sprite, 1 stake, 2 odds, 3 win, 6 double-odds
            // marker. SetSiblingIndex with childCount places the row last, so rows keep their call
            // order.
            GameObject curDetail = GameObject.Instantiate(_printDetail[0]) as GameObject;
            curDetail.transform.parent = _detailGrid.transform;
            curDetail.transform.SetSiblingIndex(_detailGrid.transform.childCount);
            curDetail.transform.localScale = Vector3.one;
            curDetail.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", horseNumber);

            // A missing key shows stake "0" and odds "1.5"; present odds use two decimals, so
            // 3.456 shows "3.46".
            bool containBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(horseNumber.ToString());
            curDetail.transform.GetChild(1).GetComponent<UILabel>().text = containBet ?
               SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[horseNumber.ToString()].ToString() : "0";

            containBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(horseNumber.ToString());
            curDetail.transform.GetChild(2).GetComponent<UILabel>().text = containBet ?
               SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[horseNumber.ToString()].ToString("F2") : "1.5";

            long firstWin = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateBetWin(horseNumber.ToString());
            // The shown win is the computed win doubled and rounded through Mathf.RoundToInt, so
            // 150 shows "300".
            if (isDoubleOdds == true)
            {
                curDetail.transform.GetChild(6).gameObject.SetActive(true);
                curDetail.transform.GetChild(3).GetComponent<UILabel>().text = Mathf.RoundToInt((firstWin * 2)).ToString();
            }
            else
            {
                curDetail.transform.GetChild(3).GetComponent<UILabel>().text = firstWin.ToString();
                curDetail.transform.GetChild(6).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 建立五彩玩家投注資訊物件
        /// </summary>
        private void CreateSecondWinDetailObject(int firstHorseNumber, int secondHorseNumber, bool isDoubleOdds)
        {
            // Same layout as the single row, shifted by one: 0 and 1 are number sprites, 2 stake,
            // 3 odds, 4 win, 7 double-odds marker.
            GameObject curDetail = GameObject.Instantiate(_printDetail[1]) as GameObject;
            curDetail.transform.parent = _detailGrid.transform;
            curDetail.transform.SetSiblingIndex(_detailGrid.transform.childCount);
            curDetail.transform.localScale = Vector3.one;

            string combinKey = DerbyData.CombineKey(firstHorseNumber, secondHorseNumber);

            // The smaller number is always drawn first, so horses 5 and 2 display as 2, 5; the bet
            // key still comes from CombineKey with ranking order.
            if (firstHorseNumber < secondHorseNumber)
            {
                curDetail.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", firstHorseNumber);
                curDetail.transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", secondHorseNumber);
            }
            else
            {
                curDetail.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", secondHorseNumber);
                curDetail.transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", firstHorseNumber);
            }

            bool containBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(combinKey);

            curDetail.transform.GetChild(2).GetComponent<UILabel>().text = containBet ?
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[combinKey].ToString() : "0";

            containBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(combinKey);
            curDetail.transform.GetChild(3).GetComponent<UILabel>().text = containBet ?
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[combinKey].ToString("F2") : "1.5";

            long secondWin = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateBetWin(combinKey);
            if (isDoubleOdds == true)
            {
                curDetail.transform.GetChild(7).gameObject.SetActive(true);
                curDetail.transform.GetChild(4).GetComponent<UILabel>().text = Mathf.RoundToInt((secondWin * 2)).ToString();
            }
            else
            {
                curDetail.transform.GetChild(4).GetComponent<UILabel>().text = secondWin.ToString();
                curDetail.transform.GetChild(7).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 檢查單馬玩家投注
        /// </summary>
        private void CheckFirstWinBets(int amount, bool isBet, bool isDoubleOdds)
        {
            // Walks the first amount finishers. When an entry equals 7, the index steps past it
            // and amount grows by one, so that entry is skipped and the number of checked
            // positions stays the same. For ranking 7,3,5 with amount 1, i moves to 1 and horse 3
            // is checked.
            List<int> result = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer;

            for (int i = 0; i < amount; i++)
            {
                if (result[i] == 7)
                {
                    i++;
                    amount++;
                }

                string combinKey = result[i].ToString();

                bool containBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(combinKey);
                // The test is (stake > 0) == isBet. The bet pass takes positive stakes; the other
                // pass takes zero or negative stakes and, below, keys with no stake, so each
                // finisher is shown by exactly one of the two passes.
                if (containBet && SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[combinKey] > 0 == isBet)
                {
                    CreateFirstWinDetailObject(result[i], isDoubleOdds);
                }
                else if (!containBet && !isBet)
                {
                    CreateFirstWinDetailObject(result[i], isDoubleOdds);
                }
            }
        }

        /// <summary>
        /// 檢查五彩玩家投注
        /// </summary>
        /// <param name="amount">Amount.</param>
        private void CheckSecondWinBets(int amount, bool isBet, bool isDoubleOdds)
        {
            // Pairs each of the first two finishers with every later finisher up to amount, with
            // any 7 taken out of the ranking first.
            List<int> result = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer;
            result = result.FindAll(h => h != 7);

            for (int i = 0; i < 2; i++)
            {
                if (result[i] == 7)
                {
                    i++;
                    amount++;
                }

                for (int j = i + 1; j < amount; j++)
                {
                    string combinKey = DerbyData.CombineKey(result[i], result[j]);

                    bool containBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(combinKey);
                    // Same stake split as in CheckFirstWinBets, applied to the pair key.
                    if (containBet && SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[combinKey] > 0 == isBet)
                    {
                        CreateSecondWinDetailObject(result[i], result[j], isDoubleOdds);
                    }
                    else if (!containBet && !isBet)
                    {
                        CreateSecondWinDetailObject(result[i], result[j], isDoubleOdds);
                    }

                    // With amount 6, the winner is paired only with the second finisher, while the
                    // second is still paired with the third through sixth.
                    if (i == 0 && amount == 6)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// JP中獎號碼
        /// </summary>
        private void JpNumberPrint()
        {
            // No tickets, or a first ticket number of 0, hides the whole ticket row.
            if (_lotteryNum.Count == 0 || _lotteryNum[0] == 0)
            {
                _lotteryParent.gameObject.SetActive(false);
                return;
            }

            List<int> result = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer;

            // Entries are dropped from the front until the ranking is as long as the ticket list,
            // so tickets are compared with the last finishers. With 7 finishers and 3 tickets,
            // ticket i (0-based) is compared with finisher 5+i (1-based).
            while (result.Count > _lotteryNum.Count)
            {
                result.RemoveAt(0);
            }

            for (int i = 0; i < _lotteryNum.Count; ++i)
            {
                {
                    // Slot i is child i of _lotteryParent; its first child is lit only when the
                    // ticket matches the ranking entry at the same position.
                    _lotteryParent.GetChild(i).GetComponent<UISprite>().spriteName = string.Format("number_{0}", _lotteryNum[i]);

                    if (_lotteryNum[i] == result[i])
                    {
                        _lotteryParent.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        _lotteryParent.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// JP贏分
        /// </summary>
        private void JpMoneyPrint(long _jpMoney)
        {
            // Scrolls the label up to the amount, then shows the JP row that Show hid.
            TurnScrollValue numJP = _jpMoneyWinLabel.GetComponent<TurnScrollValue>();
            numJP.PlayScrollValue(_jpMoney, 3);
            _printDetail[2].SetActive(true);
        }

        /// <summary>
        /// 總贏分物件
        /// </summary>
        private void TotalWinNumPrint(long _total)
        {
            _totalWinNoBetLabel.text = string.Empty;
            TurnScrollValue numTotal = _totalWinLabel.GetComponent<TurnScrollValue>();
            numTotal.PlayScrollValue(_total, 3);
        }

        /// <summary>
        /// 遊戲回投注畫面計時器
        /// </summary>
        private void CheckTimer()
        {
            // The sprite name uses the floored seconds left, so 4.7 s gives "time_4".
            float _timeCount = _timer - Time.time;
            _finalCountDownSprite.spriteName = "time_" + Mathf.Floor(_timeCount);

            // On expiry the repeat is cancelled and the flag latched. The scene switches back only
            // when the current scene is derbyplay; otherwise the panel just stops counting.
            if (_timeCount <= 0.0f && _isChangeToGambleScene == false)
            {
                CancelInvoke("CheckTimer");
                _isChangeToGambleScene = true;

                if (SingletonBase<SceneManager>.Instance.CurScene.SceneName == "derbyplay")
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SwitchToLastMainScene(true);
                }
            }
        }

        private void RepositionBtn()
        {
            // Only the Facebook and end buttons are collected, in that order. One visible button
            // goes to anchor 0; two go to anchors 1 and 2, with Facebook first.
            List<GameObject> activeBtn = new List<GameObject>();

            // activeInHierarchy also counts a button under an inactive parent as hidden.
            if (_btnPostFB.gameObject.activeInHierarchy)
            {
                activeBtn.Add(_btnPostFB);
            }

            if (_btnEnd.gameObject.activeInHierarchy)
            {
                activeBtn.Add(_btnEnd);
            }

            switch (activeBtn.Count)
            {
                case 1:
                    activeBtn[0].transform.position = _btnAnchors[0].position;
                    break;
                case 2:
                    activeBtn[0].transform.position = _btnAnchors[1].position;
                    activeBtn[1].transform.position = _btnAnchors[2].position;
                    break;
                case 3:
                    activeBtn[0].transform.position = _btnAnchors[1].position;
                    activeBtn[1].transform.position = _btnAnchors[0].position;
                    activeBtn[2].transform.position = _btnAnchors[2].position;
                    break;
            }
        }
    }
}
