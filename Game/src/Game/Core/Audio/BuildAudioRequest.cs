using Game.Core.Async;
using Game.Core.Common;

namespace Game.Core.Audio
{
    /// <summary>
    /// Asynchronous build of an AudioCtrl; AudioCtrl or AudioException is set once IsDone.
    /// </summary>
    public sealed class BuildAudioRequest : AsyncOpBase
    {
        private AudioCtrl _audioCtrl;
        private AudioException _audioException;

        public BuildAudioRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            _audioCtrl = null;
            _audioException = null;
        }

        public AudioCtrl AudioCtrl
        {
            get { return _audioCtrl; }
        }

        /// <summary>
        /// Built from the async error when there is one: number 4 (timeout) gives
        /// E_BUILDER_ASYNC_TIMEOUT, any other E_BUILDER_ASYNC_ERROR.
        /// </summary>
        public AudioException AudioException
        {
            get
            {
                if (_audioException == null && InternalError != null)
                {
                    if (InternalError.No == 4)
                    {
                        _audioException = new AudioException(AudioException.E_BUILDER_ASYNC_TIMEOUT);
                    }
                    else
                    {
                        _audioException = new AudioException(AudioException.E_BUILDER_ASYNC_ERROR, InternalError.ToString());
                    }
                }
                return _audioException;
            }
        }

        public override ExceptionBase Error
        {
            get { return this.AudioException; }
        }

        public void Done(AudioCtrl audioCtrl, AudioException audioException)
        {
            _audioCtrl = audioCtrl;
            _audioException = audioException;
            base.Done(null);
        }

        /// <summary>
        /// Ends the request with an error of the async layer, or none.
        /// </summary>
        public void Done(AsyncOpException exception)
        {
            base.Done(exception);
        }

        protected override void OnExecute(params object[] args)
        {
            AudioBuilder builder = args[0] as AudioBuilder;
            builder.Build(CbBuildAudioRequest);
        }

        /// <summary>
        /// A late result for a request the manager no longer tracks (timed out) is destroyed.
        /// </summary>
        private void CbBuildAudioRequest(AudioCtrl audioCtrl, AudioException audioException, params object[] args)
        {
            if (!AsyncOpManager.Instance.HasManagedAsyncOp(Id))
            {
                if (audioCtrl != null)
                {
                    audioCtrl.Destroy();
                }
                return;
            }
            Done(audioCtrl, audioException);
        }
    }
}
