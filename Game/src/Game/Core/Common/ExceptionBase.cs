using System;

namespace Game.Core.Common
{
    /// <summary>
    /// A numbered game error. The text comes from the subclass's ToMessage for the number and its
    /// arguments, behind a "(0xNNNN) " prefix holding the number (callers strip that prefix).
    /// </summary>
    public class ExceptionBase : Exception
    {
        private readonly int _no;
        private readonly object[] _args;
        private string _message;

        public ExceptionBase(int no, params object[] args)
        {
            _no = no;
            _args = args ?? new object[0];
        }

        public int No
        {
            get { return _no; }
        }

        public override string Message
        {
            get
            {
                if (_message == null)
                {
                    _message = string.Format("(0x{0:X4}) {1}", _no, ToMessage(_no, _args));
                }
                return _message;
            }
        }

        protected virtual string ToMessage(int no, params object[] args)
        {
            return string.Empty;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", GetType().Name, Message);
        }
    }
}
