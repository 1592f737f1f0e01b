/*
 * Loads the global UI root prefab through AssetsManager when the component wakes, places an
 * instance under this object, caches its UIAnchor children and calls OnPreload. It then polls
 * DoCheckReady once per frame until it returns true, sets IsReady and calls OnReady. Instance
 * exposes the SingletonBase<SceneGameGlobalBase> instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Game.Core.Gui.Interface;
using Game.Core.Gui;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Asset;
using Game.Core.Util;

namespace Game.Core.Scene
{
    /// <summary>
    ///  在所有游戏中的场景开始前加载,包括大厅场景
    /// </summary>
    public class SceneGameGlobalSingleton : SingletonBase<SceneGameGlobalBase>
    {
    }

    /// <summary>
    ///  在所有游戏中的场景开始前加载,包括大厅场景
    /// </summary>
    abstract public class SceneGameGlobalBase : MonoBehaviour
    {
        private const string UI_ROOT_NAME = "game_global_ui_root";

        public static SceneGameGlobalBase Instance
        {
            get { return SingletonBase<SceneGameGlobalBase>.Instance; }
        }

        [SerializeField]
        UIAnchor[] _anchors;

        private bool _isReady;
        public bool IsReady
        {
            get
            {
                return this._isReady;
            }
            // Private, so only CheckReady marks the component ready.
            private set
            {
                this._isReady = value;
            }
        }
        #region Super Class Function

        void Awake()
        {
            this.IsReady = false;
            AssetUri UiRootUriUri = new AssetUri(GuiPathDefine.UIROOTROOT, UI_ROOT_NAME, TypeControl.Prefab);
            SingletonBase<AssetsManager>.Instance.GetObject(UiRootUriUri,
                (assetData, assetException, args) =>
                {
                    // On a load error the callback returns early, so IsReady stays false and
                    // OnReady never runs.
                    if (assetException != null)
                    {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, assetException.ToString());
                        return;
                    }

                    GameObject uiRootAsset = assetData.Asset as GameObject;
                    GameObject uiRoot = GameObject.Instantiate(uiRootAsset) as GameObject;
                    uiRoot.transform.parent = this.transform;
                    uiRoot.name = UI_ROOT_NAME;
                    // Anchors are filled only after the prefab loads; GetUIAnchor searches this
                    // array.
                    _anchors = uiRoot.GetComponentsInChildren<UIAnchor>();

                    this.OnPreload();
                    if (!this.IsReady)
                    {
                        StartCoroutine(CheckReady());
                    }
                });
        }

        #endregion

        #region Virual Function
        abstract protected bool DoCheckReady();
        abstract protected void OnReady();
        abstract protected void OnPreload();
        #endregion

        /// <summary>
        /// Returns the transform of the first anchor on the given side, or null if none matches.
        /// </summary>
        public Transform GetUIAnchor(UIAnchor.Side side)
        {
            for (int i = 0; i < _anchors.Length; ++i)
            {
                if (_anchors[i].side == side)
                {
                    return _anchors[i].transform;
                }
            }
            return null;
        }

        /// <summary>
        /// The first check runs immediately, then once per frame; OnReady runs right after IsReady
        /// becomes true.
        /// </summary>
        private IEnumerator CheckReady()
        {
            while (!this.DoCheckReady())
            {
                yield return null;
            }
            this.IsReady = true;
            this.OnReady();
        }
    }
}
