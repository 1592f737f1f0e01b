/*
 * Runs an async operation that builds a panel through a PanelBuilder and registers it with the
 * PanelManager singleton. It hides the panel until the panel reports ready, then applies the
 * chosen post-load action and runs the queued callbacks before finishing. Control passes from
 * OnExecute to the builder, then to CbBuildPanelRequest, then to Done, which runs onReady either
 * at once or after the readiness check. Callbacks and the post-load state must be set before
 * onReady runs, because they are read only there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Async;
using Game.Core.Common;

namespace Game.Core.Gui.Panel
{
	public sealed class LoadPanelRequest : AsyncOpBase
	{
		/// <summary>
		/// Set only by Done, and null when the build failed.
		/// </summary>
		PanelBase _panel;
		/// <summary>
		/// When this is null, the PanelException getter builds an error from InternalError and
		/// caches it here.
		/// </summary>
		PanelException _panelException;
		List<PanelLoadedCb> _cbStructs;
		AfterPanelLoaded _afterLoadedToDo;

		public LoadPanelRequest(ulong id, float timeout) : base(id, timeout)
		{
			_panel = null;
			_panelException = null;
		}

		public PanelBase Panel
		{
			get {	return _panel;	}
		}
		
		public PanelException PanelException
		{
			get {
				// A stored panel error always wins. Error No 4 maps to one code with no text, and
				// any other number maps to a code that carries the error's text.
				if (_panelException == null && InternalError != null) {
					switch (InternalError.No) {
					case 4:
						_panelException = new PanelException(38);
						break;
					default:
						_panelException = new PanelException(39, InternalError.ToString());
						break;
					}
				}
				return _panelException;
			}
		}

		public override ExceptionBase Error
		{
			get {	return PanelException;	}
		}

		public void AfterPanelLoadedToDoState(int state)
		{
			// The int is cast straight to AfterPanelLoaded and is read only inside onReady.
			_afterLoadedToDo = (AfterPanelLoaded)state;
		}
		
		/// <summary>
		/// The list is created on first use. Callbacks run in the order they were added, each with
		/// its own args.
		/// </summary>
		public void AddLoadedPanelCb(PanelManager.PanelLoaded cb, object[] args)
		{
			if (_cbStructs == null) {
				_cbStructs = new List<PanelLoadedCb>();
			}
			PanelLoadedCb panelLoadedCb = new PanelLoadedCb();
			panelLoadedCb.cb = cb;
			panelLoadedCb.args = args;
			_cbStructs.Add(panelLoadedCb);
		}

		public void Done(PanelBase panel, Transform parent, string panelName, PanelException panelException)
		{
			_panel = panel;
			_panelException = panelException;
			PanelManager panelManager = SingletonBase<PanelManager>.Instance;

			// make sure it is no duplicate panel at the end
			if (_panel != null && parent != null &&
			    panelManager.GetPanel(panelName) == null) {
				panelManager.SetInitPositionAfterSetParent(_panel.gameObject, parent.gameObject);
				panelManager.AddPanel(panelName, _panel);
			}

			// Runs once. It applies the post-load action, restores alpha, clears the loading mark,
			// calls every callback, and then finishes the operation.
			Action onReady = () => {
				if (_panel != null) {
					if (_afterLoadedToDo == AfterPanelLoaded.activePanel) {
						panelManager.SetPanelActive(panelName, true);
					} else if (_afterLoadedToDo == AfterPanelLoaded.switchPanel) {
						panelManager.SwitchPanel(panelName);
					} else if (_afterLoadedToDo == AfterPanelLoaded.invisiblePanel) {
						_panel.gameObject.SetActive(false);
					}
					_panel.GetComponent<UIPanel>().alpha = 1f;
				}
					
				panelManager.RemoveLoadingPanel(panelName);
				if (_cbStructs != null) {
					for (var index = 0; index != _cbStructs.Count; ++index) {
						var result = _cbStructs[index];
						if (result.cb != null) {
							result.cb(panelName, _panel != null ? _panel.gameObject : null, _panelException, result.args);
						}
					}
				}
				// This is the one-argument Done, not this method, and it runs after every
				// callback.
				Done(null);
			};

			if (_panel != null) {
				// Temporarily make panel invisiable in the scene before its CheckObjectReady
				_panel.GetComponent<UIPanel>().alpha = 0f;
				_panel.CheckReadyAndDoNext(onReady);
			} else {
				onReady();
			}
		}

		protected override void OnExecute(params object[] args)
		{
			// Build is expected to call back with the parent Transform as args[0] and the panel
			// name as args[1].
			PanelBuilder panelBuilder = args[0] as PanelBuilder;
			panelBuilder.Build(CbBuildPanelRequest, args[1], panelBuilder.PanelName);
		}

		void CbBuildPanelRequest(PanelCtrl panelCtrl, PanelException panelException, params object[] args)
		{
			// If the AsyncOpManager no longer tracks this Id, the built control is destroyed and
			// nothing is reported.
			if (!SingletonBase<AsyncOpManager>.Instance.HasManagedAsyncOp(Id)) {
				if (panelCtrl != null) {
					panelCtrl.Destroy();
				}
				return;
			}
			if (panelCtrl == null) {
				TitanUtil.Log.Warn(panelException.Message);
				// On a null panelCtrl the failure is reported with a null panel, so waiting
				// callbacks still run.
				Done(null, args[0] as Transform, args[1] as string, panelException);
				return;
			}
			PanelBase panel = panelCtrl.gameObject.GetComponent<PanelBase>();
			Transform parent = args[0] as Transform;
			string panelName = args[1] as string;
			// A control without a PanelBase is reported as a failure with a new error naming the
			// panel, and this replaces any error from the builder.
			if (panel == null) {
				panelException = new PanelException(35, panelName);
				Done(null, parent, panelName, panelException);
			} else {
				Done(panel, parent, panelName, panelException);
			}
		}
	}

	/// <summary>
	/// Pairs one queued callback with its own argument array.
	/// </summary>
	class PanelLoadedCb
	{
		public PanelManager.PanelLoaded cb;
		public object[] args;		
	}
}
