/*
 * Fills one row of the friend list: nickname, rank, level, money, last login text, marker for the
 * player's own row, icon and a delete button. OnUpdateItem sorts the friend list by level and
 * money, then fills the row for the given index with rank index + 1. The player's own entry takes
 * its values from PlayerData instead of the list row and cannot be deleted. Deleting a friend
 * first asks for confirmation in a message box, then sends a friendship-quit command with that
 * friend's uid.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Project;
using Game.Project.Player;
using Game.Core.Extension;
using Game.Core.Common;
using Game.RpcImplement;
using Game.Common;
using Game.Project.Data;
using Game.Core.Scene;
using Newtonsoft.Json;

public class GridItemFriendList : MonoBehaviour
{
    [SerializeField]
    private UILabel _nickNameLabel;

    [SerializeField]
    private UILabel _rankLabel;

    [SerializeField]
    private UILabel _levelLabel;

    [SerializeField]
    private UILabel _ownMoneyLabel;

    [SerializeField]
    private UILabel _lastLoginTitleLabel;

    [SerializeField]
    private UILabel _lastLoginTimeLabel;

    [SerializeField]
    private UISprite _titleSprite;

    [SerializeField]
    private UISprite _deleteSprite;

    [SerializeField]
    private UISprite _mineSprite;

    [SerializeField]
    private UISprite _iconSprite;

    [SerializeField]
    private UITexture _iconTexture;

    public void OnUpdateItem(int idx)
    {
        var datalist = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataList;
        // Sorts by level descending and, on equal level, by ownMoney descending; for example (10,
        // 500), (12, 100), (10, 900) become (12, 100), (10, 900), (10, 500), ranked 1, 2 and 3.
        datalist.Sort((x, y) =>
            {
                if (y.level == x.level)
                {
                    return y.ownMoney.CompareTo(x.ownMoney);
                }
                return y.level.CompareTo(x.level);
            }
        );
        // The sort runs before this bound check, so it happens even for rows past the end, which
        // are blanked.
        if (datalist.Count <= idx)
        {
            SetEmpty();
            return;
        }
        // Rank is 1-based: index 0 is shown as rank 1.
        SetData(datalist[idx], idx + 1);
    }

    private void SetData(FriendListData data, int rank)
    {
        // The own row reads nickname, level, gold and character number from PlayerData, converts
        // them with Convert, passes timestamp 0 so the login labels are blanked, and hides the
        // delete button.
        if (data.isMe)
        {
            OnUpdateNickName(SingletonBase<PlayerData>.Instance.Info.Nickname);
            OnUpdateRank(rank);
            OnUpdateLevel(Convert.ToInt32(SingletonBase<PlayerData>.Instance.Info.Level));
            OnUpdateOwnMoney(Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold));
            OnUpdateLastLoginTime(0, false);
            OnUpdateTitle(0);
            OnUpdateDeleteBtn(true, null);
            OnUpdateIsMe(data.isMe);
            OnUpdateIcon(SingletonBase<PlayerData>.Instance.Role.CharNo, null);
        }
        else
        {

            OnUpdateNickName(data.nickName);
            OnUpdateRank(rank);
            OnUpdateLevel(data.level);
            OnUpdateOwnMoney(data.ownMoney);
            OnUpdateLastLoginTime(data.lastLoginTimestamp, data.online);
            OnUpdateTitle(data.title_no);
            // The delete handler only opens a confirm box; the quit command is sent from yesCB
            // when Confirm is pressed, using the uid captured from this row's data.
            OnUpdateDeleteBtn(false, (btn) =>
            {
                System.Action yesCB = () =>
                {
                    Dictionary<string, object> arg = new Dictionary<string, object>();
                    arg.Add("friend_uid", data.uid);
                    var json = JsonConvert.SerializeObject(arg);
                    RpcSender.FriendsServerCmd((uint)global::Team.Defs.Cmd.FRIENDS_FRIENDSHIP_QUIT_CMD, json);
                };
                var btns = new PopupBtnData(DefString.Confirm, yesCB);
                var btns2 = new PopupBtnData(DefString.Cancel);
                var queryData = new QueryData();
                queryData.Btns.Add(btns);
                queryData.Btns.Add(btns2);
                queryData.SetContent(DefString.GetString(DefString.D3368));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(queryData);
            });
            OnUpdateIsMe(data.isMe);
            OnUpdateIcon(data.charNo, null);
        }
    }

    private void SetEmpty()
    {
        OnUpdateNickName(string.Empty);
        OnUpdateRank(0);
        OnUpdateLevel(0);
        OnUpdateOwnMoney(0);
        OnUpdateLastLoginTime(0, false);
        OnUpdateTitle(0);
        OnUpdateDeleteBtn(false, null);
        OnUpdateIsMe(false);
    }

    private void OnUpdateNickName(string nickName)
    {
        if (_nickNameLabel == null)
        {
            return;
        }
        _nickNameLabel.text = nickName;
    }

    /// <summary>
    /// With a uid, the sprite is hidden and the texture is cleared and then filled asynchronously;
    /// with no uid, the atlas sprite for charNo is used. Both calls in SetData pass null, so they
    /// take the sprite path.
    /// </summary>
    private void OnUpdateIcon(int charNo, string uid = null)
    {
        if (_iconSprite == null)
        {
            return;
        }
        // A uid with no texture assigned returns before either icon is changed.
        if (uid != null && _iconTexture == null)
        {
            return;
        }
        if (uid != null)
        {
            _iconSprite.gameObject.SetActive(false);
            _iconTexture.gameObject.SetActive(true);
            _iconTexture.mainTexture = null;
            // A failed load passes null, which the callback ignores, so the texture stays empty.
            StartCoroutine(fetchImage(uid, (texture) =>
            {
                if (texture != null)
                {
                    _iconTexture.mainTexture = texture;
                }
            }
            ));
        }
        else
        {
            _iconSprite.gameObject.SetActive(true);
            _iconTexture.gameObject.SetActive(false);
            GameFunc.SetMMIconAtlas(_iconSprite, charNo, 0);
        }
    }

    private void OnUpdateRank(int rank)
    {
        if (_rankLabel == null)
        {
            return;
        }
        _rankLabel.text = rank.ToString();
    }

    private void OnUpdateLevel(int level)
    {
        if (_levelLabel == null)
        {
            return;
        }
        _levelLabel.text = string.Format("LV.{0}", level);
    }

    private void OnUpdateOwnMoney(long money)
    {
        if (_ownMoneyLabel == null)
        {
            return;
        }
        _ownMoneyLabel.text = money.ToString();
    }

    private void OnUpdateLastLoginTime(long timestamp, bool online)
    {
        if (_lastLoginTimeLabel == null || _lastLoginTitleLabel == null)
        {
            return;
        }
        // A timestamp of 0 blanks both login labels; SetEmpty and the own row rely on this.
        if (timestamp == 0)
        {
            _lastLoginTimeLabel.text = string.Empty;
            _lastLoginTitleLabel.text = string.Empty;
            return;
        }
        // The difference from the adjusted game time is treated as seconds by the thresholds
        // below, and the divisions truncate. For example 150 gives 2 minutes, 7200 gives 2 hours,
        // and 200000 gives 2 days; being online overrides all of these.
        var deltaSecond = Convert.ToInt64(GameTime.instance.GetAdjustTime()) - timestamp;
        _lastLoginTitleLabel.text = DefString.GetString(DefString.D3355);
        if (online)
        {
            _lastLoginTimeLabel.text = DefString.GetString(DefString.D3365);
        }
        else if (deltaSecond < 60)
        {
            _lastLoginTimeLabel.text = DefString.GetString(DefString.D3356);
        }
        else if (deltaSecond < 60 * 60)
        {
            _lastLoginTimeLabel.text = string.Format(DefString.GetString(DefString.D3357), deltaSecond / 60);
        }
        else if (deltaSecond < 60 * 60 * 24)
        {
            _lastLoginTimeLabel.text = string.Format(DefString.GetString(DefString.D3358), deltaSecond / 60 / 60);
        }
        else
        {
            _lastLoginTimeLabel.text = string.Format(DefString.GetString(DefString.D3359), deltaSecond / 60 / 60 / 24);
        }
    }

    private void OnUpdateTitle(int titleNo)
    {
        if (_titleSprite == null)
        {
            return;
        }
        // Only titleNo 0 is handled here, by hiding the title sprite; any other value leaves the
        // sprite as it was.
        if (titleNo == 0)
        {
            _titleSprite.gameObject.SetActive(false);
        }
    }

    private void OnUpdateDeleteBtn(bool isSelf, UJUIEventListener.VoidDelegate onClick)
    {
        if (_deleteSprite == null)
        {
            return;
        }
        // The button is first hidden, then shown again only for other players, together with the
        // given handler; for the own row the handler is cleared.
        _deleteSprite.gameObject.SetActive(false);
        if (isSelf)
        {
            _deleteSprite.gameObject.SetActive(false);
            _deleteSprite.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
        }
        else
        {
            _deleteSprite.gameObject.SetActive(true);
            _deleteSprite.gameObject.GetAddComponent<UJUIEventListener>().onClick = onClick;
        }
    }

    private void OnUpdateIsMe(bool isMe)
    {
        if (_mineSprite == null)
        {
            return;
        }
        _mineSprite.gameObject.SetActive(isMe);
    }

    /// <summary>
    /// Downloads an image for user_id over HTTP with WWW; yielding the request waits until it
    /// finishes. On error it logs and passes null, otherwise it passes the downloaded texture. A
    /// null callback is skipped in both cases.
    /// </summary>
    IEnumerator fetchImage( string user_id, Action<Texture2D> completeCallback )
    {
		string url = string.Format("http://graph.facebook.com/{0}/picture?type=large", user_id);
		WWW www = new WWW( url );
		yield return www;
		
		if ( ! string.IsNullOrEmpty( www.error ) )
		{
			Debug.LogError("Load image fail.");
			if ( null != completeCallback ) completeCallback(null);
		}
		else
		{
			if ( null != completeCallback ) completeCallback( www.texture ); 
		}
    }

}
