/*
 * Fills the panel's advert section from the event's ad row and forwards button clicks to the
 * panel's AdvertMoudleLink. The first time an ad id is displayed, tracked by a PlayerPrefs key, it
 * clears the event's reminder. The click handler reads Link and LinkUrl back from the component,
 * so ShowContent must run first.
 */
using System;
using UnityEngine;

using Game.Form.Table;
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Row;
using Game.Project;
using Game.Gui.Component;

namespace Game.Gui.Panel
{
    public class AdvertEventMoudle : IEvent
    {
        private EventAdDesignTable _eventAdDesignTable;
        private GameObject _adMoudle;

        public AdvertEventMoudle(PanelEvent panel)
            : base(panel)
        {
            _eventAdDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventAdDesignTable>();
            _adMoudle = _panel.GetAdvertMoudle();
        }

        public override void ShowContent(EventDesignData data)
        {
            EventAdDesignData eventAdDesignData = _eventAdDesignTable.GetDesignData(data.sub_type);
            UiAdvertEventMoudle uiAdvertEventMoudle = _adMoudle.GetComponent<UiAdvertEventMoudle>();

            // The key "ad_id_"+id persists in PlayerPrefs, so this block runs only on the first
            // display of that ad id; later displays skip the reminder update.
            if (!PlayerPrefs.HasKey("ad_id_" + eventAdDesignData.id))
            {
                _panel.SetRemindOff();
                // The stored int is the id itself, but only the key's presence is ever checked.
                PlayerPrefs.SetInt("ad_id_" + eventAdDesignData.id, eventAdDesignData.id);
                SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList[data.id].remind = false;
                // Lowered once per newly seen ad, together with setting remind to false on the
                // event entry.
                SingletonBase<PlayerData>.Instance.EventInfo.RemindCount -= 1;
            }

            DateTime startDateTime = new DateTime(data.start_year, @data.start_month, @data.start_day, data.start_hour, data.start_minute, 0);
            DateTime endDateTime = new DateTime(data.end_year, @data.end_month, @data.end_day, data.end_hour, data.end_minute, 0);

            uiAdvertEventMoudle.ADId = eventAdDesignData.id;
            uiAdvertEventMoudle.Link = eventAdDesignData.link;
            uiAdvertEventMoudle.LinkUrl = eventAdDesignData.linkPar;
            // Shows dates only, dropping the hours and minutes; in .NET custom formats "/" becomes
            // the current culture's date separator.
            uiAdvertEventMoudle.TimeLabel.text = startDateTime.ToString("yyyy/MM/dd") + "-" + endDateTime.ToString("yyyy/MM/dd");
            NGUITools.AddMissingComponent<UJUIEventListener>(uiAdvertEventMoudle.Btn.gameObject).onClick = AdvertMoudleBtnOnClick;
            SetEventSprite(uiAdvertEventMoudle.Sprite, eventAdDesignData.atlasName, eventAdDesignData.spriteName);
            _panel.SetCurrnetMoudle(_adMoudle);
        }

        private void AdvertMoudleBtnOnClick(GameObject go)
        {
            UiAdvertEventMoudle uiAdvertEventMoudle = _adMoudle.GetComponent<UiAdvertEventMoudle>();
            // LinkUrl holds the row's linkPar.
            _panel.AdvertMoudleLink(uiAdvertEventMoudle.Link, uiAdvertEventMoudle.LinkUrl);
        }
    }
}
