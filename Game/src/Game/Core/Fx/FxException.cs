/*
 * Fx error codes and their messages: 1 is a ctrl setup failure (object and text), 2 an async
 * timeout, 3 an async error, 4 an asset load error and 5 an unhandled error. Any other code yields
 * an empty message.
 */
using Game.Core.Common;
namespace Game.Core.Fx {
public sealed class FxException : ExceptionBase {
    public FxException(int no, params object[] args):
        base(no, args) {
        }

    protected override string ToMessage(int no, params object[] args) {
        switch (no) {
        case 1:return string.Format("Failed to initiate ctrl of '{0}': '{1}'", args[0], args[1]);
        case 2:return "Builder async operation timeout";
        case 3:return string.Format("Builder async operation error: {0}", args[0]);
        case 4:return string.Format("Internal asset error: {0}", args[0]);
        case 5:return string.Format("Internal unhandled error: {0}", args[0]);
        default:return string.Empty;
        }
    }
}
}
