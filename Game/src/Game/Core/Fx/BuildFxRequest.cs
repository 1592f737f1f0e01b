/*
 * Wraps an FxBuilder build as a managed async operation. OnExecute expects the builder as its
 * first argument and starts the build with CbBuildFxRequest as the callback, which stores the
 * result through Done.
 */
using Game.Core.Async;
using Game.Core.Common;

namespace Game.Core.Fx {
public sealed class BuildFxRequest : AsyncOpBase {

    private FxCtrl _fxCtrl;
    private FxException _fxException;

    public BuildFxRequest(ulong id, float timeout) : base(id, timeout) {
        _fxCtrl      = null;
        _fxException = null;
    }

    public FxCtrl FxCtrl {
        get {
            return _fxCtrl;
        }
    }

    public FxException FxException {
        get {
            // Lazily turns the base InternalError into an FxException: a timeout becomes code 2,
            // and any other error becomes code 3 carrying the error's text.
            if (_fxException == null && InternalError != null) {
                // 4 表示非同步操作逾時。
                if (InternalError.No == 4) {
                    _fxException = new FxException(2);
                }
                else {
                    _fxException = new FxException(3, InternalError.ToString());
                }
            }
            return _fxException;
        }
    }

    public override ExceptionBase Error {
        get {
            return this.FxException;
        }
    }

    public void Done(FxCtrl fxCtrl, FxException fxException) {
        _fxCtrl      = fxCtrl;
        _fxException = fxException;
        Done(null);
    }

    protected override void OnExecute(params object[] args) {
        FxBuilder builder = args[0] as FxBuilder;
        builder.Build(CbBuildFxRequest);
    }

    private void CbBuildFxRequest(FxCtrl fxCtrl, FxException fxException, params object[] args) {
        // Once the manager no longer tracks this request, a late result has no receiver, so a
        // built fx is destroyed instead.
        if (!AsyncOpManager.Instance.HasManagedAsyncOp(Id)) {
            if (fxCtrl != null) {
                fxCtrl.Destroy();
            }
            return;
        }
        Done(fxCtrl, fxException);
    }
}
}
