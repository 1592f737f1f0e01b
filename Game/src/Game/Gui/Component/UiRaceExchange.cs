/*
 * Race exchange panel: each row shows a composite item's icon, name and output amount, its first
 * required material, and held against needed counts, with an exchange button enabled only when
 * enough is held. SetItemInfo splits the race's comma-separated composite ids and fills rows in
 * order, so the list of ids must not be longer than _itemList. Button clicks report the row index
 * through _btnCb; icon clicks look up the current race again and show an item tip for that row.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiRaceExchange : MonoBehaviour
    {
        /// <summary>
        /// Rows set up in the inspector; a row's index matches the position of its id in
        /// ItemCombineIds.
        /// </summary>
        [SerializeField]
        private List<ItemObj> _itemList;

        /// <summary>
        /// Serializable holder of one row's widgets, exposed through properties.
        /// </summary>
        [System.Serializable]
        private class ItemObj
        {
            [SerializeField]
            private GameObject gameObject;
            [SerializeField]
            private GameObject iconObj;
            [SerializeField]
            private UISprite icon;
            [SerializeField]
            private UISprite iconMM;
            [SerializeField]
            private UISprite iconStamp;
            [SerializeField]
            private UILabel itemName;
            [SerializeField]
            private UILabel amount;
            [SerializeField]
            private UILabel useItemName;
            [SerializeField]
            private UILabel itemAmount;
            [SerializeField]
            private UIButton btn;
            [SerializeField]
            private UILabel btnText;

            public GameObject GameObject { get { return gameObject; } set { gameObject = value; } }
            public GameObject IconObj { get { return iconObj; } set { iconObj = value; } }
            public UISprite Icon { get { return icon; } set { icon = value; } }
            public UISprite IconMM { get { return iconMM; } set { iconMM = value; } }
            public UISprite IconStamp { get { return iconStamp; } set { iconStamp = value; } }
            public UILabel ItemName { get { return itemName; } set { itemName = value; } }
            public UILabel Amount { get { return amount; } set { amount = value; } }
            public UILabel UseItemName { get { return useItemName; } set { useItemName = value; } }
            public UILabel ItemAmount { get { return itemAmount; } set { itemAmount = value; } }
            public UIButton Btn { get { return btn; } set { btn = value; } }
            public UILabel BtnText { get { return btnText; } set { btnText = value; } }
        }

        private Action<int> _btnCb;

        #region Function Part.

        /// <summary>
        /// All buttons share BtnOnClick and all icons share IconOnClick, which find the row by
        /// comparing the clicked object.
        /// </summary>
        private void Start()
        {
            for (var i = 0; i < _itemList.Count; i++)
            {
                var item = _itemList[i];
                item.Btn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = BtnOnClick;
                item.IconObj.AddMissingComponent<UJUIEventListener>().onClick = IconOnClick;
                item.BtnText.text = DefString.GetString(1007);
            }
        }

        public void SetItemInfo(RaceData data)
        {
			string itemIds = data.ItemCombineIds;
            // For example, "12,13" fills row 0 from composite id 12 and row 1 from id 13; an entry
            // that is not a number makes Convert.ToInt16 throw later.
            string[] item = itemIds.Split(',');    
            var count = 0;
            // NGUI color tag for black, used for normal text and to close a red tag.
            const string oriColor = "[000000]";

            foreach (var id in item)
            {
                SetItemList(id, data, count, oriColor);
                count++;
            }
        }

        public void SetBtnCb(Action<int> btncb)
        {
            _btnCb = btncb;
        }

        #endregion

        #region Event Part.

        /// <summary>
        /// Every row is checked, and the callback gets the matching row's index.
        /// </summary>
        private void BtnOnClick(GameObject obj)
		{
            SceneGlobal.Instance.PlaySound("game_click");
			for (var i = 0; i < _itemList.Count; i++)
			{
				if (obj == _itemList[i].Btn.gameObject)
				{
					_btnCb(i);
                }
			}
        }

        private void IconOnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            for (int i = 0; i < _itemList.Count; i++)
            {
                if (obj == _itemList[i].IconObj)
                {
                    ShowItemTip(i);
                }
            }
        }

        private void ShowItemTip(int index)
        {
            // Reads the race by the player's current RaceId rather than the data given to
            // SetItemInfo, so the tip assumes that same race is still shown.
            RaceData data = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            string itemIds = data.ItemCombineIds;
            string[] item = itemIds.Split(',');

            // The tip shows the composite's output item and amount, and the trace log records the
            // item id.
            int itemId = data.ItemCompositeDesignData(Convert.ToInt16(item[index])).item_id;
            int itemAmount = data.ItemCompositeDesignData(Convert.ToInt16(item[index])).item_amount;

            ItemDetail itemDetail = ItemManager.CreateItemDetail((uint)itemId, (uint)itemAmount);
            SceneGlobal.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_RACE_EXCHANGE_ITEM_ICON, itemId.ToString());
        }
        #endregion

        #region Set Data Part.

        private void SetItemList(string id, RaceData data, int count, string oriColor)
		{
			// The composite row gives the output item, its amount and the first material with its
			// needed amount.
			ItemCompositeDesignData itemData = data.ItemCompositeDesignData(Convert.ToInt16(id));
			int itemId = itemData.item_id;
			ItemDesignData itemDesign = data.ItemDesignData(itemId);
            ItemDetail itemDetail = ItemManager.CreateItemDetail((uint)itemDesign.id, 0);
            // Stamp items show the MM icon and stamp overlay, chosen by CaseNo; other items show
            // the plain icon sprite.
            if (itemDetail.IsStamp())
            {
                _itemList[count].Icon.gameObject.SetActive(false);
                _itemList[count].IconMM.gameObject.SetActive(true);
                _itemList[count].IconStamp.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(_itemList[count].IconMM, System.Convert.ToInt32(itemDetail.CaseNo));
            }
            else
            {
                _itemList[count].Icon.gameObject.SetActive(true);
                _itemList[count].Icon.spriteName = itemDesign.item_icon;
                _itemList[count].IconMM.gameObject.SetActive(false);
                _itemList[count].IconStamp.gameObject.SetActive(false);
            }
			_itemList[count].ItemName.text = itemDesign.item_name;
			_itemList[count].Amount.text = itemData.item_amount.ToString();
			// Only the first material, material_id1 and material_amount1, is shown and checked.
			_itemList[count].UseItemName.text = data.ItemDesignData(itemData.material_id1).item_name;
			double holdAmount = ItemManager.GetItemAmount((uint)itemData.material_id1);
			int needAmount = itemData.material_amount1;
			// Red when short; held 3 of 5 needed shows "[FF0000]3[000000]/5", and held 5 shows the
			// count in black.
			string color = holdAmount >= needAmount ? oriColor : "[FF0000]";
			_itemList[count].ItemAmount.text = $"{color}{holdAmount}{oriColor}/{needAmount}";


            // State 0 is Normal and 3 is Disabled in UIButtonColor.State; the button is also
            // disabled so it ignores clicks when material is short.
            UIButtonColor.State stateNum = (UIButtonColor.State)(holdAmount >= needAmount ? 0 : 3);
            _itemList[count].Btn.enabled = holdAmount >= needAmount;
            _itemList[count].Btn.SetState(stateNum, true);
        }

        #endregion
    }
}
