/*
 * Runs a PanelBuilder build as a managed async operation. OnExecute starts the builder with
 * CbBuildPanelRequest as its callback. That callback either hands the result to Done or, if the
 * manager no longer tracks this operation, destroys the panel that arrived late. Error exposes the
 * panel-level exception, so PanelBuilder.Build() can check it before calling Execute.
 */
using Game.Core.Common;

namespace Game.Core.Gui.Panel
{
    public sealed class BuildPanelRequest : Game.Core.Async.AsyncOpBase
    {
        private const int ASYNC_TIMEOUT = 4;

        private            PanelCtrl _panelCtrl;
        private            PanelException _panelException;

        public BuildPanelRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            _panelCtrl       = null;
            _panelException  = null;
        }

        public PanelCtrl PanelCtrl
        {
            get
            {
                return _panelCtrl;
            }
        }

        public PanelException PanelException
        {
            get
            {
				// The result is computed once and cached. An exception passed to Done takes
				// precedence. Otherwise an internal error numbered ASYNC_TIMEOUT becomes TIMEOUT,
				// and any other internal error becomes INTERNAL_ASYNC_ERROR carrying that error's
				// text.
				if(_panelException == null && InternalError != null)
				{
					switch(InternalError.No)
					{
						case ASYNC_TIMEOUT:
							_panelException = new PanelException(PanelException.TIMEOUT);
							break;
						
						default:
							_panelException = new PanelException(PanelException.INTERNAL_ASYNC_ERROR, InternalError.ToString());
							break;
					}
				}
				
                return _panelException;
            }
        }

        public override ExceptionBase Error
        {
            get { return PanelException; }
        }

        public void Done(PanelCtrl panelCtrl, PanelException panelException)
        {
            _panelCtrl       = panelCtrl;
            _panelException  = panelException;

            Done(null);
        }

        protected override void OnExecute(params object[] args)
        {
            PanelBuilder builder = args[0] as PanelBuilder;

            builder.Build(CbBuildPanelRequest);
        }

		private void CbBuildPanelRequest(PanelCtrl panelCtrl, PanelException panelException, params object[] args)
        {
            // Check if timeout?
            if(!Game.Core.Common.SingletonBase<Game.Core.Async.AsyncOpManager>.Instance.HasManagedAsyncOp(this.Id))
            {
                // The operation is no longer managed, so the panel built after that point is
                // destroyed here and Done is never called.
                if(panelCtrl != null)
                {
                    panelCtrl.Destroy();
                }
                return;
            }
            // Invoke async callback.
            Done(panelCtrl, panelException);
        }
    }
}
