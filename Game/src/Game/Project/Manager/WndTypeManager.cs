/*
 * Singleton that holds one WndType value naming the full window currently shown, through the
 * NowWndType property. The property stores and returns the value as is, with no check or
 * notification, so readers see whatever the last writer set; before any write it is None, the
 * enum's default.
 */
using Game.Core.Common;
using Game.Project.Player;
using UnityEngine;

namespace Game.Project.Manager
{
    public sealed class WndTypeManager : SingletonBase<WndTypeManager>
    {
        public enum WndType
        {
            None,
            Lobby,
            Message, //信箱小視窗
            BulletinBoard, //信箱大視窗
            Activity, //活動
            Photo, //相簿
            ItemSell, //道具出售
            ItemUse, //道具使用
            ItemComposite, //道具合成
            Profile, //個人
            Store,
            TableList,
            ConfigSetting, //設定視窗
            ConfigQuestion, //幫助視窗
            ConfigGameDescription,   //介紹視窗
            Race,

        }

        //---------------------------------------------------------------------CLASS METHODS

        private WndType _wndType;

        public WndTypeManager()
        {

        }


        // 現在完整視窗
        public WndType NowWndType
        {
            get
            {
                return _wndType;
            }

            set
            {
                _wndType = value;
            }
        }


    }// end of class
}
