/*
 * A plain value struct holding a Unity object, a parent GameObject and two path strings; the
 * constructor only copies its four arguments into the matching fields.
 */
using UnityEngine;
using LuaInterface;
using System;
using Game.Utility;
using ElvoLix.ToU3dHook;
namespace ElvoLix
{
    internal struct RPubGetObjInfo
    {
        public UnityEngine.Object oAliveBase;
        public GameObject oParent;
        public string strResourcesPath;
        public string strEditorPath;

        public RPubGetObjInfo(UnityEngine.Object oAlive, GameObject oTrParent, string strRscPath, string strEPath)
        {
            oAliveBase = oAlive;
            oParent = oTrParent;
            strResourcesPath = strRscPath;
            strEditorPath = strEPath;
        }
    }
}
