using System;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Panel for one advert event tab: its picture, date range and the button that opens its link
    /// (Link is the link kind, LinkUrl its parameter, as in the event ad table).
    /// </summary>
    public class UiAdvertEventMoudle : MonoBehaviour
    {
        [SerializeField]
        UISprite _sprite;

        [SerializeField]
        UILabel _timeLabel;

        [SerializeField]
        UIButton _btn;

        public UISprite Sprite { set { _sprite = value; } get { return _sprite; } }

        public UILabel TimeLabel { set { _timeLabel = value; } get { return _timeLabel; } }

        public UIButton Btn { set { _btn = value; } get { return _btn; } }

        public Int32 ADId { get; set; }

        public Int32 Link { get; set; }

        public String LinkUrl { get; set; }
    }
}
