using UnityEngine;

namespace Game.Project.Player
{
	/// <summary>
	/// Requests and their replies use paired numbers: a request n is answered by n + 1, except that
	/// SendOdds, SendFinalResult and ReplyJp stand alone.
	/// </summary>
	public static class DerbyRpcCmdDefine {
    	public const int RequestFirstDerbyData = 1;//首次構建開啟 或 回到 lobby時呼叫 1秒封包
		public const int ReplyFirstDerbyData = 2;//首次構建開啟 或 回到 lobby時收到 1秒封包
		public const int SendOdds = 3;//更新 1分2秒封包
		public const int RequestBet = 4;//下注 1秒封包
		public const int ReplyBet = 5;//下注回應	 1秒封包
		public const int SendFinalResult = 6;//結果 1分2秒封包
		public const int RequestHorseDataAndHistory = 7;//馬匹資訊
		public const int ReplyHorseDataAndHistory = 8;//馬匹資訊回應
		public const int RequestAwardRecord = 9;//得獎紀錄
		public const int ReplyAwardRecord = 10;//得獎紀錄回應
		public const int ReplyJp = 11;//得獎JP回應 1分2秒
	}

	/// <summary>
	/// 0 means success; any non-zero value is a failure reason returned by the server.
	/// </summary>
	public static class DerbyRpcErrorDefine {
		public const int Success = 0;
		public const int JsonDecodeFail = 1;
		public const int JsonEncodeFail = 2;
		public const int ParamsError = 3;
		public const int IsNotNormal = 4;
        public const int NotBetStatus = 5;
		public const int NoEnoughMoney = 6;
		public const int SpendMoneyFail = 7;
		public const int BetKeyNotValid = 8;
		public const int BetValueNotValid = 9;
	}
}
