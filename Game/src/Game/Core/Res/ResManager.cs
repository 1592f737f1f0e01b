using System.Collections.Generic;
using Game.Core.Common;

namespace Game.Core.Res
{
    /// <summary>
    /// Keeps the built prototypes that builders clone instead of loading their files again.
    /// </summary>
    public sealed class ResManager : SingletonBase<ResManager>
    {
        private readonly ResPool _pool = new ResPool();

        public ResPool Pool
        {
            get { return _pool; }
        }

        private void OnDestroy()
        {
            _pool.Clear();
        }
    }

    /// <summary>
    /// Prototypes by resource type and unique id; a destroyed prototype counts as absent.
    /// </summary>
    public sealed class ResPool
    {
        private readonly Dictionary<string, UnityEngine.Object> _prototypes = new Dictionary<string, UnityEngine.Object>();

        public UnityEngine.Object TryGetResPrototype(int resType, string resUid)
        {
            string key = ToKey(resType, resUid);
            UnityEngine.Object prototype;
            if (!_prototypes.TryGetValue(key, out prototype))
            {
                return null;
            }
            if (prototype == null)
            {
                _prototypes.Remove(key);
                return null;
            }
            return prototype;
        }

        /// <summary>
        /// The address mapping lists the raw assets of the prototype; they stay referenced by the
        /// prototype itself, so only the prototype is kept.
        /// </summary>
        public void Cache(int resType, string resUid, UnityEngine.Object prototype, Dictionary<string, UnityEngine.Object> addressMapping)
        {
            _prototypes[ToKey(resType, resUid)] = prototype;
        }

        public void Clear()
        {
            _prototypes.Clear();
        }

        private static string ToKey(int resType, string resUid)
        {
            return string.Format("{0}_{1}", resType, resUid);
        }
    }
}
