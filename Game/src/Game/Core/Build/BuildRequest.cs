using UnityEngine;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Build {
	/// <summary>
	/// Builder asynchronous operation.
	/// </summary>
	public class BuildRequest : Async.AsyncOpBase {
		#region InnerProperty
		/// <summary>
		/// Number used by the async layer for a timeout; it is turned into E_BUILDER_ASYNC_TIMEOUT.
		/// </summary>
		private const int E_ASYNC_OPERATION_TIMEOUT = 4;	// async operation timeout error no
		private CtrlBase _ctrlBase;					// built Ctrl
		private BuildException _buildException;		// build exception
		#endregion
		
		#region Construct
		public BuildRequest(ulong id, float timeout)
			: base(id, timeout) {
			_ctrlBase = null;
			_buildException = null;
		}

		/// <summary>
		/// Return the ctrl built by builder.
		/// </summary>
		/// <value>The ctrl.</value>
		public CtrlBase CtrlBase {
			get {
					return _ctrlBase;
			}
		}

		/// <summary>
		/// Returns the build exception if exists.
		/// </summary>
		/// <value>The build exception.</value>
		public BuildException BuildException {
			get {
				// Built lazily from the async error and cached, so repeated reads return the same
				// exception.
				if (_buildException == null && InternalError != null) {
					switch (InternalError.No) {
					case E_ASYNC_OPERATION_TIMEOUT: {
							_buildException = new BuildException(BuildException.E_BUILDER_ASYNC_TIMEOUT);
						} break;
						
					default: {
							_buildException = new BuildException(BuildException.E_BUILDER_ASYNC_ERROR, InternalError.ToString());
						} break;
					}
				}
				return _buildException;
			}
		}
		#endregion

		/// <summary>
		/// Gets the error.
		/// </summary>
		/// <value>The error.</value>
		public override ExceptionBase Error {
			get {
				return BuildException;
			}
		}

		/// <summary>
		/// This method is invoked by the specified builder while ctrl is built.
		/// </summary>
		/// <param name="ctrl">Ctrl.</param>
		/// <param name="exception">Exception.</param>
		public void Done(CtrlBase ctrl, BuildException exception) {
			_ctrlBase = ctrl;
			_buildException = exception;
			
			Done(null);
		}

		// Start to execute builder, it's a delegate in asynchous method execution
		protected override void OnExecute(params object[] args) {
			BuilderBase builder = args[0] as BuilderBase;
			// The request's own callback is passed, so the result comes back through
			// CbBuildRequest.
			builder.Build(CbBuildRequest);
		}
		
		// Build complete but asynchronous operation has been removed, so we will discard this ctrl
		private void CbBuildRequest(CtrlBase ctrl, BuildException exception, params object[] args) {
			// Once the manager has dropped this op, for example after a timeout, nobody can take
			// the ctrl, so it is destroyed here.
			if (!SingletonBase<Async.AsyncOpManager>.Instance.HasManagedAsyncOp(Id)) {
				if (ctrl != null) {
					ctrl.Destroy();
				}
				return;
			}
			
			Done(ctrl, exception);
		}
	}
}
