/*
 * Holds inspector-assigned references for the entries of an activity grid. GridItemActivity keeps
 * the list, and each ActivityItem groups one entry's root object, button, time label and sprite.
 * Neither class has behaviour; the properties only read or replace these fields.
 */
using Game.Core.Extension;
using Game.Core.Gui.Component;
using Game.Project;
using Game.Gui.Panel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
    public class GridItemActivity : MonoBehaviour
    {
        [SerializeField]
        private List<ActivityItem> itemList;
        /// <summary>
        /// The setter replaces the whole list reference rather than copying its items.
        /// </summary>
        public List<ActivityItem> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }
    }

    [Serializable]
    public class ActivityItem
    {
        [SerializeField]
        private GameObject gameObject;
        public GameObject GameObject
        {
            get { return gameObject; }
            set { gameObject = value; }
        }

        [SerializeField]
        private UIButton activityBtn;
        public UIButton ActivityBtn
        {
            get { return activityBtn; }
            set { activityBtn = value; }
        }

        [SerializeField]
        private UILabel timeText;
        public UILabel TimeText
        {
            get { return timeText; }
            set { timeText = value; }
        }

        [SerializeField]
        private UISprite activitySprite;
        public UISprite ActivitySprite
        {
            get { return activitySprite; }
            set { activitySprite = value; }
        }
    }
}
