/*
 * Lists the player's titles in a scroll view, marks each one as obtained or not obtained, and
 * offers use, remove and description actions. Show sets the panel's scale to one, reloads the
 * title design list from PlayerData, and rebuilds the scroll view, which calls SetTitleItem once
 * per entry. RefreshTitle does the same reload and rebuild without changing the scale. The use and
 * remove buttons only send a title-system request, and the displayed rows change only when the
 * list is rebuilt. Hide tweens the panel out and sets its scale to zero once the tween finishes.
 */
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Common;
using Game.Form.Row;
using Game.Project;
using Game.RpcImplement;
using UnityEngine;
namespace Game.Gui.Component {
  public class GridItemPersonalInfoTitle : MonoBehaviour {

    public enum InfoUI {
      Nickname,
      Account,
      Passward,
      Level,
      Money,
      Bonus,
    }

    [SerializeField]
    private UIPlayTween _moveInOut;

    [SerializeField]
    private UjScrollView _scrollView;

    private bool _isTweening;

    /// <summary>
    /// The order of this list defines the scroll entries. SetTitleItem and DescriptionOnClick both
    /// index into it by entry index.
    /// </summary>
    private List<TitleDesignData> _titlteDesignDataSortList = new List<TitleDesignData>();

    public bool IsVisible {
      get { return (gameObject.transform.localScale == Vector3.one); }
    }

    private void Start () {
    }

    void SetTitleScrollView(){      
      _scrollView.Reposition(null);      
      _scrollView.SetContent<GridTitleItem>(_titlteDesignDataSortList.Count,SetTitleItem, false);
    }

    void InitData()
    {
      _titlteDesignDataSortList = PlayerData.Instance.TitleInfo.GetTitleDesignDataList ();
    }

    /// <summary>
    /// Fills one row. A title counts as owned when its id is a key in PlayerTitleList, and an owned
    /// title shows the obtained state and a date. It also shows a remove button if it is the title
    /// in use, or a use button otherwise. A title that is not owned shows only the not-obtained
    /// state and the unobtained icon.
    /// </summary>
    void SetTitleItem(GridTitleItem gridDepositItem, int idx)
    {      
      // The index is stored on the row so that DescriptionOnClick can find this row's design data
      // later.
      gridDepositItem.Idx = idx;

      TitleDesignData titleData = _titlteDesignDataSortList [idx];
      bool haveTitle = PlayerData.Instance.TitleInfo.PlayerTitleList.ContainsKey (titleData.id);

      if (haveTitle) {
        gridDepositItem.NotObtainedObj.SetActive(false);
        gridDepositItem.ObtainedObj.SetActive(true);
        gridDepositItem.StarObj.SetActive(true);
        if (titleData.id == PlayerData.Instance.TitleInfo.InUseTitleId) {          
          gridDepositItem.UseBtn.gameObject.SetActive(false);         
          gridDepositItem.RemoveBtn.gameObject.SetActive (true);
          // AddMissingComponent reuses an existing listener, and assigning onClick replaces any
          // earlier handler. A reused row therefore does not accumulate click handlers.
          NGUITools.AddMissingComponent<UJUIEventListener> (gridDepositItem.RemoveBtn.gameObject).onClick = RemoveBtnOnClick;
          gridDepositItem.RemoveBtnText.text = DefString.GetString(3701);  
        }else{
          gridDepositItem.UseBtn.gameObject.SetActive(true);         
          gridDepositItem.RemoveBtn.gameObject.SetActive (false);         
          NGUITools.AddMissingComponent<UJUIEventListener> (gridDepositItem.UseBtn.gameObject).onClick = UseBtnOnClick;        
          gridDepositItem.UseBtnText.text = DefString.GetString(408);
        }

        // The stored value for the title is treated as a Unix timestamp and displayed in
        // yyyy/MM/dd form after the label text.
        int titleExpireTime = PlayerData.Instance.TitleInfo.PlayerTitleList[titleData.id];           
        var time = GameTime.instance.UnixTimeStampToDateTime (titleExpireTime);    
        PlayerData.Instance.TitleInfo.SetTileIcon (titleData.id, gridDepositItem.IconTitle,true);
        gridDepositItem.ExpiredTime.text = DefString.GetString(3703)+":"+time.ToString("yyyy/MM/dd");
      } else {
        gridDepositItem.NotObtainedObj.SetActive (true);
        gridDepositItem.ObtainedObj.SetActive (false);
        gridDepositItem.StarObj.SetActive(false);
        PlayerData.Instance.TitleInfo.SetTileIcon (titleData.id, gridDepositItem.IconTitle,false);
      }
      gridDepositItem.TitleId = (int)titleData.id;
      NGUITools.AddMissingComponent<UJUIEventListener>(gridDepositItem.DescritionBtn.gameObject).onClick = DescriptionOnClick;   
    }

    public void Show () {
      gameObject.transform.localScale = Vector3.one;
      InitData ();
      SetTitleScrollView ();
    }

    /// <summary>
    /// Does nothing when the panel is already hidden or a tween is running. The finish callback is
    /// added as a one-shot, so it runs once for this hide; it zeroes the scale and clears the tween
    /// flag.
    /// </summary>
    public void Hide () {
      if (!IsVisible) {
        return;
      }

      if (_isTweening) return;
      _isTweening = true;
      _moveInOut.tweenGroup = 4;

      EventDelegate.Add(_moveInOut.onFinished, () => {
        gameObject.transform.localScale = Vector3.zero;
        _isTweening = false;
      }, true);
      _moveInOut.Play(true);

    }

    public void RefreshTitle () {
      InitData ();
      SetTitleScrollView ();
    }

    public void TitleExpired(){

    }

    private void UseBtnOnClick (GameObject go) {
      SceneGlobal.Instance.PlaySound("game_click");
      var row = go.transform.GetComponentInParent<GridTitleItem>();
      var titleId = row.TitleId;     
      // Sends the same request code as RemoveBtnOnClick, and only the title argument differs: the
      // row's title id here and 0 there.
      RpcSender.TitleSystemRequest (3u, (uint)titleId);
    }

    private void RemoveBtnOnClick (GameObject go) {
      SceneGlobal.Instance.PlaySound("game_click");    
      RpcSender.TitleSystemRequest (3u, 0);
    }

    private void DescriptionOnClick (GameObject go) {        
      SceneGlobal.Instance.PlaySound("game_click");
      var row = go.transform.GetComponentInParent<GridTitleItem>();
      var titleId = row.TitleId;
      // Finds the design data by the row's stored index into the current list.
      var titleData = _titlteDesignDataSortList [row.Idx];
      SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(titleData.description);       
    }
  }
}
