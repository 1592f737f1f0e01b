/*
 * Front end for the account web requests. Each Ask or Submit method creates a managed request
 * through the AsyncOpManager singleton with a 120-second timeout, starts it only if creation left
 * no error, and returns it so the caller can poll or read its result. The saved account name,
 * account UID and password are read and written straight through ClientPrefs. LoginDevice lives
 * only in this object.
 */
using Game.Core.Async;
using Game.Core.Common;
using UnityEngine;

namespace Game.Project.Player.Acc
{
    public sealed class PlayerAcc
    {
        public PlayerAcc()
        {
        }

        /// <summary>
        /// Acc, Auid and Pwd keep no copy of their own. Each get and set goes to the matching
        /// ClientPrefs property, so every PlayerAcc instance sees the same values.
        /// </summary>
        public string Acc { get { return ClientPrefs.LoginAcc; } set { ClientPrefs.LoginAcc = value; } }
        public string Auid { get { return ClientPrefs.LoginAuid; } set { ClientPrefs.LoginAuid = value; } }
        public string Pwd { get { return ClientPrefs.LoginPwd; } set { ClientPrefs.LoginPwd = value; } }
        /// <summary>
        /// Unlike the properties above, this value is held only in this instance.
        /// </summary>
        public int LoginDevice { get; set; }
        public string Duid
        {
            get
            {
                // Unity's device identifier. The request methods below do not read it themselves;
                // callers pass a duid explicitly, for example this value.
                return SystemInfo.deviceUniqueIdentifier;
            }
        }

        public AskLoginAccRequest AskLoginAcc(int sid, string duid)
        {
            // The request is returned even when creation set Error and Execute was skipped.
            // Callers must check Error before they wait for or read the result.
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskLoginAccRequest>(120f);
            if (request.Error == null)
                request.Execute(sid, duid);

            return request;
        }

        public AskLoginTokenRequest AskLoginToken(int sid, string auid, string duid)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskLoginTokenRequest>(120f);
            // The argument order (sid, auid, duid) must match the casts in
            // AskLoginTokenRequest.OnExecute.
            if (request.Error == null)
                request.Execute(sid, auid, duid);

            return request;
        }

        public AskRedeemCodeRequest AskRedeemCode(string auid, string duid)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskRedeemCodeRequest>(120f);
            if (request.Error == null)
                request.Execute(auid, duid);

            return request;
        }

        public AskRedeemCodeStatusRequest AskRedeemCodeStatus(string auid, string duid)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskRedeemCodeStatusRequest>(120f);
            if (request.Error == null)
                request.Execute(auid, duid);

            return request;
        }

        public SubmitRedeemCodeRequest SubmitRedeemCode(string acc, string code, string duid)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<SubmitRedeemCodeRequest>(120f);
            // Note the order (acc, code, duid). SubmitRedeemCodeRequest.OnExecute casts args[0] to
            // acc, args[1] to code and args[2] to duid.
            if (request.Error == null)
                request.Execute(acc, code, duid);

            return request;
        }

        public AskPasswordCreateRequest AskPasswordCreate(string auid)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskPasswordCreateRequest>(120f);
            if (request.Error == null)
                request.Execute(auid);

            return request;
        }

        public AskPasswordLoginRequest AskPasswordLogin(string duid , string acc, string pwd)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskPasswordLoginRequest>(120f);
            // Here the device UID comes first, (duid, acc, pwd), unlike the login methods above.
            if (request.Error == null)
                request.Execute(duid, acc, pwd);

            return request;
        }

        public AskMarsTokenLoginRequest AskMarsTokenLogin(int sid, string duid, string marsToken)
        {
            var request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<AskMarsTokenLoginRequest>(120f);
            // Same pattern as the others: an error-free request starts with (sid, duid, marsToken)
            // and is returned whatever its state.
            if (request.Error == null)
                request.Execute(sid, duid, marsToken);

            return request;
        }
    }
}
