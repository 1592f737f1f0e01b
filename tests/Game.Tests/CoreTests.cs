using System.Collections.Generic;
using Game.Core.Asset;
using Game.Core.Async;
using Game.Core.Build;
using Game.Core.Common;
using Game.Core.WebApi;
using Game.Core.Gui;
using Game.Core.Scene;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's core classes: event dispatch, async op timeout, singleton look-up.
    [Collection("Engine")]
    public class CoreTests
    {
        public CoreTests()
        {
            Host.Reset();
        }

        [Fact]
        public void DispatcherCallsListenersOfTheTypeUntilRemoved()
        {
            var dispatcher = new Game.Core.Event.EventDispatcher<SceneGlobalEvent>();
            var got = new List<object>();
            System.Action<SceneGlobalEvent> onFive = e => got.Add(e.Value);
            System.Action<SceneGlobalEvent> onSix = e => got.Add("six");

            dispatcher.AddListener(5, onFive);
            dispatcher.AddListener(5, onFive);
            dispatcher.AddListener(6, onSix);
            dispatcher.Dispatch(5, new SceneGlobalEvent("a"));
            Assert.Equal(new object[] { "a" }, got);
            Assert.True(dispatcher.HasListener(5, onFive));

            dispatcher.RemoveListener(5, onFive);
            Assert.False(dispatcher.HasListener(5, onFive));
            dispatcher.Dispatch(5, new SceneGlobalEvent("b"));
            dispatcher.Dispatch(6);
            Assert.Equal(new object[] { "a", "six" }, got);
        }

        [Fact]
        public void ManagedOpTimesOutAndIsNoLongerManaged()
        {
            AsyncOpManager manager = SingletonBase<AsyncOpManager>.Instance;
            SilentRequest req = manager.CreateManagedAsyncOp<SilentRequest>(0.5f);
            Assert.True(manager.HasManagedAsyncOp(req.Id));

            Host.Step(0.3f);
            Assert.False(req.IsDone);
            Host.Step(0.3f);

            Assert.True(req.IsDone);
            Assert.False(manager.HasManagedAsyncOp(req.Id));
            // A web request turns the op's timeout into its own timeout error.
            Assert.Equal(WebApiExceptionNo.WEB_ASYNC_OP_TIMEOUT, req.Error.No);
        }

        // A web request that is never sent, so only its timeout can end it.
        public class SilentRequest : WebApiRequest
        {
            public SilentRequest(ulong id, float timeout) : base(id, timeout) { }
        }

        [Fact]
        public void TextWithNoRowShowsItsId()
        {
            Assert.Equal("#" + Game.Common.DefString.D3355, Game.Common.DefString.GetString(Game.Common.DefString.D3355));
            Assert.Equal("#90019", Game.Common.DefString.GetSystemString(90019));
        }

        [Fact]
        public void SingletonIsTheComponentAlreadyThereElseAKeptNewOne()
        {
            var go = new GameObject("runtime");
            GameRuntime existing = go.AddComponent<GameRuntime>();
            Assert.Same(existing, SingletonBase<GameRuntime>.Instance);

            Object.Destroy(go);
            Host.Step(0.1f);
            GameRuntime made = SingletonBase<GameRuntime>.Instance;
            Assert.NotNull(made);
            Assert.NotSame(existing, made);
            Assert.Same(made, SingletonBase<GameRuntime>.Instance);
        }

        // A builder of the panel_login prefab file from the asset folder, with the base class's ctrl.
        public class PanelFileBuilder : BuilderBase
        {
            public PanelFileBuilder(BuilderOption option)
            {
                GameRuntime.Mode = GameRuntimeMode.Editor;
                GameRuntime.LoadFromAbd = false;
                AddFileToBuild("panel_login");
                SetBuilderOption(option);
            }

            protected override AssetUri ToFileUri(string fileName, string fileExt)
            {
                return new AssetUri(GuiPathDefine.PANELROOT, fileName, TypeControl.Prefab);
            }

            // Builds, stepping the engine until the ctrl has reached the user.
            public CtrlBase BuildAndWait(System.Action<CtrlBase> user)
            {
                CtrlBase built = null;
                Build((ctrl, e, args) => { built = ctrl; user(ctrl); });
                for (int i = 0; i < 300 && built == null; ++i)
                {
                    Host.Step(1f / 30f);
                }
                return built;
            }
        }

        // The user hides the ctrl it got; the next build, from the kept prototype, is still shown.
        [Fact]
        public void WhatTheUserDoesToItsCtrlDoesNotReachThePrototype()
        {
            var builder = new PanelFileBuilder(BuilderOption.PreservePrototype);
            CtrlBase first = builder.BuildAndWait(ctrl => ctrl.gameObject.SetActive(false));
            CtrlBase second = builder.BuildAndWait(ctrl => { });

            Assert.NotNull(first);
            Assert.NotNull(second);
            Assert.True(second.gameObject.activeSelf);
        }

        // A hiding builder's first build, from its files, is hidden as its builds from the prototype are.
        [Fact]
        public void AHidingBuilderHidesTheCtrlBuiltFromItsFiles()
        {
            CtrlBase built = new PanelFileBuilder(BuilderOption.Hiding).BuildAndWait(ctrl => { });

            Assert.NotNull(built);
            Assert.False(built.gameObject.activeSelf);
        }
    }
}
