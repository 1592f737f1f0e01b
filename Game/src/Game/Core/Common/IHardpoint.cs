using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// Attach and detach take the same Hardpoint, so detach must get the one used to attach.
    /// </summary>
    public interface IHardpointAttachable
    {

        /// <summary>
        /// 依附挂点。
        /// </summary>
        /// <param name="hp">要依附的挂点。</param>
        void AttachToHp(Hardpoint hp);        

        /// <summary>
        /// 与依附挂点分离。
        /// </summary>
        /// <param name="hp">目标挂点。</param>
        void DetachFromHp(Hardpoint hp);

        /// <summary>
        /// 与任意依附挂点分离。
        /// </summary>
        void DetachFromAnyHp();

    }


    /// <summary>
    /// HasHp lets callers check before GetHp, whose result on a missing name is up to the
    /// implementer.
    /// </summary>
    public interface IHardpointConfigurable
    {

        /// <summary>
        /// 是否拥有指定名称的挂点。
        /// </summary>
        /// <param name="hpName">挂点名称。</param>
        /// <returns>true:存在，false:不存在。</returns>
        bool HasHp(string hpName);

        /// <summary>
        /// 获取指定名称的挂点
        /// </summary>
        Hardpoint GetHp(string hpName);

    }

}
