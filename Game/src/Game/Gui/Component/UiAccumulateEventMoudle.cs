using System;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Panel for one accumulation event tab: the stage panel's rewards, labels and countdown, with
    /// one claim button and the accumulate design row instead of the stage bar.
    /// </summary>
    public class UiAccumulateEventMoudle : UiStageAccumulateEventMoudle
    {
        [SerializeField]
        UIButton _btn;

        public UIButton Btn { set { _btn = value; } get { return _btn; } }

        public Int32 AccumulateId { get; set; }

        public Game.Form.Row.EventAccumulateDesignData AccumulateDesignData { get; set; }
    }
}
