/*
 * Builds small widget trees by hand and drives the game's own components through them. One test
 * covers a menu whose buttons, clicked through Player.Commands.Click, reach the menu's callback;
 * the other covers a slot reel that scrolls its sprites and stops on a target picture. Each test
 * starts from Host.Reset and advances the engine with Host.Step or Host.Run, because Start and
 * per-frame updates only run when the engine is stepped.
 */
using System.Collections.Generic;
using System.Reflection;
using Game.Gui.Component;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's own widgets, through the game components that use them.
    [Collection("Engine")]
    public class UiTests
    {
        public UiTests()
        {
            Host.Reset();
        }

        /// <summary>
        /// Makes a child object carrying a UIButton, so the button's path is parent/name, the path
        /// the click command looks up.
        /// </summary>
        static UIButton Button(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<UIButton>();
        }

        /// <summary>
        /// Writes a field by reflection, public or not, to wire references the component doesn't
        /// expose; a wrong name leaves GetField returning null, and the SetValue call then throws.
        /// </summary>
        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .SetValue(target, value);
        }

        [Fact]
        public void TypedClickOnAMenuButtonRunsTheMenusHandler()
        {
            var root = new GameObject("change_card_menu");
            var menu = root.AddComponent<UiMjChangeCardMenu>();
            menu.yes = Button("yes", root);
            menu.no = Button("no", root);
            var choices = new List<int>();
            menu.SetBtnCb(choices.Add);
            Host.Step(1f / 30);   // Start puts the menu's listener on each button

            Assert.True(Player.Commands.Click("change_card_menu/no"));
            Assert.True(Player.Commands.Click("change_card_menu/yes"));
            menu.no.isEnabled = false;   // a switched-off button hears no click
            Assert.True(Player.Commands.Click("change_card_menu/no"));

            // "no" gives 1 and "yes" gives 0. The disabled "no" adds nothing, even though Click
            // still reports true for it.
            Assert.Equal(new[] { 1, 0 }, choices);
        }

        [Fact]
        public void SlotReelSpinsThroughItsPicturesAndStopsOnTheTarget()
        {
            var diskObj = new GameObject("disk");
            var panel = diskObj.AddComponent<UIPanel>();
            panel.clipping = UIPanel.Clipping.SoftClip;
            panel.clipSize = new Vector2(100f, 100f);
            var cells = new List<UISprite>();
            // Four cells sit in a looping vertical view with 100 per cell, while the reel has
            // eight pictures, so cells must be refilled as they wrap around.
            for (int i = 0; i < 4; i++)
            {
                var cell = new GameObject("pic" + i);
                cell.transform.parent = diskObj.transform;
                cells.Add(cell.AddComponent<UISprite>());
            }
            var view = diskObj.AddComponent<UjScrollView>();
            view.movement = UIScrollView.Movement.Vertical;
            view.cellHeight = 100f;
            view.looping = true;
            var center = diskObj.AddComponent<UICenterOnChild>();

            var reel = new GameObject("reel").AddComponent<UiSlotDisk>();
            // The reel's private references are set directly, since no scene load fills them here.
            SetField(reel, "_diskScrollView", view);
            SetField(reel, "_centerOnChild", center);
            SetField(reel, "_picSpritePrefixWord", "pic_");
            reel.Index = 2;
            reel.ShowPicIds = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
            reel.TargetPicId = 5;
            int stoppedReel = -1;
            reel.StopScrollDone = index => stoppedReel = index;

            reel.Init();
            // Init fills every cell with the target picture before any spin.
            Assert.All(cells, c => Assert.Equal("pic_5", c.spriteName));

            reel.RepeatScroll();
            Host.Run(1f);
            // cells that went round were filled with the pictures of their new places
            Assert.Contains(cells, c => c.spriteName != "pic_5");

            reel.StopRepeatScroll();
            Host.Step(1f / 30);
            // One step after stopping, the reel reports its Index, 2, to StopScrollDone.
            Assert.Equal(2, stoppedReel);
            GameObject shown = center.centeredObject;
            Assert.Equal("pic_5", shown.GetComponent<UISprite>().spriteName);
            // The panel's visible middle is its clip center plus its clip offset; the centred cell
            // must sit within 0.01 of it.
            Vector3 middle = new Vector3(panel.clipCenter.x + panel.clipOffset.x, panel.clipCenter.y + panel.clipOffset.y, 0f);
            Assert.True(Vector3.Distance(shown.transform.localPosition, middle) < 0.01f);
        }
    }
}
