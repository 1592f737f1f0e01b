using System.Reflection;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A panel opened by the game's PanelManager from its prefab file, as SceneLogin opens panel_login.
    [Collection("Engine")]
    public class PanelTests
    {
        [Fact]
        public void PanelManagerOpensLoginPanelWithItsButtonsBound()
        {
            Host.Reset();
            GameRuntime.Mode = GameRuntimeMode.Editor;
            GameRuntime.LoadFromAbd = false;
            Transform parent = new GameObject("Center").transform;

            LoadPanelRequest req = SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_login", parent);
            for (int i = 0; i < 300 && !req.IsDone; ++i)
            {
                Host.Step(1f / 30f);
            }

            Assert.True(req.IsDone, "timed out");
            Assert.Null(req.Error);
            PanelLogin panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelLogin>("panel_login");
            Assert.NotNull(panel);
            Assert.Same(parent, panel.transform.parent);
            Assert.True(panel.gameObject.activeInHierarchy);
            UIButton login = (UIButton)typeof(PanelLogin).GetField("_loginBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            Assert.Same(panel.transform.Find("Panel1/BtnLogin").GetComponent<UIButton>(), login);
            UIButton cancel = (UIButton)typeof(PanelLogin).GetField("_cancalBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            Assert.Same(panel.transform.Find("ChangeAccount/BtnCancel").GetComponent<UIButton>(), cancel);
        }

        // A panel with no prefab: its load ends with the error, the waiting callback runs and the name is free again.
        [Fact]
        public void PanelManagerEndsTheLoadOfAMissingPanelWithItsError()
        {
            Host.Reset();
            GameRuntime.Mode = GameRuntimeMode.Editor;
            GameRuntime.LoadFromAbd = false;
            PanelException error = null;
            SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_none", new GameObject("Center").transform, (name, go, e, args) => error = e);
            for (int i = 0; i < 300 && error == null; ++i)
            {
                Host.Step(1f / 30f);
            }

            Assert.NotNull(error);
            Assert.False(SingletonBase<PanelManager>.Instance.PanelIsLoading("panel_none"));
        }

        // Loading from bundles, a panel whose preload atlas is missing still becomes ready and runs its queued work.
        [Fact]
        public void PanelWithAMissingPreloadAtlasStillBecomesReady()
        {
            Host.Reset();
            GameRuntime.Mode = GameRuntimeMode.Production;
            GameRuntime.LoadFromAbd = true;
            GameObject go = new GameObject("panel");
            go.SetActive(false);
            PanelBase panel = go.AddComponent<PanelBase>();
            panel.NeedLoadAtlas = new string[] { "atlas_none" };
            go.SetActive(true);
            bool ran = false;
            panel.CheckReadyAndDoNext(() => ran = true);
            for (int i = 0; i < 300 && !ran; ++i)
            {
                Host.Step(1f / 30f);
            }
            GameRuntime.Mode = GameRuntimeMode.Editor;
            GameRuntime.LoadFromAbd = false;

            Assert.True(panel.IsReady);
            Assert.True(ran);
        }
    }
}
