/*
 * Runs the in-race derby HUD. On start it builds a bottom bar with one tile per nonzero player
 * bet, single horses first and then horse pairs, fills the six jackpot numbers and animates the
 * jackpot amount. Later calls light the tiles, rank boxes and final-rank banners that match
 * results read from the PlayerData singleton's DerbyData. Timed overlays are coroutines that show
 * an object, wait, then hide it. Jackpot updates arrive through a DerbyData event listener that is
 * attached only while the panel is enabled.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Project;
using Game.Project.Player;
using Game.Gui.Component;

namespace Game.Gui.Panel
{
	public sealed class PanelDerbyPlay : PanelBase
	{
		#region Constants
		const string num = "Num-";
		const string box = "box";
		#endregion

		#region SerializeField
		[SerializeField]
		private Transform _movingThing = null;

		[SerializeField]
		private Transform _enderPos = null;

		[SerializeField]
		private Transform _doubleLinePrint = null;

		[SerializeField]
		private Transform _doubleLinePrint_en = null;

		[SerializeField]
		private Transform _anchorBroadcast = null;

		[SerializeField]
		private UIGrid _bottomBarGrid = null;

		[SerializeField]
		private UIGrid _bottomDividerGrid = null;

		[SerializeField]
		private GameObject _firstWin = null;

		[SerializeField]
		private GameObject _secondWin = null;

		[SerializeField]
		private GameObject _godHorseEffectObj = null;

		[SerializeField]
		private GameObject _doubleOddsBanner = null;

		[SerializeField]
		private GameObject _doubleOddsBannerText = null;

		[SerializeField]
		private GameObject _btnRight = null;

		[SerializeField]
		private GameObject _btnLeft = null;

		[SerializeField]
		private GameObject _countDownGroup = null;

		[SerializeField]
		private GameObject _jpGroup = null;

		[SerializeField]
		private GameObject[] _finalRankBanner = new GameObject[6];

		[SerializeField]
		private GameObject[] _rankingNumBox = new GameObject[6];

		[SerializeField]
		private UISprite[] _RankingNum = new UISprite[6];

		[SerializeField]
		private UISprite[] _JPNum = new UISprite[6];

		[SerializeField]
		private UISprite _replaySprite = null;

		[SerializeField]
		private UISprite _jpTypeSprite = null;

		[SerializeField]
		private UILabel _jpMoney = null;

		[SerializeField]
		private UIScrollBar _bottomScrollValue = null;

		[SerializeField]
		private Game.Gui.Component.UiLobbyCertificate _certificate = null;

		[SerializeField]
		private UiChatMessage _uiChatMessage = null;
		#endregion SerializeField

		#region Variables
		/// <summary>
		/// Bottom-bar tiles keyed by bet key: a horse number string for single bets,
		/// DerbyData.CombineKey(i, j) for pairs; child 0 of each tile is its highlight.
		/// </summary>
		private Dictionary<string, GameObject> Bets = null;

		/// <summary>
		/// Six jackpot numbers, compared slot by slot against the ranking; rank boxes are left
		/// untouched unless it holds exactly six.
		/// </summary>
		private List<int> lotteryNum = null;

		/// <summary>
		/// Tiles whose highlight is currently on, so the next result check can turn them off before
		/// lighting new ones.
		/// </summary>
		private List<GameObject> BrightBets = null;

		/// <summary>
		/// Index of the next _finalRankBanner slot; it advances once per banner shown, which in
		/// double-line races is twice in one call.
		/// </summary>
		private int ShowRankCount;

		/// <summary>
		/// Rank number written on the next banner (1 and 2 get texts, others none); it advances
		/// once per FinalRankPrint call.
		/// </summary>
		private int FinalRankStringNum;

		public Vector3 dis;

		public bool GM_lottery;

		public bool GM_DoubleOdd;

		public bool GM_DoubleLine;
		#endregion Variables
		
		#region Functions
		protected override void OnPanelAwake()
		{
			dis = new Vector3(90f, 0f, 0f);
		}

		protected override void OnPanelStart()
		{
			StartCoroutine(InitPanel());
		}

		protected override void OnPanelEnable()
		{
			// The listener is added here and removed in OnPanelDisable, so jackpot updates only
			// reach the panel while it is enabled.
			RegEvent();
			
			_certificate.Show();
			_uiChatMessage.Show();
		}

		protected override void OnPanelDisable()
		{
			UnregEvent();

			_certificate.Hide();
			_uiChatMessage.Hide();
		}

		protected override void OnPanelUpdate()
		{
			// Each flag starts its overlay once and is then cleared, so setting it again replays
			// the overlay on a later frame.
			if(GM_DoubleOdd){
				StartCoroutine(DoubleOddsBannerShow());
				GM_DoubleOdd = false;
			}

			if(GM_DoubleLine){
				StartCoroutine(ShowDoubleLineLabel());
				GM_DoubleLine = false;
			}
		}
		
		protected override void OnPanelDestroy()
		{

		}

		private void RegEvent()
		{
			// The HasListener guard keeps repeated enables from adding the handler twice; a new
			// delegate to the same method on this instance compares equal, so both this check and
			// RemoveListener still match it.
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener((int)DerbyDataEvent.UpdateLotteryMoney, new System.Action<DerbyDataEvent>(UpdateLotteryMoney)) == false)
			{
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener((int)DerbyDataEvent.UpdateLotteryMoney, new System.Action<DerbyDataEvent>(UpdateLotteryMoney));
			}
		}

		private void UnregEvent()
		{
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener((int)DerbyDataEvent.UpdateLotteryMoney, new System.Action<DerbyDataEvent>(UpdateLotteryMoney));
		}

		/// <summary>
		/// The collections must exist before bottomCtrl fills Bets, and the right-button check must
		/// follow bottomCtrl; nothing here waits, so all of it runs inside the StartCoroutine call.
		/// </summary>
		private IEnumerator InitPanel()
		{
			Bets = new Dictionary<string, GameObject>();
			lotteryNum = new List<int>();
			BrightBets = new List<GameObject>();

			// Six slots: rank sprites are cleared, and match boxes and final banners stay hidden
			// until results arrive.
			for(int i = 0; i < 6; i++){
				_rankingNumBox[i].SetActive(false);
				_RankingNum[i].spriteName = "noSprite";
				_finalRankBanner[i].SetActive(false);
			}

			UIEventListener.Get(_btnRight).onClick = OnBottomBtnRightClick;
			UIEventListener.Get(_btnLeft).onClick = OnBottomBtnLeftClick;

			ShowRankCount = 0;
			FinalRankStringNum = 1;

			bottomCtrl();
			lotteryNumCtrl(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.ticketNum);
			UpdateLotteryMoney();
			// With ten or fewer tiles the right button starts hidden; the left one stays hidden
			// until a right click shows it.
			if(Bets.Count <= 10){
				_btnRight.SetActive(false);
			}
			_btnLeft.SetActive(false);

			_countDownGroup.SetActive(false);
			_doubleOddsBanner.SetActive(false);
			_godHorseEffectObj.SetActive(false);
			_replaySprite.gameObject.SetActive(false);
			_doubleLinePrint.gameObject.SetActive(false);
			_doubleLinePrint_en.gameObject.SetActive(false);

			yield break;
		}

		public IEnumerator CountDownOnStartCtrl()
		{
			_countDownGroup.SetActive(true);
			// The countdown shows for a fixed 10 seconds; this enumerator is public and not
			// started here, so callers must run it with StartCoroutine.
			yield return new WaitForSeconds(10f);
			_countDownGroup.SetActive(false);
			yield break;
		}

		public void DoGodHorseShow( ){
			StartCoroutine(GodHorseShow());
		}

		private IEnumerator GodHorseShow(){
			_godHorseEffectObj.SetActive(true);
			yield return new WaitForSeconds(3f);
			_godHorseEffectObj.SetActive(false);
		}

		public IEnumerator DoubleOddsBannerShow(){
			_doubleOddsBanner.SetActive(true);
			yield return new WaitForSeconds(3f);
			_doubleOddsBanner.SetActive(false);
		}

		public void WaitReplay(int _time, RacingMgr.ReplayReady cb_ready ){
			_certificate.Hide();
			StartCoroutine(ReplayText(_time, cb_ready));
		}

		/// <summary>
		/// Each pass takes one second (0.5 s shown, 0.5 s hidden), so _time = 3 blinks three times
		/// over three seconds before cb_ready runs; with _time of zero or less the callback runs at
		/// once.
		/// </summary>
		private IEnumerator ReplayText(int _time, RacingMgr.ReplayReady cb_ready ){
			int _t = 0;
			while(_t < _time){
				_replaySprite.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				_replaySprite.gameObject.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				_t ++;
			}
			cb_ready();
		}

		/// <summary>
		/// The ignored parameter lets one method serve as the DerbyDataEvent listener and also be
		/// called directly from InitPanel; the amount is converted to double for the scrolling
		/// counter.
		/// </summary>
		private void UpdateLotteryMoney(object notuse = null)
		{
			long jpMoney = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.jpMoney;
			TurnScrollValue jpmoney = _jpMoney.gameObject.GetAddComponent<TurnScrollValue>();
			jpmoney.PlayScrollValue(System.Convert.ToDouble(jpMoney));
		}

		private void ShowJpType()
		{
			int serverID = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue;
			// Integer division names the sprite by thousands: betValue 5000 gives jp_5k, and 2500
			// also gives jp_2k.
			_jpTypeSprite.spriteName = string.Format("jp_{0}k", serverID / 1000);
			_jpTypeSprite.MakePixelPerfect();
		}

		public void lotteryBroadcast(string _name, int _money){

		}

		public void RankingPrint()
		{
			// rank2HorseNum is read from index 1, so slot i shows the horse at rank i + 1.
			for (int i = 0 ; i < 6 ; i++) {
				int j = i + 1;
				_RankingNum[i].spriteName = string.Format("ingamenumber_{0}", SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[j]);
				BoxOfRankNumCtrl(i);
			}

			BoxOfBottomBetsCheck();
		}

		private void BoxOfRankNumCtrl(int i)
		{
			// Without exactly six lottery numbers, each box keeps its current state instead of
			// being compared.
			if( lotteryNum.Count != 6 ){
				return;
			}
			int j = i + 1;
			if( SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[j] == lotteryNum[i] ){
				_rankingNumBox[i].gameObject.SetActive(true);
			}else{
				_rankingNumBox[i].gameObject.SetActive(false);
			}
		}

		private void BoxOfBottomBetsCheck()
		{
			// Winning tiles for a normal result: the winner's single bet and the pair bet on the
			// first two horses.
			string firstHorse = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1].ToString();
			string secondHorses = DerbyData.CombineKey(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1],SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[2]);

			// i never advances; RemoveAt(0) shrinks the list on each pass, so this turns off and
			// drops every earlier highlight.
			for(int i = 0; i < BrightBets.Count; ){
				BrightBets[i].transform.GetChild(0).gameObject.SetActive(false);
				BrightBets.RemoveAt(i);
			}

			if( Bets.ContainsKey(firstHorse) ){
				Bets[firstHorse].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[firstHorse]);
			}

			if( Bets.ContainsKey(secondHorses) ){
				Bets[secondHorses].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[secondHorses]);
			}
		}

		/// <summary>
		/// Double-line variant of the tile highlight: after clearing earlier highlights as
		/// BoxOfBottomBetsCheck does, it lights singles for ranks 1 and 2 and the pairs rank 1 with
		/// 3, rank 2 with 3 and rank 1 with 2.
		/// </summary>
		public void BoxOfBottomBetsCtrlForDoubleLine()
		{
			string firstHorse = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1].ToString();
			string secondHorse = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[2].ToString();
			string firstHorses1 = DerbyData.CombineKey(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1],SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[3]);
			string firstHorses2 = DerbyData.CombineKey(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[2],SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[3]);
			string secondHorses = DerbyData.CombineKey(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1],SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[2]);

			for(int i = 0; i < BrightBets.Count; ){
				BrightBets[i].transform.GetChild(0).gameObject.SetActive(false);
				BrightBets.RemoveAt(i);
			}

			if( Bets.ContainsKey(firstHorse) ){
				Bets[firstHorse].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[firstHorse]);
			}

			if( Bets.ContainsKey(secondHorse) ){
				Bets[secondHorse].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[secondHorse]);
			}

			if( Bets.ContainsKey(firstHorses1) ){
				Bets[firstHorses1].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[firstHorses1]);
			}

			if( Bets.ContainsKey(firstHorses2) ){
				Bets[firstHorses2].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[firstHorses2]);
			}

			if( Bets.ContainsKey(secondHorses) ){
				Bets[secondHorses].transform.GetChild(0).gameObject.SetActive(true);
				BrightBets.Add(Bets[secondHorses]);
			}
			
		}

		public void lotteryNumCtrl(List<int> _lotteryNum)
		{
			// The caller's list itself is kept, so later changes to it are seen by
			// BoxOfRankNumCtrl; with any count but six, every number sprite is cleared to null.
			lotteryNum = _lotteryNum;
			for(int i = 0 ; i < 6 ; i ++){
				if( _lotteryNum.Count == 6) {
					_JPNum[i].spriteName = string.Format("number_{0}", lotteryNum[i]);
				}else{
					_JPNum[i].spriteName = null;
				}
			}
		}

		public void bottomCtrl()
		{
			// Singles are created before pairs, so they sit first in the grid.
			CheckFirstWinBets();

			CheckSecondWinBets();

			_bottomBarGrid.enabled = true;
			// One divider between neighbouring tiles: four tiles give three; with no tiles the
			// count is -1 and no copies are made.
			int _dividerSum = Bets.Count-1;
			ShowBottomDivider(_dividerSum);
		}

		/// <summary>
		/// Creates a tile for each horse 1–6 with a nonzero stake; Dictionary.Add throws on an
		/// existing key, so calling this twice on the same Bets fails.
		/// </summary>
		private void CheckFirstWinBets()
		{
			for(int i = 1; i <= 6; i++){
				if( SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(i.ToString())){
					if( SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[i.ToString()] != 0 ){
						// Child 1 shows the horse number; child 0, the highlight, starts off.
						GameObject _betsOfFirst = GameObject.Instantiate(_firstWin);
						_betsOfFirst.transform.parent = _bottomBarGrid.transform;
						_betsOfFirst.transform.localScale = Vector3.one;
						_betsOfFirst.transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", i);
						_betsOfFirst.transform.GetChild(0).gameObject.SetActive(false);
						Bets.Add(i.ToString() , _betsOfFirst);
					}
				}
			}
		}

		private void CheckSecondWinBets()
		{
			// Pairs run with i < j, giving the 15 combinations of six horses, each keyed by
			// CombineKey(i, j).
			for(int i = 1; i <= 5; i++){
				for(int j = i+1; j <= 6; j++){
					string _k = DerbyData.CombineKey(i,j);
					if( SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(_k) == true ){
						if( SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[_k] != 0 ){
							GameObject _betsOfSecond = GameObject.Instantiate(_secondWin);
							_betsOfSecond.transform.parent = _bottomBarGrid.transform;
							_betsOfSecond.transform.localScale = Vector3.one;
							_betsOfSecond.transform.GetChild(0).gameObject.SetActive(false);
							_betsOfSecond.transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", i);
							_betsOfSecond.transform.GetChild(2).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", j);
							Bets.Add(_k,_betsOfSecond);
						}
					}
				}
			}
		}

		private void ShowBottomDivider(int _dividerSum)
		{
			GameObject _divider = _bottomDividerGrid.transform.GetChild(0).gameObject;

			// The grid's first child is the template; copies are made before its alpha drops to 0,
			// so they stay visible while the template remains as an invisible first entry.
			for(int d = 0 ; d < _dividerSum ; d++){
				GameObject _dividerCraft = GameObject.Instantiate(_divider);
				_dividerCraft.transform.parent = _bottomDividerGrid.transform;
				_dividerCraft.transform.localScale = Vector3.one;
			}
			_divider.GetComponent<UISprite>().alpha = 0f;
			_bottomDividerGrid.hideInactive = true;
			_bottomDividerGrid.enabled = true;
		}

		public void FinalRankPrint(int _horseID)
		{
			// Horse ID 7 is shown directly with fixed name text instead of being looked up in the
			// ranking.
			if( _horseID == 7){
				FinalRankBannerEdit(_horseID, FinalRankStringNum);
				_finalRankBanner[ShowRankCount].SetActive(true);
				ShowRankCount ++;
				FinalRankStringNum ++;
				return;
			}
			int horseID;
			// God-horse races read rank2HorseNum from index 0 and other races from index 1, both
			// offset by the banner slot.
			if( SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse ){
				horseID = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[ShowRankCount];
			}else{
				horseID = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[ShowRankCount + 1];
			}
			FinalRankBannerEdit(horseID, FinalRankStringNum);
			_finalRankBanner[ShowRankCount].SetActive(true);
			ShowRankCount ++;
			// In a double-line race the first call fills two banners with rank 1: slot 0 gets the
			// horse at index 1 and slot 1 the horse at index 2; the next call then shows index 3
			// as rank 2.
			if(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleLine && ShowRankCount == 1){
				horseID = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[ShowRankCount + 1];
				FinalRankBannerEdit(horseID, FinalRankStringNum);
				_finalRankBanner[ShowRankCount].SetActive(true);
				ShowRankCount ++;
				StartCoroutine(ShowDoubleLineLabel());
			}

			FinalRankStringNum ++;
		}

		/// <summary>
		/// Fills the banner at slot ShowRankCount, so callers must call it before advancing that
		/// counter; ranks other than 1 and 2 leave the rank label null.
		/// </summary>
		private void FinalRankBannerEdit(int _horseID, int _rank)
		{
			string _rankString = null;
			switch(_rank){
				case 1:
					_rankString = DefString.GetString(3652);
					break;
				case 2:
					_rankString = DefString.GetString(3653);
					break;
			}
			_finalRankBanner[ShowRankCount].transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("ingamenumber_{0}", _horseID);
			if( _horseID != 7){
				_finalRankBanner[ShowRankCount].transform.GetChild(1).GetComponent<UILabel>().text = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[_horseID].namech;
			}else{
				_finalRankBanner[ShowRankCount].transform.GetChild(1).GetComponent<UILabel>().text = DefString.GetString(3654);
			}

			_finalRankBanner[ShowRankCount].transform.GetChild(2).GetComponent<UILabel>().text = _rankString;
		}

		private IEnumerator ShowDoubleLineLabel()
		{
			_doubleLinePrint.gameObject.SetActive(true);
			yield return new WaitForSeconds(2f);
			_doubleLinePrint.gameObject.SetActive(false);
		}

		#region Button Handle

		private void OnBottomBtnRightClick (GameObject btn)
		{
			// Each click moves one bar-size page; with barSize 0.5, two right clicks from 0 reach
			// 1 and hide the right button.
			_bottomScrollValue.value += _bottomScrollValue.barSize;
			_btnLeft.SetActive(true);

			if(_bottomScrollValue.value < 1f){
				_btnRight.SetActive(true);
			}else{
				_btnRight.SetActive(false);
			}
		}

		private void OnBottomBtnLeftClick (GameObject btn)
		{
			_bottomScrollValue.value -= _bottomScrollValue.barSize;
			_btnRight.SetActive(true);

			// The left button hides once the value reaches 0 or below.
			if(_bottomScrollValue.value > 0){
				_btnLeft.SetActive(true);
			}else{
				_btnLeft.SetActive(false);
			}
		}
		#endregion Button Handle
		#endregion Functions
	}
}
