/*
 * Shows one tile face on a sprite and animates it in and out with two UIPlayTweens. PlayTakeTile
 * brings the widget in, and PlayDiscardTile sends it out with a second tween whose group depends
 * on whether the tile is a listen tile. Both methods replace moveInOut's finish handler, so only
 * the callback from the latest call runs.
 */
using System;
using UnityEngine;
using TitanUtil;

namespace Game
{
    namespace Gui
    {
        namespace Component
        {
            public class UiMjListenTile : MonoBehaviour
            {
                public UISprite tile;

                public UIPlayTween moveInOut;

                public UIPlayTween tileMoveInOut;

                /// <summary>
                /// The sprite name is this prefix plus the tile number.
                /// </summary>
                public string tileSpritePrefixWord = "set_main_face_";

                public void Reset()
                {
                    this.gameObject.SetActive(false);
                }

                #region 听牌
                public void SetTile(uint tileNum)
                {
                    if (tile == null)
                    {
                        Log.Warn("tile is not exist.");
                        return;
                    }

                    // For example, tileNum 15 gives "set_main_face_15". Zero clears the sprite
                    // name so no face is shown.
                    tile.spriteName = tileNum > 0 ? string.Format("{0}{1}", tileSpritePrefixWord, tileNum) : null;

                }

                public void PlayTakeTile(Action showDoneCb = null)
                {
                    if (moveInOut == null)
                    {
                        Log.Warn("playTween is not exist.");
                        return;
                    }

                    // The object is turned on here because Reset leaves it inactive.
                    this.gameObject.SetActive(true);
                    // Set, not Add: any earlier finish callback is dropped and only showDoneCb
                    // runs when this tween ends.
                    EventDelegate.Set(moveInOut.onFinished, () =>
                    {
                        if (showDoneCb != null)
                        {
                            showDoneCb();
                        }
                    });
                    moveInOut.tweenGroup = 0;
                    moveInOut.Play(true);
                }

                /// <summary>
                /// Unlike PlayTakeTile, this method does not check moveInOut or tileMoveInOut for
                /// null and does not activate the object. It is meant to follow a PlayTakeTile.
                /// </summary>
                public void PlayDiscardTile(bool isListeneTile, Action showDoneCb = null)
                {
                    EventDelegate.Set(moveInOut.onFinished, () =>
                    {
                        if (showDoneCb != null)
                        {
                            showDoneCb();
                        }
                    });
                    moveInOut.tweenGroup = 1;
                    moveInOut.Play(true);

                    // The body plays group 1 while the tile face plays group 3 for a listen tile
                    // or group 2 otherwise. The callback is tied only to the body tween.
                    if (isListeneTile)
                    {
                        tileMoveInOut.tweenGroup = 3;
                        tileMoveInOut.Play(true);
                    }
                    else
                    {
                        tileMoveInOut.tweenGroup = 2;
                        tileMoveInOut.Play(true);
                    }
                }
                #endregion
            }
        }
    }
}
