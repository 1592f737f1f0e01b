/*
 * Shows the closing image of an award animation on three UISprite slots and provides sound hooks
 * for it. Play picks sprite names from the string constants by award type, writes them to each
 * slot's optional AssignAtlasCtrl and to the sprite itself, then activates the GameObject; Stop
 * deactivates it. Types ONE to FOUR fill slots 0 and 1 with a two-part image and blank slot 2,
 * while FIVE through J blank slots 0 and 1 and put a single image in slot 2. The three audio
 * methods hold no state and forward a sound name, or a stop request, to the SceneGlobal singleton.
 */
using UnityEngine;
using Game.Core.Common;

namespace Game.Gui.Animation
{
    /// <summary>
    /// 3个图片动画结尾效果
    /// </summary>
    public class slot1_award_end : MonoBehaviour {

        /// <summary>
        /// Paired names for award types ONE to FOUR: the name ending in 1 goes to slot 0 and the
        /// name ending in 2 to slot 1, and the digit after award_ matches the type's number.
        /// </summary>
        private const string AWARD_END_1_1 = "award_1_end1";
        private const string AWARD_END_1_2 = "award_1_end2";

        /// <summary>
        /// Pair used only by type TWO, in slots 0 and 1.
        /// </summary>
        private const string AWARD_END_2_1 = "award_2_end1";
        private const string AWARD_END_2_2 = "award_2_end2";

        private const string AWARD_END_3_1 = "award_3_end1";
        private const string AWARD_END_3_2 = "award_3_end2";

        private const string AWARD_END_4_1 = "award_4_end1";
        private const string AWARD_END_4_2 = "award_4_end2";

        /// <summary>
        /// Single names for types FIVE through J; each is written to slot 2 alone, with slots 0 and
        /// 1 given empty names.
        /// </summary>
        private const string AWARD_END_5 = "award_5_end";
        private const string AWARD_END_6 = "award_6_end";
        private const string AWARD_END_7 = "award_7_end";
        private const string AWARD_END_8 = "award_8_end";
        private const string AWARD_END_9 = "award_9_end";
        private const string AWARD_END_A = "award_a_end";
        private const string AWARD_END_K = "award_k_end";
        private const string AWARD_END_Q = "award_q_end";
        private const string AWARD_END_J = "award_j_end";

        /// <summary>
        /// Filled in the Unity inspector. Play reads indexes 0, 1 and 2 directly with no length or
        /// null check, so it must hold at least three UISprites; fewer causes an
        /// IndexOutOfRangeException in whichever case runs, and entries past index 2 are never
        /// touched.
        /// </summary>
        [SerializeField]
        private UISprite[] _awardEndSprite;

        /// <summary>
        /// Selects names by type, writes all three slots, then shows the object. Each case sets
        /// every slot, including the ones it leaves empty, so no name from an earlier call
        /// survives. An enum value with no case here changes no sprite but still activates the
        /// object, showing whatever names the previous call left.
        /// </summary>
        public void Play(Panel.PanelSlot1Play.AWARD_END_TYPE type)
        {
            switch (type)
            {
                // Two-part case: ONE gives slot 0 award_1_end1, slot 1 award_1_end2 and slot 2 an
                // empty name.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.ONE:
                    // AssignAtlasCtrl is optional on each slot: when present, its usingSprite gets
                    // the same name the UISprite receives below, keeping the two in step; when
                    // absent only spriteName is written. GetComponent runs twice per slot, once
                    // for the check and once for the write.
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_1_1;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_1_2;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        // Slot 2 is emptied so a single image left by an earlier FIVE-to-J call
                        // does not remain beside the pair.
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    // The sprite names are written after the controller fields, with the same
                    // three values, so both records of each slot agree before the object is
                    // activated.
                    _awardEndSprite[0].spriteName = AWARD_END_1_1;
                    _awardEndSprite[1].spriteName = AWARD_END_1_2;
                    _awardEndSprite[2].spriteName = string.Empty;
                    break;
                // Same pattern as ONE with the award_2 pair: slot 0 award_2_end1, slot 1
                // award_2_end2, slot 2 empty.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.TWO:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_2_1;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_2_2;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    _awardEndSprite[0].spriteName = AWARD_END_2_1;
                    _awardEndSprite[1].spriteName = AWARD_END_2_2;
                    _awardEndSprite[2].spriteName = string.Empty;
                    break;
                // THREE uses the award_3 pair in slots 0 and 1 and empties slot 2.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.THREE:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_3_1;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_3_2;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    _awardEndSprite[0].spriteName = AWARD_END_3_1;
                    _awardEndSprite[1].spriteName = AWARD_END_3_2;
                    _awardEndSprite[2].spriteName = string.Empty;
                    break;
                // FOUR is the last two-part case; every case below switches to the single-image
                // layout.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.FOUR:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_4_1;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_4_2;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    _awardEndSprite[0].spriteName = AWARD_END_4_1;
                    _awardEndSprite[1].spriteName = AWARD_END_4_2;
                    _awardEndSprite[2].spriteName = string.Empty;
                    break;
                // Single-image case: slots 0 and 1 are emptied, first in the controllers and then
                // on the sprites, and slot 2 alone gets award_5_end. For example, FIVE after an
                // earlier ONE replaces award_1_end1 and award_1_end2 with empty names.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.FIVE:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        // Slot 2's controller is set before its spriteName, the same order the
                        // two-part cases use for slots 0 and 1.
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_5;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_5;
                    break;
                // SIX to NINE differ only in the name sent to slot 2, award_6_end through
                // award_9_end.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.SIX:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_6;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_6;
                    break;
                case Panel.PanelSlot1Play.AWARD_END_TYPE.SEVEN:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_7;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_7;
                    break;
                case Panel.PanelSlot1Play.AWARD_END_TYPE.EIGHT:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_8;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_8;
                    break;
                case Panel.PanelSlot1Play.AWARD_END_TYPE.NINE:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_9;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_9;
                    break;
                // A, K, Q and J follow the same single-image layout; their sprite names use
                // lowercase letters while the enum members are uppercase.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.A:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_A;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_A;
                    break;
                case Panel.PanelSlot1Play.AWARD_END_TYPE.K:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_K;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_K;
                    break;
                case Panel.PanelSlot1Play.AWARD_END_TYPE.Q:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_Q;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_Q;
                    break;
                // J is the last handled value; the switch has no default, so any other value
                // leaves all three slots as they were.
                case Panel.PanelSlot1Play.AWARD_END_TYPE.J:
                    if (_awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[0].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[1].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = string.Empty;
                    }
                    if (_awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        _awardEndSprite[2].GetComponent<Core.Gui.Component.AssignAtlasCtrl>().usingSprite = AWARD_END_J;
                    }
                    _awardEndSprite[0].spriteName = string.Empty;
                    _awardEndSprite[1].spriteName = string.Empty;
                    _awardEndSprite[2].spriteName = AWARD_END_J;
                    break;
            }
            // Activation comes after the names are set, so the object appears already showing the
            // chosen images. If the object is already active, SetActive(true) has no further
            // effect, so a repeated Play without Stop only swaps the images.
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the effect by deactivating its GameObject; sprite names and controller fields stay
        /// as Play set them, and the next Play overwrites all three slots anyway.
        /// </summary>
        public void Stop()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Passes the name straight to SceneGlobal.PlaySound with no other argument; the singleton
        /// is looked up on each call rather than cached.
        /// </summary>
        public void OnPlayAudio(string audioName)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound(audioName);
        }

        /// <summary>
        /// Identical to OnPlayAudio except for the extra true argument to PlaySound, the flag this
        /// method's name ties to looping.
        /// </summary>
        public void OnPlayLoopAudio(string audioName)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound(audioName, true);
        }

        /// <summary>
        /// Calls StopSound without a name, so it does not single out a sound started by the methods
        /// above; which sounds stop is left to SceneGlobal.
        /// </summary>
        public void OnStopAudio()
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.StopSound();
        }
    }
}
