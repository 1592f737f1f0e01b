/*
 * Hosts two sub-menus for choosing which tiles a chow or a kong uses, and routes each public call
 * to one of them by ChoiceMenuType. The caller fills a sub-menu with SetChoice, sets its click
 * callback, can mark a slot with SetDirective, and calls MoveIn. The sub-menu then plays its
 * in-tween and, when the tween ends, enables its slot colliders and runs a callback that activates
 * this root object. A press on a slot reaches the callback as a slot index plus a second number,
 * which is always 0 for chow and the kong kind for kong. MoveOut plays the out-tween, then resets
 * the sub-menu, clearing its data and callback, and deactivates the root, so every showing needs
 * SetChoice and the callback set again.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Scene;

namespace Game.Gui.Component {
    public class UiMjActionTileChoiceMenu : UnityEngine.MonoBehaviour {

        /// <summary>
        /// The switch defaults on this type can be reached only by a value cast outside its two
        /// named members.
        /// </summary>
        public enum ChoiceMenuType {
            Chow,
            Kong
        }

        /// <summary>
        /// Set at the start of MoveIn and cleared at the start of MoveOut, before either tween
        /// finishes; Reset leaves it unchanged.
        /// </summary>
        public bool IsMoveIn { get; private set; }

        public UnityEngine.GameObject directiveArrow;
        /// <summary>
        /// Both sub-menus are plain serializable classes rather than components, so Unity never
        /// calls their Start; this class forwards its own Start to them.
        /// </summary>
        public ChowTileMenu chowChoiceMenu = new ChowTileMenu();
        public KongTileMenu kongChoiceMenu = new KongTileMenu();

        #region UnityInvoke

        private void Start() {
            chowChoiceMenu.Start();
            kongChoiceMenu.Start();
        }

        #endregion

        /// <summary>
        /// Resets both sub-menus whichever one is showing, and deactivates the root without playing
        /// any tween.
        /// </summary>
        public void Reset() {
            chowChoiceMenu.Reset();
            kongChoiceMenu.Reset();
            directiveArrow.SetActive(false);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The callback receives the sub-menu's slot index and second number; each sub-menu keeps
        /// its own callback until its Reset clears it.
        /// </summary>
        public void SetChoiceClickCb(ChoiceMenuType choiceMenuType, Action<int, int> choiceClickCb) {
            switch (choiceMenuType) {
                case ChoiceMenuType.Chow:
                    chowChoiceMenu.SetClickCb(choiceClickCb);
                    break;
                case ChoiceMenuType.Kong:
                    kongChoiceMenu.SetClickCb(choiceClickCb);
                    break;
                default:
                    TitanUtil.Log.Warn("choiceMenuType:{0} must do something.", choiceMenuType);
                    break;
            }
        }

        public void SetChoice(ChoiceMenuType choiceMenuType, List<List<uint>> choices) {
            switch (choiceMenuType) {
                case ChoiceMenuType.Chow:
                    chowChoiceMenu.SetChoice(choices);
                    break;
                case ChoiceMenuType.Kong:
                    kongChoiceMenu.SetChoice(choices);
                    break;
                default:
                    TitanUtil.Log.Warn("choiceMenuType:{0} must do something.", choiceMenuType);
                    break;
            }
        }

        /// <summary>
        /// Places the arrow over the middle tile (tile2) of the given slot at a fixed local y of
        /// 124. A negative index hides the arrow, and an index at or past choiceList.Count throws
        /// from the list indexer. For kong the index is a slot position counted across all three
        /// kong lists.
        /// </summary>
        public void SetDirective(ChoiceMenuType choiceMenuType, int choiceDirective) {
            UnityEngine.Transform getTransform;
            switch (choiceMenuType) {
                case ChoiceMenuType.Chow:
                    getTransform = choiceDirective < 0 ? null : chowChoiceMenu.choiceList[choiceDirective].tile2.gameObject.transform;
                    break;
                case ChoiceMenuType.Kong:
                    getTransform = choiceDirective < 0 ? null : kongChoiceMenu.choiceList[choiceDirective].tile2.gameObject.transform;
                    break;
                default:
                    getTransform = null;
                    TitanUtil.Log.Warn("choiceMenuType:{0} must do something.", choiceMenuType);
                    break;
            }
            if (getTransform == null) {
                directiveArrow.SetActive(false);
                return;
            }
            var setPos = new UnityEngine.Vector3(getTransform.localPosition.x, 124, 0);
            directiveArrow.SetActive(true);
            directiveArrow.transform.localPosition = setPos;
        }

        /// <summary>
        /// The root object is activated only in the sub-menu's tween finish handler, not at the
        /// moment this is called.
        /// </summary>
        public void MoveIn(ChoiceMenuType choiceMenuType) {
            IsMoveIn = true;
            Action show = delegate { gameObject.SetActive(true); };
            switch (choiceMenuType) {
                case ChoiceMenuType.Chow:
                    chowChoiceMenu.MoveIn(show);
                    break;
                case ChoiceMenuType.Kong:
                    kongChoiceMenu.MoveIn(show);
                    break;
                default:
                    TitanUtil.Log.Warn("choiceMenuType:{0} must do something.", choiceMenuType);
                    break;
            }            
        }

        /// <summary>
        /// Hide runs after the sub-menu's own Reset in the finish handler, so the root goes
        /// inactive only once the slot state has been cleared.
        /// </summary>
        public void MoveOut(ChoiceMenuType choiceMenuType) {
            IsMoveIn = false;
            Action hide = delegate { gameObject.SetActive(false); };
            switch (choiceMenuType) {
                case ChoiceMenuType.Chow:
                    chowChoiceMenu.MoveOut(hide);
                    break;
                case ChoiceMenuType.Kong:
                    kongChoiceMenu.MoveOut(hide);
                    break;
                default:
                    TitanUtil.Log.Warn("choiceMenuType:{0} must do something.", choiceMenuType);
                    break;
            }       
        }

        /// <summary>
        /// Chow options, one per slot, where slot i shows entry i of the list passed to SetChoice.
        /// </summary>
        [System.Serializable]
        public class ChowTileMenu {
            /// <summary>
            /// One slot holds a button, the collider that MoveIn enables, and three tile sprites,
            /// each under a parent object that SetChoice shows or hides.
            /// </summary>
            [System.Serializable]
            public class Choice {
                public UIButton btn;
                public UnityEngine.Collider2D collider;

                public UISprite tile1;
                public UISprite tile2;
                public UISprite tile3;
            }

            public UIPlayTween playTween;
            public List<Choice> choiceList;

            /// <summary>
            /// Joined with a tile number to form a sprite name, so tile 17 becomes
            /// set_main_face_17.
            /// </summary>
            public string tileSpritePrefixWord = "set_main_face_";

            /// <summary>
            /// Kept by reference from the last SetChoice. OnChoiceClick uses its null entries to
            /// ignore presses on unused slots.
            /// </summary>
            public List<List<uint>> ChoiceTiles { get; private set; }

            private Action<int, int> _choiceClickCb;

            public void Start() {
                for (int i = 0; i < choiceList.Count; i++) {
                    var eventListener = choiceList[i].btn.gameObject.AddMissingComponent<UJUIEventListener>();
                    eventListener.onClick = OnChoiceClick;
                }
            }

            /// <summary>
            /// Also runs when MoveOut finishes. It disables and hides every slot and drops the
            /// callback, so SetClickCb must be called again before the next showing.
            /// </summary>
            public void Reset() {
                ChoiceTiles = null;
                _choiceClickCb = null;
                for (int i = 0; i < choiceList.Count; i++) {
                    choiceList[i].collider.enabled = false;
                    choiceList[i].btn.gameObject.SetActive(false);
                }
            }

            public void SetClickCb(Action<int, int> clickCb) {
                _choiceClickCb = clickCb;
            }

            /// <summary>
            /// Entries 0 to 2 of both choiceTiles and choiceList are read without a count check, so
            /// each must have at least three. A null entry hides its slot. A non-null entry shows
            /// one tile per number, up to three, so a two-number entry hides tile3's parent and
            /// sets its sprite name to null. Entries past the third are ignored.
            /// </summary>
            public void SetChoice(List<List<uint>> choiceTiles) {
                ChoiceTiles = choiceTiles;
                Action<bool, Choice, List<uint>> setChoiceList = (isOpen, choice, choiceData) => {
                    // If any widget of the slot is unassigned, the slot is left as it was and only
                    // a warning is logged.
                    if (choice.btn != null && choice.tile1 != null && choice.tile2 != null && choice.tile3 != null) {
                        if (isOpen) {
                            choice.btn.gameObject.SetActive(true);
                            choice.tile1.gameObject.transform.parent.gameObject.SetActive(choiceData.Count > 0);
                            choice.tile2.gameObject.transform.parent.gameObject.SetActive(choiceData.Count > 1);
                            choice.tile3.gameObject.transform.parent.gameObject.SetActive(choiceData.Count > 2);

                            choice.tile1.spriteName = choiceData.Count > 0 ? tileSpritePrefixWord + choiceData[0] : null;
                            choice.tile2.spriteName = choiceData.Count > 1 ? tileSpritePrefixWord + choiceData[1] : null;
                            choice.tile3.spriteName = choiceData.Count > 2 ? tileSpritePrefixWord + choiceData[2] : null;
                        } else {
                            choice.btn.gameObject.SetActive(false);
                        }
                    } else {
                        TitanUtil.Log.Warn("Please check chow tile menu.");
                    }                    
                };
                setChoiceList(ChoiceTiles[0] != null, choiceList[0], ChoiceTiles[0]);
                setChoiceList(ChoiceTiles[1] != null, choiceList[1], ChoiceTiles[1]);
                setChoiceList(ChoiceTiles[2] != null, choiceList[2], ChoiceTiles[2]);
            }

            /// <summary>
            /// Colliders turn on only after tween group 0 finishes, so slots take no press while
            /// sliding in; Set replaces the finish handler of any earlier move.
            /// </summary>
            public void MoveIn(Action finishCb = null) {
                EventDelegate.Set(playTween.onFinished, delegate {
                    for (int i = 0; i < choiceList.Count; i++) {
                        choiceList[i].collider.enabled = true;
                    }
                    if (finishCb != null) {
                        finishCb();
                    }
                });
                playTween.tweenGroup = 0;
                playTween.Play(true);
            }

            /// <summary>
            /// Plays tween group 1; when it finishes, Reset runs before finishCb.
            /// </summary>
            public void MoveOut(Action finishCb = null) {
                EventDelegate.Set(playTween.onFinished, delegate {
                    Reset();
                    if (finishCb != null) {
                        finishCb();
                    }
               });
                playTween.tweenGroup = 1;
                playTween.Play(true);
            }

            /// <summary>
            /// Sends the slot index, or -1 when the slot's entry is null, and always 0 as the
            /// second argument. For example, with entries [a, null, c], a press on slot 2 sends (2,
            /// 0).
            /// </summary>
            private void OnChoiceClick(UnityEngine.GameObject obj) {
                int selectIndex = -1;
                if (ChoiceTiles[0] != null && obj == choiceList[0].btn.gameObject) {
                    selectIndex = 0;
                } else if (ChoiceTiles[1] != null && obj == choiceList[1].btn.gameObject) {
                    selectIndex = 1;
                } else if (ChoiceTiles[2] != null && obj == choiceList[2].btn.gameObject) {
                    selectIndex = 2;
                }
                if (_choiceClickCb != null) {
                    _choiceClickCb(selectIndex, 0);
                }
            }
        }

        /// <summary>
        /// Kong options packed into consecutive slots from three lists of tile numbers, one slot
        /// per tile number.
        /// </summary>
        [System.Serializable]
        public class KongTileMenu {
            /// <summary>
            /// OnChoiceClick reports these kinds as 0, 1 and 2 in this order, the same order as the
            /// three lists SetChoice takes.
            /// </summary>
            public enum KongType {
                ExposedKong,        // 明杠（对应明杠）
                CanceledKong,       // 暗杠（对应暗杠）
                AddKong             // 过杠（对应过杠）
            }

            /// <summary>
            /// One slot holds four UiMjTile views. originalLocalPos is the base that SetChoice
            /// offsets from, and kongType records which list filled the slot.
            /// </summary>
            [System.Serializable]
            public class Choice {
                public UIButton btn;
                public UnityEngine.Collider2D collider;

                public UiMjTile tile1;
                public UiMjTile tile2;
                public UiMjTile tile3;
                public UiMjTile tile4;

                [UnityEngine.HideInInspector]
                public UnityEngine.Vector3 originalLocalPos;
                [UnityEngine.HideInInspector]
                public KongType kongType;
            }

            public string tileSpritePrefixWord = "set_main_face_";

            public UIPlayTween playTween;
            public List<Choice> choiceList;

            /// <summary>
            /// Set by SetChoice from entries 0, 1 and 2 of its argument and cleared by Reset; null
            /// means no option of that kind.
            /// </summary>
            public List<uint> ExposedKongChoiceTiles { get; private set; }
            public List<uint> CanceledKongChoiceTiles { get; private set; }
            public List<uint> AddKongChoiceTiles { get; private set; }
            /// <summary>
            /// Sum of the three list counts, which decides the slot layout.
            /// </summary>
            private int _totalChoiceCount;
            private Action<int, int> _choiceClickCb;

            /// <summary>
            /// Start must run before SetChoice, because the layout offsets in SetChoice are added
            /// to the positions saved here.
            /// </summary>
            public void Start() {
                for (int i = 0; i < choiceList.Count; i++) {
                    var eventListener = choiceList[i].btn.gameObject.AddMissingComponent<UJUIEventListener>();
                    eventListener.onClick = OnChoiceClick;
                    choiceList[i].originalLocalPos = choiceList[i].btn.transform.localPosition;
                }
            }

            public void Reset() {
                ExposedKongChoiceTiles = null;
                CanceledKongChoiceTiles = null;
                AddKongChoiceTiles = null;
                _totalChoiceCount = 0;
                _choiceClickCb = null;
                for (int i = 0; i < choiceList.Count; i++) {
                    choiceList[i].collider.enabled = false;
                    choiceList[i].btn.gameObject.SetActive(false);
                }
            }

            public void SetClickCb(Action<int, int> clickCb) {
                _choiceClickCb = clickCb;
            }

            /// <summary>
            /// Reads entries 0 to 2 of the argument without a count check. Slots are filled in
            /// packing order: exposed kongs first, then CanceledKong, then AddKong. For example,
            /// exposed [5], CanceledKong [9, 12] and a null AddKong give a total of 3; slot 0 holds
            /// 5 as ExposedKong, and slots 1 and 2 hold 9 and 12 as CanceledKong.
            /// </summary>
            public void SetChoice(List<List<uint>> choiceLists) {
                ExposedKongChoiceTiles = choiceLists[0];
                CanceledKongChoiceTiles = choiceLists[1];
                AddKongChoiceTiles = choiceLists[2];
                _totalChoiceCount = (ExposedKongChoiceTiles != null ? ExposedKongChoiceTiles.Count : 0)
                                  + (CanceledKongChoiceTiles != null ? CanceledKongChoiceTiles.Count : 0)
                                  + (AddKongChoiceTiles != null ? AddKongChoiceTiles.Count : 0);
                // Shifts every slot right by 140 for each of the four slots left unused, so 1
                // choice moves by 420, 2 by 280, 3 by 140 and 4 by 0. It shows only the first
                // totalChoiceCount buttons. A total of 0 or above 4 matches no case and leaves
                // positions and visibility unchanged.
                Action<int> showChoiceCount = totalChoiceCount => {
                    switch (totalChoiceCount) {
                        case 1:
                            for (int i = 0; i < choiceList.Count; i++) {
                                var choice = choiceList[i];
                                choice.btn.transform.localPosition = choice.originalLocalPos + new UnityEngine.Vector3(420, 0, 0);
                                choice.btn.gameObject.SetActive(i < totalChoiceCount);
                            }
                            break;
                        case 2:
                            for (int i = 0; i < choiceList.Count; i++) {
                                var choice = choiceList[i];
                                choice.btn.transform.localPosition = choice.originalLocalPos + new UnityEngine.Vector3(280, 0, 0);
                                choice.btn.gameObject.SetActive(i < totalChoiceCount);
                            }
                            break;
                        case 3:
                            for (int i = 0; i < choiceList.Count; i++) {
                                var choice = choiceList[i];
                                choice.btn.transform.localPosition = choice.originalLocalPos + new UnityEngine.Vector3(140, 0, 0);
                                choice.btn.gameObject.SetActive(i < totalChoiceCount);
                            }
                            break;
                        case 4:
                            for (int i = 0; i < choiceList.Count; i++) {
                                var choice = choiceList[i];
                                choice.btn.transform.localPosition = choice.originalLocalPos + new UnityEngine.Vector3(0, 0, 0);
                                choice.btn.gameObject.SetActive(i < totalChoiceCount);
                            }
                            break;
                    }
                };

                // Slot indexes outside 0 to 3 are dropped, so only the first four options in
                // packing order get a slot. A filled slot's button is activated here, even when
                // the layout step matched no case. A CanceledKong slot gives SLEEP_BACK and no
                // tile number to its first three tiles, and the tile number only to the fourth;
                // the other kinds show the tile number on all four.
                Action<int, KongType, uint> setChoiceSprite = (uiIndex, kongType, tileNum) => {
                    if (uiIndex < 0 || uiIndex > 3) {
                        return;
                    }
                    var choice = choiceList[uiIndex];
                    if (choice.btn != null && choice.tile1 != null && choice.tile2 != null && choice.tile3 != null && choice.tile4 != null) {
                        choice.kongType = kongType;
                        choice.btn.gameObject.SetActive(true);
                        choice.tile1.gameObject.transform.parent.gameObject.SetActive(true);
                        choice.tile2.gameObject.transform.parent.gameObject.SetActive(true);
                        choice.tile3.gameObject.transform.parent.gameObject.SetActive(true);
                        choice.tile4.gameObject.transform.parent.gameObject.SetActive(true);
                        if (kongType == KongType.CanceledKong) {
                            choice.tile1.SetState(UiMjTile.State.SLEEP_BACK);
                            choice.tile2.SetState(UiMjTile.State.SLEEP_BACK);
                            choice.tile3.SetState(UiMjTile.State.SLEEP_BACK);
                            choice.tile4.SetState(UiMjTile.State.SLEEP);
                            choice.tile4.SetTile(tileNum);
                        } else {
                            choice.tile1.SetState(UiMjTile.State.SLEEP);
                            choice.tile2.SetState(UiMjTile.State.SLEEP);
                            choice.tile3.SetState(UiMjTile.State.SLEEP);
                            choice.tile4.SetState(UiMjTile.State.SLEEP);
                            choice.tile1.SetTile(tileNum);
                            choice.tile2.SetTile(tileNum);
                            choice.tile3.SetTile(tileNum);
                            choice.tile4.SetTile(tileNum);
                        }
                    } else {
                        TitanUtil.Log.Warn("Please check kong tile menu.");
                    }
                };

                // The layout runs before the slots are filled, and both follow the same packing
                // order, so the first N shown slots are the N that get filled.
                showChoiceCount(_totalChoiceCount);
                int setCount = 0;
                if (ExposedKongChoiceTiles != null) {
                    for (int i = 0; i < ExposedKongChoiceTiles.Count; i++) {
                        setChoiceSprite(setCount, KongType.ExposedKong, ExposedKongChoiceTiles[i]);
                        setCount++;
                    }
                }
                if (CanceledKongChoiceTiles != null) {
                    for (int i = 0; i < CanceledKongChoiceTiles.Count; i++) {
                        setChoiceSprite(setCount, KongType.CanceledKong, CanceledKongChoiceTiles[i]);
                        setCount++;
                    }
                }
                if (AddKongChoiceTiles != null) {
                    for (int i = 0; i < AddKongChoiceTiles.Count; i++) {
                        setChoiceSprite(setCount, KongType.AddKong, AddKongChoiceTiles[i]);
                        setCount++;
                    }
                }
            }

            /// <summary>
            /// Colliders turn on only when tween group 0 finishes, and this handler replaces any
            /// earlier one.
            /// </summary>
            public void MoveIn(Action finishCb = null) {
                EventDelegate.Set(playTween.onFinished, delegate {
                    for (int i = 0; i < choiceList.Count; i++) {
                        choiceList[i].collider.enabled = true;
                    }
                    if (finishCb != null) {
                        finishCb();
                    }
                });
                playTween.tweenGroup = 0;
                playTween.Play(true);
            }

            /// <summary>
            /// When tween group 1 finishes, Reset clears the lists and callback and hides the
            /// slots, and then finishCb runs.
            /// </summary>
            public void MoveOut(Action finishCb = null) {
                EventDelegate.Set(playTween.onFinished, delegate {
                    Reset();
                    if (finishCb != null) {
                        finishCb();
                    }
                });
                playTween.tweenGroup = 1;
                playTween.Play(true);
            }

            /// <summary>
            /// Does not check whether the slot was filled, and needs at least four entries in
            /// choiceList. It sends the slot index and the code of the kind last stored on that
            /// slot. With the SetChoice example above, pressing slot 2 sends (2, 1), where 2 is the
            /// slot index and not 12's position 1 in its own list.
            /// </summary>
            private void OnChoiceClick(UnityEngine.GameObject obj) {
                int selectIndex = -1;
                int selectKongType = -1;
                // Returns -1 only for a value outside the three named kinds.
                Func<KongType, int> getKongTypeNumAction = kongType => {
                    int kongTypeNum = -1;
                    if (kongType == KongType.ExposedKong) {
                        kongTypeNum = 0;
                    }
                    if (kongType == KongType.CanceledKong) {
                        kongTypeNum = 1;
                    }
                    if (kongType == KongType.AddKong) {
                        kongTypeNum = 2;
                    }
                    return kongTypeNum;
                };
                if (obj == choiceList[0].btn.gameObject) {
                    selectIndex = 0;
                    selectKongType = getKongTypeNumAction(choiceList[0].kongType);
                } else if (obj == choiceList[1].btn.gameObject) {
                    selectIndex = 1;
                    selectKongType = getKongTypeNumAction(choiceList[1].kongType);
                } else if (obj == choiceList[2].btn.gameObject) {
                    selectIndex = 2;
                    selectKongType = getKongTypeNumAction(choiceList[2].kongType);
                } else if (obj == choiceList[3].btn.gameObject) {
                    selectIndex = 3;
                    selectKongType = getKongTypeNumAction(choiceList[3].kongType);
                }
                if (_choiceClickCb != null) {
                    _choiceClickCb(selectIndex, selectKongType);
                }
            }
        }
    }
} // Game.Gui.Component 
