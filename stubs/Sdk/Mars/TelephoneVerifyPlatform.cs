// Stand-in for the Mars SDK's phone verification (no SMS service): the phone binding, its failure
// counts and verify passes belong to the signed-in Mars account (MarsService's file). The 8-letter
// verify code "sent by SMS" is printed on the console, and answers come back as the SDK's messages
// (DoMessageProcess) a frame later, raising the doEvent* callbacks.
using System;
using UnityEngine;

namespace com.telveza.mars
{
    public class TelephoneVerifyPlatform
    {
        public delegate void dEventProcess();

        // The same values the Lua wrap registers as constants.
        private const int MAX_FAIL_COUNT = 3;
        private const int STATUS_BIND_SUCCESS = 1;
        private const int STATUS_BIND_FAIL = 0;
        private const int STATUS_REQUEST_VERIFY_CODE_SUCCESS = 0;
        private const int STATUS_REQUEST_VERIFY_CODE_FAIL = 1;
        private const int STATUS_TELEPHONE_NUMBER_REPEAT = 2;

        private const int CODE_SECONDS = 180;
        private const int PASS_SECONDS = 600;
        private const string CODE_LETTERS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        public static readonly string TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG = "TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG";
        public static readonly string TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG = "TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG";
        public static readonly string TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG = "TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG";
        public static readonly string TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG = "TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG";

        public static dEventProcess doEventHasBinded;
        public static dEventProcess doEventBindSucceeded;
        public static dEventProcess doEventBindFailed;
        public static dEventProcess doEventTelephoneNumberRepeat;
        public static dEventProcess doEventVerifyCodeTimeout;
        public static dEventProcess doEventBindFailLock;
        public static dEventProcess doEventRequestPassSucceeded;
        public static dEventProcess doEventRequestPassFailed;
        public static dEventProcess doEventVerifyCodeReady;

        private static TelephoneVerifyPlatform _instance;
        private static int _waitingAnswers;

        public static TelephoneVerifyPlatform Instance()
        {
            if (_instance == null)
                _instance = new TelephoneVerifyPlatform();
            return _instance;
        }

        private static void Raise(dEventProcess handler)
        {
            if (handler != null)
                handler();
        }

        /// <summary>The signed-in account, or a blank one (nothing bound) before a login.</summary>
        private static MarsAccount Account
        {
            get { return MarsService.Current ?? new MarsAccount(); }
        }

        private static string Today
        {
            get { return DateTime.Now.ToString("yyyy-MM-dd"); }
        }

        public bool IsBind()
        {
            return Account.PhoneBound;
        }

        /// <summary>Unix time of the last failed binding, 0 if none.</summary>
        public int GetBindFailTime()
        {
            return (int)Account.BindFailTime;
        }

        /// <summary>Seconds the verify code sent last stays valid, 0 when there is none.</summary>
        public int GetVerifyCodeExpiryTime()
        {
            MarsAccount account = Account;
            if (string.IsNullOrEmpty(account.Code))
                return 0;
            return (int)Math.Max(0, account.CodeExpiry - MarsService.Now);
        }

        /// <summary>Seconds the last verify pass stays in force, 0 when there is none.</summary>
        public int GetPassTime()
        {
            return (int)Math.Max(0, Account.PassUntil - MarsService.Now);
        }

        /// <summary>Failed bindings today.</summary>
        public int GetBindFailCount()
        {
            MarsAccount account = Account;
            return account.BindFailDay == Today ? account.BindFailToday : 0;
        }

        /// <summary>Failed bindings in all.</summary>
        public int GetBindFailHistory()
        {
            return Account.BindFailHistory;
        }

        /// <summary>A verify code was sent and can still be entered.</summary>
        public bool IsWaitToVerify()
        {
            return GetVerifyCodeExpiryTime() > 0;
        }

        /// <summary>A request went out and its answer has not come back yet.</summary>
        public bool IsWaitingStatus()
        {
            return _waitingAnswers > 0;
        }

        // ---- messages from the SDK's native side ----

        private static void Answer(string msg, params string[] args)
        {
            _waitingAnswers++;
            SdkMessages.Post(() =>
            {
                _waitingAnswers--;
                Instance().DoMessageProcess(msg, args);
            });
        }

        public void DoMessageProcess(string msg, string[] args)
        {
            if (msg == TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG)
                MsgProcessSendTelephoneVerifyStatus(args);
            else if (msg == TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG)
                MsgProcessBindResult(args);
            else if (msg == TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG)
                MsgProcessRequestPassResult(args);
            else if (msg == TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG)
                MsgProcessSendVerifyCodeResult(args);
            else
                Debug.LogWarning("[Phone] unknown message " + msg);
        }

        /// <summary>args[0]: "1" when the phone is bound.</summary>
        public void MsgProcessSendTelephoneVerifyStatus(string[] args)
        {
            if (args.Length > 0 && args[0] == "1")
                Raise(doEventHasBinded);
        }

        /// <summary>args[0]: bind status; "timeout" for an expired code, "lock" when too many failures.</summary>
        public void MsgProcessBindResult(string[] args)
        {
            string status = args.Length > 0 ? args[0] : string.Empty;
            if (status == STATUS_BIND_SUCCESS.ToString())
                Raise(doEventBindSucceeded);
            else if (status == "timeout")
                Raise(doEventVerifyCodeTimeout);
            else if (status == "lock")
                Raise(doEventBindFailLock);
            else if (status == "bound")
                Raise(doEventHasBinded);
            else
                Raise(doEventBindFailed);
        }

        /// <summary>args[0]: "1" when the pass was granted; "timeout" for an expired code.</summary>
        public void MsgProcessRequestPassResult(string[] args)
        {
            string status = args.Length > 0 ? args[0] : string.Empty;
            if (status == "1")
                Raise(doEventRequestPassSucceeded);
            else if (status == "timeout")
                Raise(doEventVerifyCodeTimeout);
            else
                Raise(doEventRequestPassFailed);
        }

        /// <summary>
        /// args[0]: send status (0 sent, 1 failed, 2 number bound to another account, "lock" too many
        /// failures); args[1]: what the code is for, "bind" or "pass".
        /// </summary>
        public void MsgProcessSendVerifyCodeResult(string[] args)
        {
            string status = args.Length > 0 ? args[0] : string.Empty;
            if (status == STATUS_REQUEST_VERIFY_CODE_SUCCESS.ToString())
                Raise(doEventVerifyCodeReady);
            else if (status == STATUS_TELEPHONE_NUMBER_REPEAT.ToString())
                Raise(doEventTelephoneNumberRepeat);
            else if (status == "lock")
                Raise(doEventBindFailLock);
            else if (args.Length > 1 && args[1] == "pass")
                Raise(doEventRequestPassFailed);
            else
                Raise(doEventBindFailed);
        }

        // ---- requests ----

        /// <summary>Asks for the binding status; a bound phone answers doEventHasBinded.</summary>
        public void GetTelephoneVerifyStatus()
        {
            Answer(TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG, IsBind() ? "1" : "0");
        }

        private static void SendCode(MarsAccount account, string phone)
        {
            account.Code = MarsService.RandomText(8, CODE_LETTERS);
            account.CodePhone = phone;
            account.CodeExpiry = MarsService.Now + CODE_SECONDS;
            MarsService.Save();
            Debug.Log(string.Format("[SMS to {0}] verify code {1} (valid {2} s)", phone, account.Code, CODE_SECONDS));
        }

        /// <summary>Sends a verify code to the phone number to be bound.</summary>
        public void StartTelephoneBind(string phone)
        {
            MarsAccount account = MarsService.Current;
            string msg = TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG;
            if (account == null)
            {
                Answer(msg, STATUS_REQUEST_VERIFY_CODE_FAIL.ToString(), "bind");
                return;
            }
            if (account.PhoneBound)
            {
                Answer(TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG, "1");
                return;
            }
            if (GetBindFailCount() >= MAX_FAIL_COUNT)
            {
                Answer(msg, "lock", "bind");
                return;
            }
            foreach (MarsAccount other in MarsService.Store.Accounts.Values)
            {
                if (other != account && other.PhoneBound && other.Phone == phone)
                {
                    Answer(msg, STATUS_TELEPHONE_NUMBER_REPEAT.ToString(), "bind");
                    return;
                }
            }

            SendCode(account, phone);
            Answer(msg, STATUS_REQUEST_VERIFY_CODE_SUCCESS.ToString(), "bind");
        }

        /// <summary>Binds the phone the code was sent to, if the code matches and is still valid.</summary>
        public void DoTelephoneBind(string code)
        {
            MarsAccount account = MarsService.Current;
            string msg = TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG;
            if (account == null || string.IsNullOrEmpty(account.Code))
            {
                Answer(msg, STATUS_BIND_FAIL.ToString());
                return;
            }
            if (account.PhoneBound)
            {
                Answer(msg, "bound");
                return;
            }
            if (account.CodeExpiry <= MarsService.Now)
            {
                account.Code = string.Empty;
                MarsService.Save();
                Answer(msg, "timeout");
                return;
            }

            if (string.Equals(code, account.Code, StringComparison.OrdinalIgnoreCase))
            {
                account.Phone = account.CodePhone;
                account.PhoneBound = true;
                account.Code = string.Empty;
                MarsService.Save();
                Answer(msg, STATUS_BIND_SUCCESS.ToString());
                return;
            }

            if (account.BindFailDay != Today)
            {
                account.BindFailDay = Today;
                account.BindFailToday = 0;
            }
            account.BindFailToday++;
            account.BindFailHistory++;
            account.BindFailTime = MarsService.Now;
            MarsService.Save();
            Answer(msg, account.BindFailToday >= MAX_FAIL_COUNT ? "lock" : STATUS_BIND_FAIL.ToString());
        }

        /// <summary>Sends a verify code to the bound phone, to grant a pass (bank transfers).</summary>
        public void RequestTelephoneVerifyPass()
        {
            MarsAccount account = MarsService.Current;
            if (account == null || !account.PhoneBound)
            {
                Answer(TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG, "0");
                return;
            }

            SendCode(account, account.Phone);
            Answer(TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG, STATUS_REQUEST_VERIFY_CODE_SUCCESS.ToString(), "pass");
        }

        /// <summary>Grants the pass for PASS_SECONDS when the code matches and is still valid.</summary>
        public void DoTelephoneVerifyPass(string code)
        {
            MarsAccount account = MarsService.Current;
            string msg = TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG;
            if (account == null || !account.PhoneBound || string.IsNullOrEmpty(account.Code))
            {
                Answer(msg, "0");
                return;
            }
            if (account.CodeExpiry <= MarsService.Now)
            {
                account.Code = string.Empty;
                MarsService.Save();
                Answer(msg, "timeout");
                return;
            }
            if (!string.Equals(code, account.Code, StringComparison.OrdinalIgnoreCase))
            {
                Answer(msg, "0");
                return;
            }

            account.Code = string.Empty;
            account.PassUntil = MarsService.Now + PASS_SECONDS;
            MarsService.Save();
            Answer(msg, "1");
        }
    }
}
