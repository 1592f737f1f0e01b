/*
 * Unity singleton built on the shared SingletonBase, offering Start, Reset and an InitResource
 * call that takes a hash string and a completion callback.
 */
using UnityEngine;

namespace Game.Core.Util
{


    public class ULuaManager : Game.Core.Common.SingletonBase<ULuaManager>
    {
        public ULuaManager()
        {

        }

        private void Start()
        {

        }

        public void Reset()
        {

        }

        public void InitResource( string luaHolderMd5, System.Action cbComplete )
        {

        }


    }
}
