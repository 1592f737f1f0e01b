/*
 * Runs the backpack item panel, which has three tabs: selling items, using items and combining
 * materials into new items. On enable it registers for backpack reply events, binds the tab
 * buttons, fills the sell tab and plays the frame's entering tween. Switching tabs first rebuilds
 * the data list for the new tab. It then plays an out tween on the old tab's container and, once
 * that finishes, fills the new container and tweens it in. Sell, use and combine requests lock
 * input under the key "ItemRpc" before sending, and every reply handler releases that key, reports
 * errors or results, and redraws the list and the space counter.
 */
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Event;
using Game.Core.Gui;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Gui;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player.Backpack;
using Game.RpcImplement;
using UnityEngine;
using Newtonsoft.Json;


namespace Game.Gui.Panel
{
  public class PanelItem : PanelBase
  {
    /// <summary>
    /// Which tab is showing. NONE is the state before the panel starts and after it is disabled;
    /// the list getters return nothing for it.
    /// </summary>
    public enum ItemWndType
    {
      NONE,
      SELL,
      USE,
      MIX,
    }

    /// <summary>
    /// Names the tween phases. Each value is cast to int and written into UIPlayTween.tweenGroup,
    /// so it picks which tweens inside a UIPlayTween actually play. GetTweenGroupName also turns it
    /// into a suffix for the input-lock key.
    /// </summary>
    public enum TweenGroupType
    {
      TRANS_IN,
      TRANS_OUT,
      KEEP,
      INNER_IN,
      INNER_OUT,
    }

    [SerializeField] private UIButton _sellBtn;
    [SerializeField] private UIButton _useBtn;
    [SerializeField] private UIButton _mixBtn;
    [SerializeField] private UIButton _expandBtn;

    [SerializeField] private UILabel _spaceText;
    [SerializeField] private UjScrollView _sellScrollView;
    [SerializeField] private UjScrollView _useScrollView;
    [SerializeField] private UjScrollView _mixScrollView;

    /// <summary>
    /// Tweens the whole panel frame in (TRANS_IN) and out (TRANS_OUT). The three inner tweens below
    /// animate only their own tab's container during a tab switch.
    /// </summary>
    [SerializeField] private UIPlayTween _uiPlayTweenFrame;
    [SerializeField] private UIPlayTween _innerPlayTweenSell;
    [SerializeField] private UIPlayTween _innerPlayTweenUse;
    [SerializeField] private UIPlayTween _innerPlayTweenMix;

    /// <summary>
    /// Tab button sprites. Exactly one of the three shows "BTN_Propstop2" to mark the current tab;
    /// the other two show "BTN_Propstop1".
    /// </summary>
    [SerializeField] private UISprite _sellBtnSp;
    [SerializeField] private UISprite _useBtnSp;
    [SerializeField] private UISprite _mixBtnSp;

    /// <summary>
    /// Placeholder shown in place of a list that has no entries: the player's role portrait plus a
    /// text line.
    /// </summary>
    [SerializeField] private EmptyObj _emptyObj;
    [SerializeField] private UISprite _useRemind;

    /// <summary>
    /// Rows of the sell or use tab, depending on _itemWndType. Grid rows index into this list, so
    /// it must be rebuilt whenever the tab changes or the backpack changes, before the scroll view
    /// is filled.
    /// </summary>
    private List<ItemDetail> _itemDetails = new List<ItemDetail>();
    /// <summary>
    /// Recipes for the combine tab. Every combine grid row maps to one entry here, by the row's
    /// Idx.
    /// </summary>
    private List<ItemCompositeData> _itemCompositeDetails = new List<ItemCompositeData>();
    /// <summary>
    /// The tab being left during a switch. InnserSwitchType reads it to pick the container that
    /// tweens out.
    /// </summary>
    private ItemWndType _itemWndTypeOld = ItemWndType.NONE;
    private ItemWndType _itemWndType = ItemWndType.NONE;
    /// <summary>
    /// Backpack capacity captured just before an expand prompt opens. ReplyBackpackExtends uses it
    /// to report the old and new capacity together.
    /// </summary>
    private uint oldCapacity;
    /// <summary>
    /// Gate that pairs enable with disable. After the first enable, true means the backpack
    /// listeners are not registered and false means they are.
    /// </summary>
    private bool _enteringTweenReady;

    public EventDispatcher<PanelItemEvent> Event { get; private set; }

    /// <summary>
    /// Serializable holder so the empty-list placeholder's object, portrait sprite and label can be
    /// wired together in the inspector.
    /// </summary>
    [System.Serializable]
    private class EmptyObj
    {
      [SerializeField] private GameObject gameObject;
      [SerializeField] private UISprite role;
      [SerializeField] private UILabel info;

      public GameObject GameObject
      {
        get { return gameObject; }
        set { gameObject = value; }
      }

      public UISprite Role
      {
        get { return role; }
        set { role = value; }
      }

      public UILabel Info
      {
        get { return info; }
        set { info = value; }
      }
    }

    /// <summary>
    /// Starts disarmed, so the first OnPanelEnable after Awake only arms the flag and skips setup.
    /// </summary>
    protected override void OnPanelAwake()
    {
      _enteringTweenReady = false;
    }

    protected override void OnPanelStart()
    {
    }

    /// <summary>
    /// First enable after Awake: the flag flips to true and the method returns, so no listeners are
    /// added. Every later enable finds the flag true, clears it, registers the five backpack reply
    /// handlers and opens the panel.
    /// </summary>
    protected override void OnPanelEnable()
    {
      if (!_enteringTweenReady)
      {
        _enteringTweenReady = true;
        return;
      }
      _enteringTweenReady = false;

      PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyItemList,
          ReplyItemList);
      PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyItemSell,
          ReplySellItem);
      PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyItemUse,
          ReplyUseItem);
      PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyBackpackExtends,
          ReplyBackpackExtends);
      PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyItemComposite,
          ReplyItemComposite);

      // InitPanel must run before PlayEnteringTweenAndStart, because it creates Event and binds
      // the tab buttons the entering flow relies on.
      InitPanel();
      PlayEnteringTweenAndStart();
    }

    public void SwitchOnInLobby()
    {
    }

    /// <summary>
    /// Runs cleanup only when the matching enable registered listeners (flag false). It then sets
    /// the flag back to true so the next enable registers again. This keeps AddListener and
    /// RemoveListener calls balanced.
    /// </summary>
    protected override void OnPanelDisable()
    {
      if (_enteringTweenReady)
      {
        return;
      }
      _enteringTweenReady = true;

      PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyItemList,
          ReplyItemList);
      PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyItemSell,
          ReplySellItem);
      PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyItemUse,
          ReplyUseItem);
      PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyBackpackExtends,
          ReplyBackpackExtends);
      PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyItemComposite,
          ReplyItemComposite);

      // Resetting the tab to NONE and dropping the cached rows makes the next open rebuild from
      // fresh backpack data.
      _itemWndType = ItemWndType.NONE;
      _itemDetails = new List<ItemDetail>();
    }

    protected override void OnPanelUpdate()
    {
    }

    protected override void OnPanelDestroy()
    {
    }

    /// <summary>
    /// Locks all input under a key built from the phase, e.g. "ItemTween(in)" for TRANS_IN. The
    /// lock lasts until the tween group finishes. Both callbacks are added to onFinished as
    /// one-shot, so they run on the next finish only and do not pile up across plays. A finishCb
    /// passed in runs after the unlock callback, since it is added second.
    /// </summary>
    private void PlayTweener(TweenGroupType groupId, UIPlayTween tweenGroup,
        EventDelegate.Callback finishCb = null)
    {
      // 防止玩家操作
      var lockKeyString = "ItemTween" + GetTweenGroupName(groupId);
      LockManager.Instance.LockAll(lockKeyString);

      // 移除锁住玩家操作
      EventDelegate.Callback closeCb = () =>
      {
        LockManager.Instance.UnlockAll(lockKeyString);
      };
      EventDelegate.Add(tweenGroup.onFinished, closeCb, true);

      if (finishCb != null)
      {
        // 也要執行參數指定的完成回調
        EventDelegate.Add(tweenGroup.onFinished, new EventDelegate(finishCb), true);
      }

      // Selects only the tweens tagged with this phase's group number, then plays them forward.
      tweenGroup.tweenGroup = (int)groupId;
      tweenGroup.Play(true);
    }

    /// <summary>
    /// Every open starts on the sell tab, whatever tab was showing last time. The list is filled
    /// and the buttons, counter and reminder are set before the frame tweens in, so the panel
    /// appears already populated.
    /// </summary>
    private void PlayEnteringTweenAndStart()
    {
      WndTypeManager.Instance.NowWndType = WndTypeManager.WndType.ItemSell;
      SetActive(true);

      _itemWndType = ItemWndType.SELL;
      _itemDetails = GetItemDetailData();
      ShowItemList();
      ShowSpaceInfo();
      ShowSellBtnSprite();
      UpdateRemind();
      SetTitleLink();

      PlayTweener(TweenGroupType.TRANS_IN, _uiPlayTweenFrame);
    }

    /// <summary>
    /// Closes the current sub-scene only after the out tween finishes. The panel stays visible and
    /// input stays locked until the animation ends.
    /// </summary>
    private void PlayLeavingTweenAndSwitchToLobby()
    {
      PlayTweener(TweenGroupType.TRANS_OUT, _uiPlayTweenFrame, (EventDelegate.Callback)(() =>
      {
        SceneManager.Instance.CurScene.CloseCurSubScene();
      }));
    }

    /// <summary>
    /// Gives the suffix used in the lock key. Any other value gives an empty suffix, so the key is
    /// just "ItemTween".
    /// </summary>
    private string GetTweenGroupName(TweenGroupType gId)
    {
      switch (gId)
      {
        case TweenGroupType.TRANS_IN:
          return "(in)";
        case TweenGroupType.TRANS_OUT:
          return "(out)";
        case TweenGroupType.KEEP:
          return "(loop)";
        case TweenGroupType.INNER_IN:
          return "(inner_in)";
        case TweenGroupType.INNER_OUT:
          return "(inner_out)";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Replaces the event dispatcher on each open, so listeners added to Event during an earlier
    /// open are dropped. Clicks are assigned with "=" rather than added, so reopening does not
    /// stack duplicate handlers. The combine list is built here from whatever _itemCompositeDetails
    /// holds at that moment.
    /// </summary>
    private void InitPanel()
    {
      this.Event = new EventDispatcher<PanelItemEvent>();

      // 初始化
      InitMixScrollView();

      // 按鈕綁定
      NGUITools.AddMissingComponent<UIEventListener>(_sellBtn.gameObject).onClick = SellBtnOnClick;
      NGUITools.AddMissingComponent<UIEventListener>(_useBtn.gameObject).onClick = UseBtnOnClick;
      NGUITools.AddMissingComponent<UIEventListener>(_mixBtn.gameObject).onClick = MixBtnOnClick;
      NGUITools.AddMissingComponent<UIEventListener>(_expandBtn.gameObject).onClick = ExpandBtnOnClick;
    }

    /// <summary>
    /// Builds the rows for the current tab. SELL takes the saleable items in SELL_ITEM order and
    /// USE takes the usable items in DEFAULT order. MIX returns an empty list, because combine rows
    /// come from GetItemCompositeData. NONE returns null.
    /// </summary>
    public List<ItemDetail> GetItemDetailData()
    {
      List<ItemDetail> itemDetailList = null;

      switch (_itemWndType)
      {
        case ItemWndType.MIX:
          itemDetailList = new List<ItemDetail>();
          break;

        case ItemWndType.USE:
          itemDetailList = PlayerData.Instance.Backpack.GetUseableItemList();
          itemDetailList = PlayerData.Instance.Backpack.GetSortedList(
              BackpackData.ItemListOrderType.DEFAULT, itemDetailList);
          break;

        case ItemWndType.SELL:
          itemDetailList = PlayerData.Instance.Backpack.GetSaleableItemList();
          itemDetailList = PlayerData.Instance.Backpack.GetSortedList(
              BackpackData.ItemListOrderType.SELL_ITEM, itemDetailList);
          break;

        case ItemWndType.NONE:
          break;

        default:
          TitanUtil.Log.Warn("Item Wnd Type is not correct.");
          break;
      }

      return itemDetailList;
    }

    public void UpdateItemDetailData()
    {
      _itemDetails = GetItemDetailData();
    }

    /// <summary>
    /// Outside the MIX tab this returns an empty list. In MIX it keeps only recipes whose design
    /// data has composite_active equal to 1, in the order CompositeData gives them.
    /// </summary>
    private List<ItemCompositeData> GetItemCompositeData()
    {
      var itemCompositeDetails = new List<ItemCompositeData>();
      var itemCompositeDetailsOld = PlayerData.Instance.CompositeData.GetList();

      switch (_itemWndType)
      {
        case ItemWndType.MIX:
          for (int i = 0; i < itemCompositeDetailsOld.Count; i++)
          {
            var compositeData = itemCompositeDetailsOld[i];

            if (compositeData.DesignData.composite_active == 1)
            {
              itemCompositeDetails.Add(compositeData);
            }
          }
          break;

        default:
          break;
      }

      return itemCompositeDetails;
    }

    /// <summary>
    /// Shows only the current tab's container and hides the other two, then fills that tab's list.
    /// With NONE all three containers are hidden and nothing is filled.
    /// </summary>
    public void ShowItemList()
    {
      _innerPlayTweenMix.gameObject.SetActive((_itemWndType == ItemWndType.MIX));
      _innerPlayTweenUse.gameObject.SetActive((_itemWndType == ItemWndType.USE));
      _innerPlayTweenSell.gameObject.SetActive((_itemWndType == ItemWndType.SELL));

      switch (_itemWndType)
      {
        case ItemWndType.MIX:
          ShowMixList();
          break;

        case ItemWndType.USE:
          ShowUseList();
          break;

        case ItemWndType.SELL:
          ShowSellList();
          break;

        case ItemWndType.NONE:
          break;

        default:
          TitanUtil.Log.Warn("Item Wnd Type is not correct.");
          break;
      }
    }

    private void ShowSellBtnSprite()
    {
      _sellBtnSp.spriteName = "BTN_Propstop2";
      _useBtnSp.spriteName = "BTN_Propstop1";
      _mixBtnSp.spriteName = "BTN_Propstop1";
    }

    private void ShowUseBtnSprite()
    {
      _sellBtnSp.spriteName = "BTN_Propstop1";
      _useBtnSp.spriteName = "BTN_Propstop2";
      _mixBtnSp.spriteName = "BTN_Propstop1";
    }

    private void ShowMixBtnSprite()
    {
      _sellBtnSp.spriteName = "BTN_Propstop1";
      _useBtnSp.spriteName = "BTN_Propstop1";
      _mixBtnSp.spriteName = "BTN_Propstop2";
    }

    private int ScrollBarCount()
    {
      var count = _itemDetails.Count;
      var scrollBarCount = 0;

      if (count % 2 == 0)
      {
        scrollBarCount = count / 2;   // one scrollBar show two items.
      }
      else
      {
        scrollBarCount = (count / 2) + 1;
      }

      return scrollBarCount;
    }

    /// <summary>
    /// Shows the shared empty placeholder with the given role and cloth portrait. The Show*List
    /// methods hide it again when their list has entries.
    /// </summary>
    private void SetEmptyUI(int roleId, int clothId)
    {
      _emptyObj.Info.text = DefString.GetString(413);
      GameFunc.SetMMHalfAtlas(_emptyObj.Role, roleId, clothId);
      _emptyObj.GameObject.SetActive(true);
    }

    /// <summary>
    /// The reminder sprite on the use tab is shown exactly when the backpack has at least one
    /// usable item, whatever tab is open.
    /// </summary>
    public void UpdateRemind()
    {
      bool showRemind = false;
      var useableItems = PlayerData.Instance.Backpack.GetUseableItemList();

      if (useableItems.Count > 0)
      {
        showRemind = true;
      }

      _useRemind.gameObject.SetActive(showRemind);
    }

    /// <summary>
    /// InitSellScrollView
    /// </summary>
    private void InitSellScrollView()
    {
      // 重置ScrollView位置
      _sellScrollView.Reposition(null);

      var scrollBarCount = _itemDetails.Count / 2;

      if (_itemDetails.Count % 2 != 0)
      {
        scrollBarCount++;
      }

      // The callback runs for each row the scroll view lays out, with that row's index. It fills
      // the row from _itemDetails, so that list must already hold the sell rows.
      _sellScrollView.SetContent<GridItemItem>(scrollBarCount, (gridItemItem, idx) =>
      {
        SetSellItem(gridItemItem, idx);
      }, false);

      _sellScrollView.panel.Refresh();
    }

    private void ShowSellList()
    {
      InitSellScrollView();

      if (_itemDetails.Count == 0)
      {
        SetEmptyUI(PlayerData.Instance.Role.CharNo, PlayerData.Instance.Role.ClothNo);
      }
      else
      {
        _emptyObj.GameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Maps each child slot in row idx to the flat list with GetDataIndx. With 2 children per row,
    /// row 2 covers entries 4 and 5. If there are only 5 items, entry 5 is out of range and that
    /// slot is hidden. childIdx only advances on shown slots, so once a slot is hidden every later
    /// slot in the row is hidden too.
    /// </summary>
    private void SetSellItem(GridItemItem gridItemItem, int idx)
    {
      var childListCount = gridItemItem.ItemList.Count;
      var dataIdx = 0;
      ItemDetail item;
      var childIdx = 0;

      gridItemItem.Idx = idx;

      for (var i = 0; i < gridItemItem.ItemList.Count; i++)
      {
        Item itemChild = gridItemItem.ItemList[i];
        dataIdx = GetDataIndx(childListCount, idx, childIdx);

        if (dataIdx >= _itemDetails.Count)
        {
          itemChild.GameObject.SetActive(false);
          continue;
        }

        itemChild.GameObject.SetActive(true);
        item = _itemDetails[dataIdx];
        SetSellItemChild(itemChild, item);
        childIdx++;
      }
    }

    /// <summary>
    /// Counts above 999 are replaced by text entry 411 so the label stays short. Clicks are
    /// assigned again on every refill; assignment replaces the old handler, so reused rows never
    /// fire twice.
    /// </summary>
    private void SetSellItemChild(Item itemChild, ItemDetail itemDetail)
    {
      itemChild.Name.text = itemDetail.Name;

      if (itemDetail.Amount > 999)
      {
        itemChild.Amount.text = DefString.GetString(411);
      }
      else
      {
        itemChild.Amount.text = itemDetail.Amount.ToString();
      }

      itemChild.Price.text = itemDetail.SellItemAmount.ToString();
      itemChild.ActionBtnText.text = DefString.GetString(407);
      itemChild.Icon.spriteName = itemDetail.Icon;
      NGUITools.AddMissingComponent<UIEventListener>(itemChild.IconBtn).onClick = IconBtnOnClick;
      NGUITools.AddMissingComponent<UIEventListener>(itemChild.ActionBtn.gameObject).onClick = ActionBtnOnClick;
    }

    /// <summary>
    /// InitUseScrollView
    /// </summary>
    private void InitUseScrollView()
    {
      // 重置ScrollView位置
      _useScrollView.Reposition(null);

      // Same ceiling-of-half row count as the sell list: 4 items give 2 rows and 7 give 4.
      var scrollBarCount = _itemDetails.Count / 2;
      if (_itemDetails.Count % 2 != 0)
      {
        scrollBarCount++;
      }

      _useScrollView.SetContent<GridItemItem>(scrollBarCount, (gridItemItem, idx) =>
      {
        SetUseItem(gridItemItem, idx);
      }, false);

      _useScrollView.panel.Refresh();
    }

    private void ShowUseList()
    {
      InitUseScrollView();

      if (_itemDetails.Count == 0)
      {
        SetEmptyUI(PlayerData.Instance.Role.CharNo, PlayerData.Instance.Role.ClothNo);
      }
      else
      {
        _emptyObj.GameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Same slot mapping as SetSellItem, but each shown slot is filled through SetUseItemChild.
    /// </summary>
    private void SetUseItem(GridItemItem gridItemItem, int idx)
    {
      var childListCount = gridItemItem.ItemList.Count;
      var dataIdx = 0;
      ItemDetail item;
      var childIdx = 0;

      gridItemItem.Idx = idx;

      for (var i = 0; i < gridItemItem.ItemList.Count; i++)
      {
        Item itemChild = gridItemItem.ItemList[i];
        dataIdx = GetDataIndx(childListCount, idx, childIdx);

        if (dataIdx >= _itemDetails.Count)
        {
          itemChild.GameObject.SetActive(false);
          continue;
        }

        itemChild.GameObject.SetActive(true);
        item = _itemDetails[dataIdx];
        SetUseItemChild(itemChild, item);
        childIdx++;
      }
    }

    /// <summary>
    /// Like the sell slot but with no price. The "no sale" label is enabled for items that cannot
    /// be sold, so the player can see them before using them.
    /// </summary>
    private void SetUseItemChild(Item itemChild, ItemDetail itemDetail)
    {
      itemChild.Name.text = itemDetail.Name;
      itemChild.Amount.text = itemDetail.Amount > 999 ?
          DefString.GetString(411) : itemDetail.Amount.ToString();
      itemChild.ActionBtnText.text = DefString.GetString(408);
      itemChild.Icon.spriteName = itemDetail.Icon;
      NGUITools.AddMissingComponent<UIEventListener>(itemChild.IconBtn).onClick = IconBtnOnClick;
      NGUITools
          .AddMissingComponent<UIEventListener>(itemChild.ActionBtn.gameObject)
          .onClick = ActionBtnOnClick;
      itemChild.NoSaleWord.enabled = !itemDetail.Saleable();
    }

    /// <summary>
    /// InitMixScrollView
    /// </summary>
    private void InitMixScrollView()
    {
      // 重置ScrollView位置
      _mixScrollView.Reposition(null);

      // One scroll row per recipe, unlike the two-per-row item tabs.
      var scrollBarCount = _itemCompositeDetails.Count;

      _mixScrollView.SetContent<GridItemComposite>(scrollBarCount, (gridItemComposite, idx) =>
      {
        SetMixItem(gridItemComposite, idx);
      }, false);

      _mixScrollView.panel.Refresh();
    }

    private void ShowMixList()
    {
      InitMixScrollView();

      if (_itemCompositeDetails.Count == 0)
      {
        SetEmptyUI(PlayerData.Instance.Role.CharNo, PlayerData.Instance.Role.ClothNo);
      }
      else
      {
        _emptyObj.GameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Slot 0 of a recipe row shows the product and slots 1 to n show the n materials, read as
    /// MaterialItemData[childIdx - 1]. With 2 materials and 4 slots, slot 3 fails the childIdx &gt;
    /// Count test (3 &gt; 2) and is hidden. Because hidden slots skip childIdx++, every later slot
    /// is hidden as well. Every slot's whole object gets IconBtnOnClick, which IconBtnOnClick
    /// relies on when it finds which slot was clicked.
    /// </summary>
    private void SetMixItem(GridItemComposite gridItemComposite, int idx)
    {
      var compositeData = _itemCompositeDetails[idx];
      ItemDetail itemDetail;
      int childIdx = 0;

      gridItemComposite.Idx = idx;

      for (var i = 0; i < gridItemComposite.ItemList.Count; i++)
      {
        var itemChild = gridItemComposite.ItemList[i];
        NGUITools
            .AddMissingComponent<UIEventListener>(itemChild.GameObject)
            .onClick = IconBtnOnClick;

        if (childIdx == 0)
        {
          itemDetail = compositeData.ItemData;

          // Stamp products show the role icon (looked up by the item's CaseNo) with a stamp
          // overlay instead of a plain sprite. The other branch hides both of those, so a reused
          // row never keeps the wrong icon.
          if (itemDetail.Type == Game.Project.Definition.ItemType.Stamp)
          {
            itemChild.Icon.gameObject.SetActive(false);
            itemChild.IconMM.gameObject.SetActive(true);
            itemChild.IconStamp.gameObject.SetActive(true);

            GameFunc.SetMMIconAtlas(itemChild.IconMM, System.Convert.ToInt32(itemDetail.CaseNo), 0);
          }
          else
          {
            itemChild.Icon.gameObject.SetActive(true);
            itemChild.Icon.spriteName = itemDetail.Icon;
            itemChild.IconMM.gameObject.SetActive(false);
            itemChild.IconStamp.gameObject.SetActive(false);
          }
        }
        else
        {
          if (childIdx > compositeData.MaterialItemData.Count)
          {
            itemChild.GameObject.SetActive(false);
            continue;
          }

          itemDetail = compositeData.MaterialItemData[childIdx - 1];
          SetMixItemChild(itemChild, itemDetail);
        }

        itemChild.GameObject.SetActive(true);
        childIdx++;
      }

      // Casts to NGUI's UIButtonColor.State, where 0 is Normal and 3 is Disabled. The combine
      // button looks disabled and stops reacting when any material falls short. Mix checks the
      // materials again on click.
      var materialEnough = CheckMaterialEnough(compositeData.MaterialItemData);
      var state = (UIButtonColor.State)(materialEnough ? 0 : 3);

      // 可以合成以及不可以合成
      gridItemComposite.ActionBtn.enabled = materialEnough;
      NGUITools
          .AddMissingComponent<UIEventListener>(gridItemComposite.ActionBtn.gameObject)
          .onClick = ActionBtnOnClick;
      gridItemComposite.ActionBtn.SetState(state, true);
      gridItemComposite.ActionBtnText.text = DefString.GetString(409);
      // 合成售價
      if (compositeData.ItemData.SellItemAmount > 0)
      {
        gridItemComposite.CoinBg.gameObject.SetActive(true);
        gridItemComposite.CoinAmount.gameObject.SetActive(true);
        gridItemComposite.NotSell.gameObject.SetActive(false);
        gridItemComposite.CoinAmount.text = compositeData.ItemData.SellItemAmount.ToString();
      }
      else
      {
        gridItemComposite.CoinBg.gameObject.SetActive(false);
        gridItemComposite.CoinAmount.gameObject.SetActive(false);
        gridItemComposite.NotSell.gameObject.SetActive(true);
        gridItemComposite.NotSell.text = DefString.GetString(412);
      }
      // 結束日期
      gridItemComposite.EndTime.text = string.Format(DefString.GetString(410), TimeToDate(compositeData.EndTimeStamp));
    }

    /// <summary>
    /// Shows owned/required for one material, with owned counts above 999 shortened to text entry
    /// 411. NGUI color tags make the owned part red when it is below the requirement and black
    /// otherwise. For example, owning 3 of a required 5 gives "[FF0000]3[000000]/5".
    /// </summary>
    private void SetMixItemChild(CompositeItem itemChild, ItemDetail item)
    {
      var totalItemCount = ItemManager.GetItemAmount(item.Id);
      var totalItemCountStr = (totalItemCount > 999) ?
          DefString.GetString(411) : totalItemCount.ToString();
      var textColorZero = "[000000]";
      var textColorHighLight = (totalItemCount >= item.Amount) ? textColorZero : "[FF0000]";
      itemChild.Amount.text = string.Format("{0}{1}{2}/{3}",
          textColorHighLight, totalItemCountStr, textColorZero, item.Amount);
      itemChild.Icon.spriteName = item.Icon;
    }

    /// <summary>
    /// Shows the backpack's used slots over its capacity, e.g. "37/50". It is called again after
    /// every reply that can change either number.
    /// </summary>
    public void ShowSpaceInfo()
    {
      var useSpace = PlayerData.Instance.Backpack.Count;
      var ownSpace = PlayerData.Instance.Backpack.Capacity;
      SetSpaceText(useSpace, ownSpace);
    }

    private void SetSpaceText(uint useSpace, uint ownSpace)
    {
      _spaceText.text = string.Format("{0}/{1}", useSpace, ownSpace);
    }

    /// <summary>
    /// Each tab handler logs the click and plays the click sound even when its tab is already open;
    /// only then does it return early. It records the tab being left and rebuilds the new tab's
    /// data before switching, so the rows are ready when the inner tween swaps containers.
    /// </summary>
    private void SellBtnOnClick(GameObject go)
    {
      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_TAB_SELL_BTN, null);

      SceneGlobal.Instance.PlaySound("game_click");

      if (_itemWndType == ItemWndType.SELL)
      {
        return;
      }

      this._itemWndTypeOld = _itemWndType;
      _itemWndType = ItemWndType.SELL;
      _itemDetails = GetItemDetailData();
      ShowSellBtnSprite();
      InnserSwitchType();
    }

    private void UseBtnOnClick(GameObject go)
    {
      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_TAB_USE_BTN, null);

      SceneGlobal.Instance.PlaySound("game_click");

      if (_itemWndType == ItemWndType.USE)
      {
        return;
      }

      this._itemWndTypeOld = _itemWndType;
      _itemWndType = ItemWndType.USE;
      _itemDetails = GetItemDetailData();
      ShowUseBtnSprite();
      InnserSwitchType();
    }

    private void MixBtnOnClick(GameObject go)
    {
      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_TAB_MIX_BTN, null);

      SceneGlobal.Instance.PlaySound("game_click");

      if (_itemWndType == ItemWndType.MIX)
      {
        return;
      }

      this._itemWndTypeOld = _itemWndType;
      _itemWndType = ItemWndType.MIX;
      // The combine tab refreshes recipes, not _itemDetails, because its rows read only
      // _itemCompositeDetails.
      _itemCompositeDetails = GetItemCompositeData();
      ShowMixBtnSprite();
      InnserSwitchType();
    }

    /// <summary>
    /// The old tab's container tweens out first. Its finish callback hides it, shows the new
    /// container, fills its list and tweens it in. Each phase locks input through PlayTweener, so
    /// no further clicks arrive during the swap.
    /// </summary>
    private void InnserSwitchType()
    {
      UIPlayTween outTweener = null;
      UIPlayTween inTweener = null;
      GameObject outObj = null;
      GameObject inObj = null;
      System.Action showFunc = null;

      switch (_itemWndTypeOld)
      {
        case ItemWndType.MIX:
          outTweener = _innerPlayTweenMix;
          outObj = _innerPlayTweenMix.gameObject;
          break;
        case ItemWndType.USE:
          outTweener = _innerPlayTweenUse;
          outObj = _innerPlayTweenUse.gameObject;
          break;
        case ItemWndType.SELL:
          outTweener = _innerPlayTweenSell;
          outObj = _innerPlayTweenSell.gameObject;
          break;
        default:
          TitanUtil.Log.Warn("_itemWndTypeOld Error : " + _itemWndTypeOld);
          break;
      }

      switch (_itemWndType)
      {
        case ItemWndType.MIX:
          inTweener = _innerPlayTweenMix;
          inObj = _innerPlayTweenMix.gameObject;
          showFunc = ShowMixList;
          break;
        case ItemWndType.USE:
          inTweener = _innerPlayTweenUse;
          inObj = _innerPlayTweenUse.gameObject;
          showFunc = ShowUseList;
          break;
        case ItemWndType.SELL:
          inTweener = _innerPlayTweenSell;
          inObj = _innerPlayTweenSell.gameObject;
          showFunc = ShowSellList;
          break;
        default:
          TitanUtil.Log.Warn("_itemWndType Error : " + _itemWndType);
          break;
      }

      EventDelegate.Callback cb = () =>
      {
        outObj.SetActive(false);
        inObj.SetActive(true);
        showFunc();
        PlayTweener(TweenGroupType.INNER_IN, inTweener);
        SceneGlobal.Instance.PlaySound("sys_ui");
      };
      PlayTweener(TweenGroupType.INNER_OUT, outTweener, cb);
    }

    /// <summary>
    /// Stores the current capacity before asking, so the reply can report old against new capacity.
    /// "ItemExpand" tags the prompt; the use and combine flows open the same prompt with "ItemUse"
    /// and "ItemMix".
    /// </summary>
    private void ExpandBtnOnClick(GameObject go)
    {
      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_EXPAND_BTN, null);
      SceneGlobal.Instance.PlaySound("game_click");
      oldCapacity = PlayerData.Instance.Backpack.Capacity;
      string bodyMsg = DefString.GetString(401);
      string title = DefString.GetString(301);
      SceneGlobal.Instance.PopupWndMgr.ExpandAsk.Show(bodyMsg, title, "ItemExpand", null, null);
    }

    /// <summary>
    /// Finds which slot was clicked by its position in the row. In MIX it compares against the slot
    /// objects: 0 means the product and n means material n - 1, while a position past the last
    /// material returns. On the other tabs it compares against each slot's icon button and maps row
    /// and slot to the flat list, returning when out of range. It then builds a detail for that id
    /// and amount and shows the tooltip.
    /// </summary>
    private void IconBtnOnClick(GameObject go)
    {
      var idx = 0;
      uint itemId = 0;
      uint itemAmount = 0;

      if (_itemWndType == ItemWndType.MIX)
      {
        GridItemComposite gridItemComposite = go.transform.GetComponentInParent<GridItemComposite>();
        var sort = gridItemComposite.Idx;

        for (var i = 0; i < gridItemComposite.ItemList.Count; i++)
        {
          var itemChild = gridItemComposite.ItemList[i];

          if (go == itemChild.GameObject)
          {
            break;
          }

          idx++;
        }

        if (idx >= _itemCompositeDetails[sort].MaterialItemData.Count + 1)
        {
          return;
        }

        if (idx == 0)
        {
          itemId = _itemCompositeDetails[sort].ItemData.Id;
          itemAmount = _itemCompositeDetails[sort].ItemData.Amount;
        }
        else
        {
          itemId = _itemCompositeDetails[sort].MaterialItemData[idx - 1].Id;
          itemAmount = _itemCompositeDetails[sort].MaterialItemData[idx - 1].Amount;
        }
      }
      else
      {
        GridItemItem gridItemItem = go.transform.GetComponentInParent<GridItemItem>();
        var sort = gridItemItem.Idx;
        var childListCount = gridItemItem.ItemList.Count;
        int dataIdx = 0;

        for (var i = 0; i < gridItemItem.ItemList.Count; i++)
        {
          var itemChild = gridItemItem.ItemList[i];

          if (go == itemChild.IconBtn)
          {
            break;
          }

          idx++;
        }

        dataIdx = GetDataIndx(childListCount, sort, idx);

        if (dataIdx < 0 || dataIdx >= _itemDetails.Count)
        {
          return;
        }

        itemId = _itemDetails[dataIdx].Id;
        itemAmount = _itemDetails[dataIdx].Amount;
      }

      ItemDetail itemDetail = ItemManager.CreateItemDetail(itemId, itemAmount);
      SceneGlobal.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
    }

    /// <summary>
    /// One handler serves the action buttons on every tab, so the current tab decides whether the
    /// click sells, uses or combines.
    /// </summary>
    private void ActionBtnOnClick(GameObject go)
    {
      SceneGlobal.Instance.PlaySound("game_click");

      switch (_itemWndType)
      {
        case ItemWndType.MIX:
          Mix(go);
          break;

        case ItemWndType.USE:
          Use(go);
          break;

        case ItemWndType.SELL:
          Sell(go);
          break;

        case ItemWndType.NONE:
          break;

        default:
          TitanUtil.Log.Warn("Item Wnd Type is not correct.");
          break;
      }
    }

    /// <summary>
    /// Finds the row slot by matching the pressed action button, then maps it to the item like
    /// SetSellItem does. Holding exactly one item asks for a simple confirm and sells 1. Holding
    /// more opens an amount picker and sells the picked amount. In both cases input is locked under
    /// "ItemRpc" only when the player confirms, and ReplySellItem releases it.
    /// </summary>
    private void Sell(GameObject go)
    {
      GridItemItem gridItemItem = go.transform.GetComponentInParent<GridItemItem>();
      var sort = gridItemItem.Idx;
      var childListCount = gridItemItem.ItemList.Count;
      var childIdx = 0;

      for (var i = 0; i < gridItemItem.ItemList.Count; i++)
      {
        var itemChild = gridItemItem.ItemList[i];

        if (go == itemChild.ActionBtn.gameObject)
        {
          break;
        }

        childIdx++;
      }

      var dataIdx = GetDataIndx(childListCount, sort, childIdx);

      if (dataIdx < 0 || dataIdx >= _itemDetails.Count)
      {
        return;
      }

      ItemDetail item = _itemDetails[dataIdx];
      var itemId = item.Id;
      var ownAmount = item.Amount;

      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_SELL_ACTION, itemId.ToString());

      if (ownAmount == 1)
      {
        List<PopupBtnData> btnList = new List<PopupBtnData>();
        System.Action okCb = () =>
        {
          LockManager.Instance.LockAll("ItemRpc");
          RpcSender.ItemSell(itemId, ownAmount);
        };
        btnList.Add(new PopupBtnData(DefString.Confirm, okCb));
        btnList.Add(new PopupBtnData(DefString.Cancel, null));

        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(
            404, DefString.GetString(404), btnList, null);
      }
      else
      {
        System.Action<uint> okCb = (pickAmount) =>
        {
          LockManager.Instance.LockAll("ItemRpc");
          RpcSender.ItemSell(itemId, pickAmount);
        };
        SceneGlobal.Instance.PopupWndMgr.AmountPick.Show(item,
            DefString.Confirm, DefString.Cancel, okCb, null);
      }
    }

    private void Use(GameObject go)
    {
      GridItemItem gridItemItem = go.transform.GetComponentInParent<GridItemItem>();
      var sort = gridItemItem.Idx;
      var childListCount = gridItemItem.ItemList.Count;
      var childIdx = 0;

      for (var i = 0; i < gridItemItem.ItemList.Count; i++)
      {
        var itemChild = gridItemItem.ItemList[i];

        if (go == itemChild.ActionBtn.gameObject)
        {
          break;
        }

        childIdx++;
      }

      var dataIdx = GetDataIndx(childListCount, sort, childIdx);

      if (dataIdx < 0 || dataIdx >= _itemDetails.Count)
      {
        return;
      }

      var itemId = _itemDetails[dataIdx].Id;

      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_USE_ACTION, itemId.ToString());

      // With a full backpack the request is not sent; the expand prompt is offered instead, after
      // saving the capacity for the later report.
      if (!PlayerData.Instance.Backpack.IsSpaceEnough)
      {
        oldCapacity = PlayerData.Instance.Backpack.Capacity;
        string bodyMsg = DefString.GetString(402);
        string title = DefString.GetString(301);
        SceneGlobal.Instance.PopupWndMgr.ExpandAsk.Show(bodyMsg, title, "ItemUse", null, null);
      }
      else
      {
        LockManager.Instance.LockAll("ItemRpc");
        RpcSender.ItemUse(itemId);
      }
    }

    /// <summary>
    /// Recipe rows map one-to-one onto _itemCompositeDetails, so the row's Idx picks the recipe
    /// directly. The checks run in order: materials, then expiry against the adjusted game time,
    /// then backpack space, and only then a confirm before the request is sent.
    /// </summary>
    private void Mix(GameObject go)
    {
      GridItemComposite gridItemComposite = go.transform.GetComponentInParent<GridItemComposite>();
      var sort = gridItemComposite.Idx;
      var compositeId = _itemCompositeDetails[sort].ID;
      var materialEnough = CheckMaterialEnough(_itemCompositeDetails[sort].MaterialItemData);

      if (materialEnough == false)
      {
        return;
      }

      TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_ITEM_MIX_ACTION, compositeId.ToString());

      var expirationTime = _itemCompositeDetails[sort].EndTimeStamp;

      // An expired recipe is not combined. Confirming the message locks input and asks for the
      // recipe list again.
      if (GameTime.instance.GetAdjustTime() > expirationTime)
      {
        List<PopupBtnData> btnList = new List<PopupBtnData>();
        System.Action okCb = () =>
        {
          LockManager.Instance.LockAll("ItemRpc");
          RpcSender.ItemCompositeList();
        };
        btnList.Add(new PopupBtnData(DefString.Confirm, okCb));

        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(
            415, DefString.GetString(415), btnList, null);
        return;
      }

      if (!PlayerData.Instance.Backpack.IsSpaceEnough)
      {
        oldCapacity = PlayerData.Instance.Backpack.Capacity;
        string bodyMsg = DefString.GetString(402);
        string title = DefString.GetString(301);
        SceneGlobal.Instance.PopupWndMgr.ExpandAsk.Show(bodyMsg, title, "ItemMix", null, null);
      }
      else
      {
        List<PopupBtnData> btnList = new List<PopupBtnData>();
        System.Action okCb = () =>
        {
          LockManager.Instance.LockAll("ItemRpc");
          RpcSender.ItemComposite(compositeId);
        };
        btnList.Add(new PopupBtnData(DefString.Confirm, okCb));
        btnList.Add(new PopupBtnData(DefString.Cancel, null));

        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(
            405, DefString.GetString(405), btnList, null);
      }
    }

    /// <summary>
    /// Reply to a list request: releases the RPC lock and rebuilds both the item rows and the
    /// recipes, so whichever tab is open is redrawn.
    /// </summary>
    private void ReplyItemList(BackpackEvent e)
    {
      LockManager.Instance.UnlockAll("ItemRpc");

      _itemDetails = GetItemDetailData();
      _itemCompositeDetails = GetItemCompositeData();
      ShowItemList();
      ShowSpaceInfo();
    }

    /// <summary>
    /// The reply carries error code, item id and amount at indexes 0, 1 and 2. A nonzero code shows
    /// "Error:n" logged under 100000 + n, e.g. code 5 logs as 100005. On success the rows and
    /// counter are redrawn and a coin message shows the amount from the reply.
    /// </summary>
    private void ReplySellItem(BackpackEvent e)
    {
      var errorType = (uint)e.paramsList[0];
      var itemId = (uint)e.paramsList[1];
      var itemAmount = (uint)e.paramsList[2];

      LockManager.Instance.UnlockAll("ItemRpc");

      var msgString = string.Empty;
      List<PopupBtnData> btnList = null;

      if (errorType != 0)
      {
        msgString = string.Format("Error:{0}", errorType);
        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + (int)errorType, msgString);
        return;
      }
      else
      {
        _itemDetails = GetItemDetailData();
        ShowItemList();
        ShowSpaceInfo();

        ItemDetail itemDetail =
            ItemManager.CreateItemDetail(itemId, itemAmount);

        msgString = DefString.GetString(406);

        List<PopupBtnData> btns = new List<PopupBtnData>();
        btns.Add(new PopupBtnData(DefString.Confirm, null));
        btnList = btns;

        SceneGlobal.Instance.PopupWndMgr.CoinMessageBox.ShowWithoutDownGold(
            msgString, btnList, (float)itemDetail.Amount);
      }
    }

    /// <summary>
    /// Index 1 holds the used item and index 2 holds the reward list. Error code 17 gets its own
    /// scrollable message naming the item, while any other nonzero code shows the generic error
    /// box.
    /// </summary>
    private void ReplyUseItem(BackpackEvent e)
    {
      var errorType = (uint)e.paramsList[0];

      LockManager.Instance.UnlockAll("ItemRpc");

      var msgString = string.Empty;

      if (errorType != 0)
      {
        if (errorType == 17)
        {
          var item = e.paramsList[1] as ItemDetail;

          msgString = string.Format(DefString.GetString(3068), item.Name);
          List<PopupBtnData> btns = new List<PopupBtnData>();
          QueryData data = new QueryData();
          data.SetBtn(btns);
          data.SetContent(msgString);
          SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithScrollBar(data);
        }
        else
        {
          msgString = string.Format("Error:{0}", errorType);
          SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + (int)errorType, msgString);
        }


        return;
      }
      else
      {
        _itemDetails = GetItemDetailData();
        ShowItemList();
        ShowSpaceInfo();
        UpdateRemind();
        var item = e.paramsList[1] as ItemDetail;

        // Donate and recommend items end here, after the list refresh, with no reward popup.
        if (item.Type == Game.Project.Definition.ItemType.DonateItem ||
            item.Type == Game.Project.Definition.ItemType.RecommendItem)
        {
          // AddCoupon, AddRecommend 跳過彈窗
          return;
        }

        List<ItemDetail> rewardList = e.paramsList[2] as List<ItemDetail>;

        // Several rewards go to the multi-item popup; otherwise only the first reward is shown in
        // the single-item popup.
        if (rewardList.Count > 1)
        {
          SceneGlobal.Instance.PopupWndMgr.GetItem.Show(rewardList, null, true, false);
        }
        else
        {
          SceneGlobal.Instance.PopupWndMgr.GetOneItem.Show(rewardList[0], null, null);
        }
      }
    }

    private bool CheckSpecialCase(List<ItemDetail> itemDetailList)
    {
      if (itemDetailList.Count == 1 && itemDetailList[0].Id == 5010 && itemDetailList[0].Amount == 15)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// On success, text entry 403 is formatted with the capacity saved before the prompt and the
    /// new capacity from the reply, e.g. 50 and 60. Then the counter is redrawn.
    /// </summary>
    private void ReplyBackpackExtends(BackpackEvent e)
    {
      var errorType = (uint)e.paramsList[0];
      var newCapacity = (uint)e.paramsList[1];

      LockManager.Instance.UnlockAll("ItemRpc");

      var msgString = string.Empty;

      if (errorType != 0)
      {
        msgString = string.Format("Error:{0}", errorType);
        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + (int)errorType, msgString);
        return;
      }
      else
      {
        msgString = string.Format(DefString.GetString(403), oldCapacity, newCapacity);
        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, msgString);
        ShowSpaceInfo();
      }
    }

    /// <summary>
    /// The same error and success layout as ReplySellItem. On success the item rows and counter are
    /// redrawn, and the created item (id and amount from the reply) is shown with title text 414.
    /// </summary>
    private void ReplyItemComposite(BackpackEvent e)
    {
      var errorType = (uint)e.paramsList[0];
      var itemId = (uint)e.paramsList[1];
      var itemAmount = (uint)e.paramsList[2];

      LockManager.Instance.UnlockAll("ItemRpc");

      if (errorType != 0)
      {
        var msgString = string.Format("Error:{0}", errorType);
        SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + (int)errorType, msgString);
        return;
      }
      else
      {
        _itemDetails = GetItemDetailData();
        ShowItemList();
        ShowSpaceInfo();
        UpdateRemind();

        ItemDetail itemDetail =
            ItemManager.CreateItemDetail(itemId, itemAmount);
        SceneGlobal.Instance.PopupWndMgr.GetOneItem.Show(itemDetail, DefString.GetString(414), null);
      }
    }

    /// <summary>
    /// Flat index of a slot: slots per row times row plus slot. With 2 per row, row 3 slot 1 gives
    /// 2 * 3 + 1 = 7.
    /// </summary>
    private int GetDataIndx(int gridItemChildCount, int idx, int gridItemChildIdx)
    {
      return gridItemChildCount * idx + gridItemChildIdx;
    }

    /// <summary>
    /// Turns a Unix timestamp into year/month/day with no zero padding, so month 3 day 5 ends in
    /// "/3/5".
    /// </summary>
    private string TimeToDate(int timeStamp)
    {
      var expirationTimeStr = string.Empty;
      var expirationTime = GameTime.instance.UnixTimeStampToDateTime(timeStamp);
      expirationTimeStr = expirationTime.Year + "/" + expirationTime.Month + "/" + expirationTime.Day;

      return expirationTimeStr;
    }

    /// <summary>
    /// 檢查素材是否足夠
    /// </summary>
    private bool CheckMaterialEnough(List<ItemDetail> materials)
    {
      // Each material must pass the item manager's check for its required amount; the first
      // shortfall returns false. An empty material list returns true.
      for (var i = 0; i < materials.Count; i++)
      {
        ItemDetail material = materials[i];

        if (!ItemManager.IsEnoughToDeleteItem(material.Id, material.Amount))
        {
          return false;
        }
      }

      return true;
    }

    private void SlotSignIn(int signInType, int machineNo = 0)
    {
      var gameSignInInfo = new Dictionary<string, object>();
      gameSignInInfo.Add("sign_in_type", signInType);

      if (signInType == 1)
      {
        gameSignInInfo.Add("machine_no", machineNo);
      }
      string gameSignInInfoJason = JsonConvert.SerializeObject(gameSignInInfo);
      HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", gameSignInInfoJason);
    }

    /// <summary>
    /// Points the shared title bar's buttons at this panel: the left one plays the leaving tween
    /// and closes the sub-scene.
    /// </summary>
    private void SetTitleLink()
    {
      SceneGlobal.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
      SceneGlobal.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
    }

    private void TitleLeftBtnAction()
    {
      PlayLeavingTweenAndSwitchToLobby();
    }

    private void TitleRightBtnAction()
    {
    }

    public object Lua_VarGetter(string varName)
    {
      return null;
    }

    public void Lua_FuncCall(string funcName, params object[] obj)
    {
    }
  }
}
