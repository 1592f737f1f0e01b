/*
 * Holds inspector-set data for title-bar buttons. UITitleBarBtn carries one button's name, enabled
 * flag, object, and click and remind actions. TopBtnShowSetting pairs a scene name with the names
 * of the buttons to enable in that scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Gui.Interface;
using TitanUtil;
using System;
using Game.Form.Table;
using Game.Form.Row;
using Game.Core.Form;
using Game.Project.Manager;
using Game.Core.Scene;
using Game.Common;
using Game.Core.Event;
using Game.Project;

namespace Game.Gui.Panel
{
    [Serializable]
    public class UITitleBarBtn
    {
        [SerializeField]
        private string _btnName;

        /// <summary>
        /// Can be changed at runtime through Enable; OnRemind checks it, but the click delegate
        /// does not.
        /// </summary>
        [SerializeField]
        private bool _enable;

        [SerializeField]
        private GameObject _btnObject;

        [SerializeField]
        private EventDelegate _onClick;

        [SerializeField]
        private EventDelegate _onRemind;

        public string BtnName
        {
            get
            {
                return _btnName;
            }
        }

        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                _enable = value;
            }
        }

        public GameObject BtnObject
        {
            get
            {
                return _btnObject;
            }
        }

        public void OnRemind()
        {
            // Runs the remind action only when the button is enabled and an action is assigned.
            if (_enable && _onRemind != null)
            {
                _onRemind.Execute();
            }
        }

        public UJUIEventListener.VoidDelegate OnClick
        {
            // Builds a new delegate on every read. The delegate ignores the clicked object and the
            // Enable flag, and just runs _onClick.
            get
            {
                return new UJUIEventListener.VoidDelegate(
                    go =>
                    {
                        _onClick.Execute();
                    }
                );
            }
        }
    }

    [Serializable]
    public class TopBtnShowSetting
    {
        [SerializeField]
        private string _sceneName;

        [SerializeField]
        private string[] _enables;

        public string SceneName
        {
            get
            {
                return _sceneName;
            }
        }

        public List<string> Enables
        {
            get
            {
                // Returns a fresh copy each time, so changes to the list leave the serialized
                // array untouched.
                return new List<string>(_enables);
            }
        }
    }
}
