/*
 * Lays out one chat entry. SetMessage fills a table-chat row with the sender name, credit text or
 * icon, title icon, wrapped message and HH:mm time. SetChat builds a two-sided conversation
 * bubble: right-aligned for the local player's own messages or sender-less ones, left-aligned for
 * everyone else. Both wrap the text with SetMessageTalk, then size the bubble sprite from the
 * label's resulting size and place the time next to it. UIHeight reports the finished entry's
 * height so a caller can stack entries.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Util;
using Game.Project;
using Game.Project.Data;
using Game.Project.Definition;
using System;
using System.Text;
using UnityEngine;

namespace Game.Gui.Component
{
    public class TableChatMessage : MonoBehaviour
    {
        [SerializeField]
        private UILabel _name;
        [SerializeField]
        private UILabel _credit;
        [SerializeField]
        private UILabel _talk;
        [SerializeField]
        private UILabel _time;
        [SerializeField]
        private UISprite _talkSprite;
        [SerializeField]
        private UISprite _creditIcon;
        [SerializeField]
        private UISprite _title;
        [SerializeField]
        private GameObject _objId;

        /// <summary>
        /// These read-only properties expose widgets that callers adjust after SetMessage, for
        /// example to hook up the name or id objects.
        /// </summary>
        public UISprite CreditIcon
        {
            get { return _creditIcon; }
        }

        public UILabel Credit
        {
            get { return _credit; }
        }

        public GameObject Id
        {
            get { return _objId; }
        }

        public UILabel Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Fills name, credit and title first, then wraps the text at 35 characters per line.
        /// </summary>
        public void SetMessage(ChatData chatData)
        {
            SetName(chatData);
            SetCredit(chatData);
            SetTitle(chatData);
            _talk.text = SetMessageTalk(chatData.Message, 35);

            DateTime timestamp = GameTime.instance.UnixTimeStampToDateTime(chatData.TimeStamp);
            // D2 pads each field, so 9:05 shows as "09:05"; seconds are dropped.
            _time.text = string.Format("{0:D2}:{1:D2}", timestamp.Hour, timestamp.Minute);

            // The sprite is sized after the text is set, so it reads the wrapped label's size,
            // with 50 extra width and 24 extra height as padding.
            _talkSprite.width = _talk.width + 50;
            _talkSprite.height = _talk.height + 24;

            // Puts the time 10 units to the right of the bubble, level with the bottom of the text
            // (label top y minus its height).
            _time.transform.localPosition = new Vector3(_talkSprite.width + 10,
                                                        _talk.transform.localPosition.y - _talk.height,
                                                        _time.transform.localPosition.z);

            // Five-game notifications are yellow; all other messages use the RGB colour (0, 250,
            // 180).
            if (chatData.Type == (int)(ChatType.NOTIFY_FIVE_GAME))
            {
                _talk.color = Color.yellow;
            }
            else
            {
                _talk.color = new Color(00f / 255f, 250f / 255f, 180f / 255f);
            }
        }

        public void SetChat(ChatData chatData)
        {
            _name.text = chatData.From;
            // Conversation bubbles wrap at 20 characters, narrower than the 35 used for table
            // rows.
            _talk.text = SetMessageTalk(chatData.Message, 20);
            DateTime timestamp = GameTime.instance.UnixTimeStampToDateTime(chatData.TimeStamp);
            _time.text = string.Format("{0:D2}:{1:D2}", timestamp.Hour, timestamp.Minute);

            // The root widget's pivot is changed below so that the entry grows from the side it is
            // anchored to.
            UIWidget widget = gameObject.transform.GetComponent<UIWidget>();

            // An empty sender is treated like the local player's own message and drawn on the
            // right.
            if (chatData.From == PlayerData.Instance.Info.Nickname || chatData.From == string.Empty)
            {
                widget.pivot = UIWidget.Pivot.TopRight;
                // The right-side layout anchors the entry at x = 780, while the left-side layout
                // uses x = 0.
                gameObject.transform.localPosition = new Vector3(780,
                                                             gameObject.transform.localPosition.y,
                                                             gameObject.transform.localPosition.z);
                _name.pivot = UIWidget.Pivot.TopRight;
                _name.gameObject.transform.localPosition = new Vector3(-35,
                                                                        _name.gameObject.transform.localPosition.y,
                                                                         _name.gameObject.transform.localPosition.z);
                // The identity rotation is used for the unflipped bubble, while the -180 y below
                // mirrors the left-hand tail.
                _talkSprite.gameObject.transform.localRotation = Quaternion.identity;

                _talkSprite.width = _talk.width + 50;
                _talkSprite.height = _talk.height + 30;

                _time.pivot = UIWidget.Pivot.BottomRight;
                // The bubble grows leftward from its position here, so the time goes 10 units past
                // its left edge.
                _time.transform.localPosition = new Vector3(_talkSprite.transform.localPosition.x - _talkSprite.width - 10,
                                                            _talk.transform.localPosition.y - _talk.height,
                                                            _time.transform.localPosition.z);
                _talk.color = new Color((221f / 255f), (255f / 255f), (111f / 255f));
                // The text starts 10 units inside the bubble's left edge.
                _talk.transform.localPosition = new Vector3(_talkSprite.transform.localPosition.x - _talkSprite.width + 10,
                                                            _talk.transform.localPosition.y,
                                                            _talk.transform.localPosition.z);
            }
            else
            {
                widget.pivot = UIWidget.Pivot.TopLeft;
                gameObject.transform.localPosition = new Vector3(0,
                                                             gameObject.transform.localPosition.y,
                                                             gameObject.transform.localPosition.z);
                _name.pivot = UIWidget.Pivot.TopLeft;
                _name.gameObject.transform.localPosition = new Vector3(35,
                                                                        _name.gameObject.transform.localPosition.y,
                                                                         _name.gameObject.transform.localPosition.z);
                _talkSprite.gameObject.transform.localRotation = new Quaternion(0, -180, 0, 0);

                _talkSprite.width = _talk.width + 50;
                _talkSprite.height = _talk.height + 30;

                _time.pivot = UIWidget.Pivot.BottomLeft;
                // The mirrored bubble grows rightward, so the time goes 10 units past its right
                // edge.
                _time.transform.localPosition = new Vector3(_talkSprite.transform.localPosition.x + _talkSprite.width + 10,
                                                            _talk.transform.localPosition.y - _talk.height,
                                                            _time.transform.localPosition.z);

                _talk.color = new Color(00f / 255f, 250f / 255f, 180f / 255f);
                _talk.transform.localPosition = new Vector3(35,
                                                            _talk.transform.localPosition.y,
                                                            _talk.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Splits message into chunks of at most maxCharCountEachLine characters and joins them
        /// with newlines. For example, 45 characters at 20 per line gives 20 + "\n" + 20 + "\n" +
        /// 5. An empty message returns an empty string. Any exception, such as the one GetBytes
        /// throws for a null message, is logged, and the text built so far is returned.
        /// </summary>
        private string SetMessageTalk(string message, int maxCharCountEachLine)
        {
            int continueCount = 0;
            string talkMessage = string.Empty;
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                // The character count comes from decoding the UTF-8 bytes back, and it is used as
                // the bound for Substring's indices.
                int totalCount = Encoding.UTF8.GetCharCount(bytes);

                while (continueCount < totalCount)
                {
                    int contentCharCount = 0;
                    // Each chunk is either a full line or whatever remains, so the loop ends once
                    // continueCount reaches totalCount.
                    if (totalCount - continueCount > maxCharCountEachLine)
                    {
                        contentCharCount = maxCharCountEachLine;
                    }
                    else
                    {
                        contentCharCount = totalCount - continueCount;
                    }

                    string content = message.Substring(continueCount, contentCharCount);
                    continueCount = continueCount + contentCharCount;
                    // A newline goes only between chunks, never after the last one.
                    if (continueCount < totalCount)
                    {
                        talkMessage += content + "\n";
                    }
                    else
                    {
                        talkMessage += content;
                    }
                }
            }
            catch (Exception e)
            {
                string message2 = string.Format("message({0}), exception({1}) can not show on chat message!", message, e.ToString());
                DebugTracer.Error(DebugTracer.KEY_ERROR, message2);
            }
            return talkMessage;
        }

        private void SetName(ChatData chatData)
        {
            // Five-game notifications replace the sender with fixed string 3280 in yellow; other
            // names are white.
            if (chatData.Type == (int)ChatType.NOTIFY_FIVE_GAME)
            {
                _name.text = DefString.GetString(3280);
                _name.color = Color.yellow;
            }
            else
            {
                _name.text = chatData.From;
                _name.color = Color.white;
            }
            // Runs after the text changes so the label's collider fits the new text.
            _name.ResizeCollider();
        }

        private void SetCredit(ChatData chatData)
        {
            // Mall calls and five-game notifications show neither a credit value nor an icon.
            if (chatData.Type == (int)ChatType.MALL_CALL
                || chatData.Type == (int)ChatType.NOTIFY_FIVE_GAME)
            {
                _credit.text = string.Empty;
                _creditIcon.spriteName = null;
            }
            else
            {
                Credit credit = chatData.Credit;
                // Credit type 0 shows its value as text with a leading space, for example "
                // (1200)". Any other type shows the sprite CreditType.GetSpriteName picks for it
                // and no text.
                if (credit.Type == 0)
                {
                    _credit.text = string.Format(" ({0})", credit.GetCredit());
                    _creditIcon.spriteName = null;
                }
                else
                {
                    _credit.text = string.Empty;
                    string iconName = CreditType.GetSpriteName(credit.Type);
                    _creditIcon.spriteName = iconName;
                }
            }
        }

        private void SetTitle(ChatData chatData)
        {
            // Same exclusions as SetCredit; other messages get the small icon for their TitleId
            // from the player's TitleInfo.
            if (chatData.Type == (int)ChatType.MALL_CALL
                || chatData.Type == (int)ChatType.NOTIFY_FIVE_GAME)
            {
                _title.spriteName = null;
            }
            else
            {
                SingletonBase<PlayerData>.Instance.TitleInfo.SetTileSmallIcon(chatData.TitleId, _title);
            }
        }

        /// <summary>
        /// Valid only after SetMessage or SetChat has sized the bubble sprite; it adds the name
        /// label's height to the bubble's height.
        /// </summary>
        public int UIHeight
        {
            get { return _name.height + _talkSprite.height; }
        }
    }
}
