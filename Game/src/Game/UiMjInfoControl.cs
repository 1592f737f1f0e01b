/*
 * Drives a four-seat player-info panel. Start resets the panel and hooks clicks on this object so
 * that a click on the panel itself hides it. Show and Hide run tween groups 0 and 1 of one
 * UIPlayTween and switch the BoxCollider2D that catches those clicks. The per-seat setters all go
 * through GetInfo to choose one of four UiMjInfo children, and they log a warning and do nothing
 * when no child matches the seat.
 */
using UnityEngine;
using TitanUtil;

namespace Game
{
    namespace Gui
    {
        namespace Component
        {
            public class UiMjInfoControl : MonoBehaviour
            {
                /// <summary>
                /// Seat relative to the local player. MAIN starts at 1, so 0 or any other cast
                /// value matches no case in GetInfo and reaches the null-info warning.
                /// </summary>
                public enum Pos
                {
                    MAIN = 1,
                    RIGHT,
                    OPPOSITE,
                    LEFT,
                }

                [SerializeField]
                private UiMjInfo _mainInfo = null;
                [SerializeField]
                private UiMjInfo _rightInfo = null;
                [SerializeField]
                private UiMjInfo _oppositeInfo = null;
                [SerializeField]
                private UiMjInfo _leftInfo = null;

                [SerializeField]
                private UIPlayTween _playTween = null;

                [SerializeField]
                private BoxCollider2D _collider = null;

                /// <summary>
                /// When true, OnClickScene ignores clicks on the panel. The only writes shown set
                /// it to false, in Reset and after a hide tween.
                /// </summary>
                private bool isClickScene = false;

                /// <summary>
                /// Reset runs before the click listener is attached, so the panel starts inactive
                /// with its collider off and every seat cleared.
                /// </summary>
                private void Start()
                {
                    Reset();
                    // AddMissingComponent reuses an existing listener if there is one. Assigning
                    // onClick replaces any handler that was there before.
                    NGUITools.AddMissingComponent<UJUIEventListener>(this.gameObject).onClick = OnClickScene;
                }

                public void Reset()
                {
                    // Leaves the panel inactive and click-through until Show turns the collider on
                    // again.
                    this.gameObject.SetActive(false);
                    _collider.enabled = false;
                    isClickScene = false;
                    _mainInfo.Reset();
                    _rightInfo.Reset();
                    _oppositeInfo.Reset();
                    _leftInfo.Reset();
                }

                private void OnClickScene(GameObject obj)
                {
                    // Only clicks that land on the panel object itself count; clicks on other
                    // objects that report to this handler are ignored.
                    if ((obj == this.gameObject) && !isClickScene)
                    {
                        Hide();
                    }
                }

                #region 显示 隐藏
                public void Show()
                {
                    if (_playTween == null)
                    {
                        Log.Warn("PlayTween is null.");
                        return;
                    }
                    // The collider is turned on before the tween plays, so the panel can take the
                    // dismissing click as soon as it appears.
                    _collider.enabled = true;
                    _playTween.tweenGroup = 0;
                    _playTween.Play(true);
                }

                public void Hide()
                {
                    if (_playTween == null)
                    {
                        Log.Warn("PlayTween is null.");
                        return;
                    }

                    // The callback is added as one-shot (third argument true), so it runs after
                    // this hide tween only. The collider stays on until the tween finishes.
                    EventDelegate.Add(_playTween.onFinished, () =>
                    {
                        isClickScene = false;
                        _collider.enabled = false;
                    }, true);
                    // Group 1 is the hide animation and group 0 in Show is the show animation.
                    // Both play forward.
                    _playTween.tweenGroup = 1;
                    _playTween.Play(true);
                }
                #endregion

                public void SetNickname(Pos pos, string nickname)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetNickname(nickname);
                }

                public void SetLevel(Pos pos, int level)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetLevel(level);
                }

                public void SetDealer(Pos pos, bool enable)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetDealer(enable);
                }

                public void SetWind(Pos pos, uint wind)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetWind(wind);
                }

                public void SetTitle(Pos pos, string title)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetTitle(title);
                }

                public void SetMoney(Pos pos, double money)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetMoney(money);
                }

                public void SetTotalGainPoint(Pos pos, double totalGainPoint)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    info.SetTotalGainPoint(totalGainPoint);
                }

                public void SetBattleRecord(Pos pos, int winRecord, int winPercent)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    // For example, winRecord 12 and winPercent 60 give "12勝(60%)".
                    string str = string.Format("{0}勝({1}%)", winRecord, winPercent);
                    info.SetBattleRecord(str);
                }

                public void SetIcon(Pos pos, int roleId)
                {
                    UiMjInfo info = GetInfo(pos);
                    if (info == null)
                    {
                        Log.Warn("Info is null.Pos:{0}", pos);
                        return;
                    }

                    // The seat's icon sprite is set through the shared atlas helper from roleId,
                    // not through a setter on UiMjInfo.
                    GameFunc.SetMMIconAtlas(info.icon, roleId);
                }

                /// <summary>
                /// Returns null when pos is not one of the four seats or when the matching
                /// serialized field was left unassigned.
                /// </summary>
                private UiMjInfo GetInfo(Pos pos)
                {
                    UiMjInfo info = null;

                    switch (pos)
                    {
                        case Pos.MAIN:
                            info = _mainInfo;
                            break;
                        case Pos.RIGHT:
                            info = _rightInfo;
                            break;
                        case Pos.OPPOSITE:
                            info = _oppositeInfo;
                            break;
                        case Pos.LEFT:
                            info = _leftInfo;
                            break;
                    }

                    return info;
                }
            }
        }
    }
}
