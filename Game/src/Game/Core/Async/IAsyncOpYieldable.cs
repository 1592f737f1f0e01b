using Game.Core.Common;
using System.Collections;

namespace Game.Core.Async
{
    /// <summary>
    /// 可异步操作接口。
    /// </summary>
    /// <remarks>
    /// 除继承<see cref = "IEnumerator" />操作接口外，还应包含查询当前是否执行结束的接口。
    /// 若在执行过程中有异常结果，则保存并公布.
    /// </remarks>
    public interface IAsyncOpYieldable : IEnumerator
    {

        /// <summary>
        /// 判断操作是否已经执行结束。
        /// </summary>
        /// <value>
        /// <c>true</c>是，<c>false</c>否。
        /// </value>
        bool IsDone
        {
            // Once true, Error says whether the op failed; a null Error means success.
            get;
        }
       
        /// <summary>
        /// 操作异常信息。
        /// </summary>
        /// <value>操作异常信息。</value>
        ExceptionBase Error
        {
            // Holds the stored failure so a coroutine caller can check it after yielding.
            get;
        }
    }
}
