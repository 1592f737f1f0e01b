/*
 * Plays a throw of three dice. SetDices requests one atlas per die, named by die index and face,
 * and each load callback records its success and, on success, readies that die's sprite animation
 * and a tween from its rest position to a random offset. Throw runs only when all three loads
 * succeeded; otherwise it logs and calls the done callback at once. After waitSecCallDone a
 * once-per-second poll waits until every animation and tween has stopped, then Reset restores the
 * dice and the done callback runs. The dices list must hold at least three entries, and SetDices
 * must complete before Throw.
 */
using System;
using System.Collections.Generic;
using Game.Core.Gui.Component;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component {

    /// <summary>
    /// (UI) 骰子.
    /// </summary>
    public class UiMjDices : MonoBehaviour {

        public int spriteAnimationFramerate = 36;
        /// <summary>
        /// Prefix of the atlas name built by GetAtlasName.
        /// </summary>
        public string diceAtlasPrefixWord;
        public string diceSpritePrefixWord;

        /// <summary>
        /// 等問這個時間後執行回調(每個骰子間距不同).
        /// </summary>
        public float waitSecCallDone = 0.5f;

        /// <summary>
        /// 骰子移動的範圍(隨機).
        /// </summary>
        public float minRandomX = -60f;
        /// <summary>
        /// Each die's tween target is offset from its rest position by a value drawn from these X
        /// and Y ranges.
        /// </summary>
        public float maxRandomX = 60f;
        public float minRandomY = -30f;
        public float maxRandomY = 30f;

        /// <summary>
        /// 三個需要控制骰子.
        /// </summary>
        public List<Dice> dices = new List<Dice>();

        System.Action _throwDoneCb; // 骰子動畫播完(回調)

        /// <summary>
        /// Each flag is set only by its die's atlas callback and cleared by Reset; a load still in
        /// flight when Throw runs counts as not loaded.
        /// </summary>
        bool isLoadDice1Atlas = false;
        bool isLoadDice2Atlas = false;
        bool isLoadDice3Atlas = false;

        void Awake() {
        }

        /// <summary>
        /// Clears the load flags, so SetDices must be called again before the next Throw.
        /// </summary>
        public void Reset() {
            this.gameObject.SetActive(false);

            isLoadDice1Atlas = false;
            isLoadDice2Atlas = false;
            isLoadDice3Atlas = false;
            Dice dice = null;
            for (int i = 0; i < dices.Count; ++i) {
                dice = dices[i];
                dice.assignAtlasCtrl.Atlas = null;
                dice.assignAtlasCtrl.SpriteName = null;
                dice.assignAtlasCtrl.gameObject.transform.localPosition = dice.orignalLocalPos;
            }
        }

        /// <summary>
        /// 設定骰子動畫播完(回調). 
        /// </summary>
        public void SetThrowDoneCb(System.Action throwDoneCb) {
            _throwDoneCb = throwDoneCb;
        }

        public void SetDices(uint dice1, uint dice2, uint dice3) {

            // Packs the path, atlas name and completion callback into AssignAtlasData; the result
            // arrives only through the callback.
            Action<Dice, string, string, AssignAtlasCtrl.CompleteCallback> AssignAtlas = (dice, path, atlasName, cb) => {

                AssignAtlasData assignData = new AssignAtlasData();
                assignData.path = path;
                assignData.atlasName = atlasName;
                assignData.cb = cb;
                dice.assignAtlasCtrl.SetAtlas(assignData);
            };

            // dice1
            AssignAtlas(dices[0], Game.Core.Gui.GuiPathDefine.DICETHROWROOT, GetAtlasName(1, dice1), (success, args) => {

                // A failed load leaves the flag false, which sends Throw to its fallback path.
                this.isLoadDice1Atlas = success;
                if (isLoadDice1Atlas) {
                    this.dices[0].spriteAnimation.RebuildSpriteList();
                    this.dices[0].spriteAnimation.ResetToBeginning();
                    this.dices[0].tweenPosition.from = this.dices[0].orignalLocalPos;
                    // Rest position (10,0,0) plus a random offset of (-20,15,0) tweens the die to
                    // (-10,15,0).
                    this.dices[0].tweenPosition.to = this.dices[0].orignalLocalPos + GetRandomVector();
                }
            });

            // dice2
            AssignAtlas(dices[1], Game.Core.Gui.GuiPathDefine.DICETHROWROOT, GetAtlasName(2, dice2), (success, args) => {

                this.isLoadDice2Atlas = success;
                if (isLoadDice2Atlas) {
                    this.dices[1].spriteAnimation.RebuildSpriteList();
                    this.dices[1].spriteAnimation.ResetToBeginning();
                    this.dices[1].tweenPosition.from = this.dices[1].orignalLocalPos;
                    this.dices[1].tweenPosition.to = this.dices[1].orignalLocalPos + GetRandomVector();
                }
            });

            // dice3
            AssignAtlas(dices[2], Game.Core.Gui.GuiPathDefine.DICETHROWROOT, GetAtlasName(3, dice3), (success, args) => {

                this.isLoadDice3Atlas = success;
                if (isLoadDice3Atlas) {
                    this.dices[2].spriteAnimation.RebuildSpriteList();
                    this.dices[2].spriteAnimation.ResetToBeginning();
                    this.dices[2].tweenPosition.from = this.dices[2].orignalLocalPos;
                    this.dices[2].tweenPosition.to = this.dices[2].orignalLocalPos + GetRandomVector();
                }

            });
            

        }

        public void Throw() {
            if (isLoadDice1Atlas && isLoadDice2Atlas && isLoadDice3Atlas) {

                // The object is activated first, because Unity cannot start the coroutine below on
                // an inactive GameObject.
                this.gameObject.SetActive(true); ;

                this.dices[0].spriteAnimation.Play();
                this.dices[0].tweenPosition.Play(true);
                
                this.dices[1].spriteAnimation.Play();
                this.dices[1].tweenPosition.Play(true);

                this.dices[2].spriteAnimation.Play();
                this.dices[2].tweenPosition.Play(true);

                // StopAllCoroutines inside the action stops every coroutine on this component,
                // including this wait.
                this.StartCoroutine(WaitSecondToDo(this.waitSecCallDone, () => {
                    StopAllCoroutines();
                    // The first check runs after one second, then every second; the method is
                    // looked up by name, so renaming it stops the poll.
                    this.InvokeRepeating("ResetDicesAfterAni", 1f, 1f); // 骰子動畫/位移都停止後，執回調
                }));

            }
            else {
                Log.Warn("Load atlas fail [dice1:{0}, dice2{1}, dice3:{2}]", isLoadDice1Atlas, isLoadDice2Atlas, isLoadDice3Atlas);
                if (_throwDoneCb != null) {
                    _throwDoneCb();
                }
            }
        }

        void ResetDicesAfterAni() {
            // Keeps polling while any sprite animation is playing or any position tween component
            // is still active and enabled.
            if (dices[0].spriteAnimation.isPlaying ||
                dices[1].spriteAnimation.isPlaying ||
                dices[2].spriteAnimation.isPlaying ||
                dices[0].tweenPosition.isActiveAndEnabled ||
                dices[1].tweenPosition.isActiveAndEnabled ||
                dices[2].tweenPosition.isActiveAndEnabled) return;
            CancelInvoke("ResetDicesAfterAni");
            Reset();
            if (_throwDoneCb != null) {
                _throwDoneCb();
            }
        }

        System.Collections.IEnumerator WaitSecondToDo(float sec, Action doAction) {
            yield return new WaitForSeconds(sec);
            if (doAction != null) {
                doAction();
            }
        }

        /// <summary>
        /// Prefix "dice", die index 2 and face 5 give "dice2_5".
        /// </summary>
        string GetAtlasName(int diceIndex, uint dicNum) {
            return string.Format("{0}{1}_{2}", diceAtlasPrefixWord, diceIndex, dicNum);
        }

        Vector3 GetRandomVector() {
            // Reseeds Unity's shared random generator from a new Guid hash on every call, which
            // also affects other users of UnityEngine.Random.
            UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
            Vector3 vec = new Vector3(UnityEngine.Random.Range(minRandomX, maxRandomX), UnityEngine.Random.Range(minRandomY, maxRandomY), 0);
            return vec;
        }

    }

    /// <summary>
    /// Bindings for one die; orignalLocalPos is both the tween start and the position Reset
    /// restores.
    /// </summary>
    [Serializable] public class Dice {
        public UISpriteAnimation spriteAnimation;
        public AssignAtlasCtrl assignAtlasCtrl;
        public Vector3 orignalLocalPos;
        public TweenPosition tweenPosition;
    }

}
