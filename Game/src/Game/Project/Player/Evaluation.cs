/*
 * Tracks which rating and sharing tasks (Android store, iOS store, Facebook) the player has done
 * and decides whether to prompt for the next one. The platform is read from the second
 * dot-separated part of GameRuntime.APKVersion. NowEvaluationType offers the platform's store task
 * first and Facebook after it, and CheckShow allows a prompt only when a task is left, nothing was
 * shown today and a game was played today. Check requests fresh state from the server once the
 * adjusted time passes ResetTime, and setting a different ResetTime clears the played-today flag.
 */
using Game.Core.Event;
using Game.RpcImplement;
using Game.Common;
using Game.Core.Common;

namespace Game.Project.Player
{
	/// <summary>
	/// 評分類別
	/// </summary>
	public sealed class Evaluation
	{
		/// <summary>
		/// 評分類別
		/// </summary>
		public enum EvaluationType : int
		{
			/// <summary>
			/// 無
			/// </summary>
			NONE,

			/// <summary>
			/// 安卓
			/// </summary>
			ANDROID,
			
			/// <summary>
			/// 蘋果
			/// </summary>
			IOS,
			
			/// <summary>
			/// 分享facebook
			/// </summary>
			FACEBOOK,
		}

		//任務完成狀態
		private bool _isAndroidGot;
		private bool _isIosGot;
		private bool _isFacebookGot;

		//今天是否有完成一場遊戲
		private bool _isPlayedToday;

		//今日是否已顯示過在今日內
		private bool _isShowToday;

		//設備重置時間
		private int _resetTime;

		
		public Evaluation()
		{
			Event = new EventDispatcher<EvaluationEvent>();
		}

		public EventDispatcher<EvaluationEvent> Event { get; private set; }

		/// <summary>
		/// Android任務是否有完成
		/// </summary>
		public bool IsAndroidGot
		{
			get
			{
				return _isAndroidGot;
			}
			set
			{
				_isAndroidGot = value;
			}
		}

		/// <summary>
		/// iOS任務是否有完成
		/// </summary>
		public bool IsIosGot
		{
			get
			{
				return _isIosGot;
			}
			set
			{
				_isIosGot = value;
			}
		}

		/// <summary>
		/// facebook任務是否有完成
		/// </summary>
		public bool IsFacebookGot
		{
			get
			{
				return _isFacebookGot;
			}
			set
			{
				_isFacebookGot = value;
			}
		}

		/// <summary>
		/// 是否今天有玩遊戲
		/// </summary>
		public bool IsPlayedToday
		{
			get
			{
				return _isPlayedToday;
			}
			set
			{
				_isPlayedToday = value;
			}
		}

		/// <summary>
		/// 今日是否已顯示過在今日內
		/// </summary>
		public bool IsShowToday
		{
			get
			{
				return _isShowToday;
			}
			set
			{
				_isShowToday = value;
			}
		}

		/// <summary>
		/// 設備重置時間
		/// </summary>
		public int ResetTime
		{
			get
			{
				return _resetTime;
			}
			set
			{
				// Only a changed value clears played-today; setting the same reset time again
				// keeps it.
				if (_resetTime != value)
				{
					_isPlayedToday = false;
				}
				_resetTime = value;
			}
		}

		public void Check()
		{
			int nowTime = GameTime.instance.GetAdjustTime();
			if (nowTime > ResetTime)
			{
				// Cleared locally before the request, so CheckShow stays false until a game is
				// played again.
				IsPlayedToday = false;
				RpcSender.Evaluation();
			}
		}

		public bool CheckShow()
		{
			// Each cheap flag is tested before the version parsing in NowEvaluationType.
			if (IsAllEvaluationComplete)
			{
				return false;
			}
			if (IsShowToday)
			{
				return false;
			}
			if (!IsPlayedToday)
			{
				return false;
			}
			Evaluation.EvaluationType evaluationType = NowEvaluationType();
			// Covers the case where IsAllEvaluationComplete is false only because another
			// platform's flag is unset, e.g. an Android player with the Android and Facebook tasks
			// done gets NONE here.
			if (evaluationType == EvaluationType.NONE)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 取得是否均完成評分
		/// </summary>
		public bool IsAllEvaluationComplete
		{
			get
			{
				// All three flags must be set, including the store task of the platform the build
				// is not.
				if (_isAndroidGot && _isIosGot && _isFacebookGot)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 取得是否為安卓
		/// </summary>
		public bool IsAndroid
		{
			get
			{
				EvaluationType evaluationType = GetEvaluationType();
				if (evaluationType == EvaluationType.ANDROID)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 取得是否為IOS
		/// </summary>
		public bool IsIos
		{
			get
			{
				EvaluationType evaluationType = GetEvaluationType();
				if (evaluationType == EvaluationType.IOS)
				{
					return true;
				}
				return false;
			}
		}		

		/// <summary>
		/// 取得目前要完成的評分類型
		/// </summary>
		/// <returns>The evaluation type.</returns>
		public EvaluationType NowEvaluationType()
		{
			EvaluationType evaluationType = EvaluationType.NONE;		
			// Android and iOS are exclusive, so at most one store branch can apply; a finished
			// store task falls through to Facebook.
			if (IsAndroid && !_isAndroidGot)
			{
				evaluationType = EvaluationType.ANDROID;
			}
			else if (IsIos && !_isIosGot)
			{
				evaluationType = EvaluationType.IOS;
			}
			else if (!_isFacebookGot)
			{
				// Also reached when the version maps to no platform, so such builds are offered
				// only the Facebook task.
				evaluationType = EvaluationType.FACEBOOK;
			}
			else
			{
				evaluationType = EvaluationType.NONE;
			}
			return evaluationType;
		}

		/// <summary>
		/// 取得對應的遊戲評分類型
		/// </summary>
		/// <returns>The evaluation type.</returns>
		private EvaluationType GetEvaluationType()
		{
			EvaluationType evaluationType = EvaluationType.NONE;
			string version = GameRuntime.APKVersion;
			// E.g. "1.21.3" splits to "1", "21", "3" and gives ANDROID; "1.31.0" gives IOS; any
			// other second part gives NONE.
			string[] numList = version.Split('.');
			if (numList[1] == "11" || numList[1] == "21")
			{
				evaluationType = EvaluationType.ANDROID;
			}
			else if (numList[1] == "31")
			{
				evaluationType = EvaluationType.IOS;
			}
			return evaluationType;
		}
	}
}
