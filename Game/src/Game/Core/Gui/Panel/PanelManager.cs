using System.Collections.Generic;

using UnityEngine;

using TitanUtil;

using Game.Core.Common;
using Game.Core.Async;

namespace Game.Core.Gui.Panel
{
    /// <summary>
    /// Keeps loaded panels by name, loads that are in progress, and for each layer the active
    /// panels ordered oldest to newest, with the last one on top.
    /// </summary>
    public class PanelManager : SingletonBase<PanelManager>
    {
        public delegate void PanelLoaded(string panelName, GameObject panelGo, PanelException exception, object[] args);

        private Dictionary<string, PanelBase> _panels = null;
        private Dictionary<string, LoadPanelRequest> _loadingPanels = null;

        private Dictionary<int, List<PanelBase>> _layerActivePanels = null;
        /// <summary>
        /// Panels named here stay open when SwitchPanel closes the others on their layer. A panel
        /// is removed from here when it goes inactive.
        /// </summary>
        private List<string> _specialActivePanels = null;

        private bool _started = false;

        public PanelManager()
        {
        }

        #region PanelManager Public API

        /// <summary>
        /// Determines if panel is active.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public bool IsPanelActive(string panelName)
        {
            return PanelIsExist(panelName) ? _panels[panelName].IsActive : false;
        }

        /// <summary>
        /// Activate/deactivate the specified panel by panelName.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="active">If set to <c>true</c> active.</param>
        public void SetPanelActive(string panelName, bool active)
        {
            if (!PanelIsExist(panelName))
            {
                Log.Warn("The panel({0}) was not loaded.", panelName);
                return;
            }

            PanelBase panel = _panels[panelName];
            panel.SetActive(active);
        }

        /// <summary>
        /// Switch the specified panelName.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public void SwitchPanel(string panelName)
        {
            if (!PanelIsExist(panelName))
            {
                Log.Warn("The panel({0}) was not loaded.", panelName);
                return;
            }

            // Get panel.
            PanelBase panel = GetPanel(panelName);

            // Get all panels in the same layer.
            int layer = panel.gameObject.layer;

            // Closes the other active panels on the same layer except protected ones. Panels whose
            // layer has changed are dropped from the list instead.
            if (_layerActivePanels.ContainsKey(layer))
            {
                for (int i = 0; i < _layerActivePanels[layer].Count; ++i)
                {
                    PanelBase otherPanel = _layerActivePanels[layer][i];
                    if (otherPanel.name != panel.name &&
                        !_specialActivePanels.Contains(otherPanel.name))
                    {
                        if (otherPanel.gameObject.layer != layer)
                        {
                            // Remove other panel from active queue because its layer was changed.
                            _layerActivePanels[layer].Remove(otherPanel);
                            // Steps back so the removal does not skip the next element. Disabling
                            // a panel also removes it from this list through OnDisable, which
                            // shifts later items.
                            --i;
                        }
                        else
                        {
                            otherPanel.SetActive(false);
                            if (!_layerActivePanels[layer].Contains(otherPanel))
                            {
                                --i;
                            }
                        }
                    }
                }
            }

            // Activate the specified panel.
            this.SetPanelActive(panelName, true);
        }

        /// <summary>
        /// Sets the don't close panel when switch.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public void SetDontClosePanelWhenSwitch(string panelName)
        {
            if (!PanelIsExist(panelName))
            {
                Log.Warn("The panel({0}) was not loaded.", panelName);
                return;
            }


            if (!_specialActivePanels.Contains(panelName))
            {
                _specialActivePanels.Add(panelName);
            }
        }

        //放Panel最上面
        /// <summary>
        /// Adds the top panel when active.
        /// </summary>
        /// <param name="panel">Panel.</param>
        /// <param name="enableAdjustment">If set to <c>true</c> enable adjustment.</param>
        public void AddTopPanelWhenActive(PanelBase panel, bool enableAdjustment)
        {
            // Ignored until Start has run, so panels enabled before then are never placed in the
            // layer list.
            if (!_started)
            {
                return;
            }

            int layer = panel.gameObject.layer;
            if (!_layerActivePanels.ContainsKey(layer))
            {
                _layerActivePanels[layer] = new List<PanelBase>();
            }

            // Remove panel if already in active queue
            if (_layerActivePanels[layer].Contains(panel))
            {
                // Removed first so the panel is not measured against itself and ends up only once,
                // at the end of the list.
                _layerActivePanels[layer].Remove(panel);
            }

            int adjustment = CalculateTopPanelDepthAdjustment(layer, panel);
            // Depth is raised only when the panel asks for it, but the panel always becomes the
            // newest in the list.
            if (adjustment > 0 && enableAdjustment)
            {
                // Adjust panel depth
                NGUITools.AdjustDepth(panel.gameObject, adjustment);
            }
            _layerActivePanels[layer].Add(panel);
        }

        /// <summary>
        /// Removes the top panel when active.
        /// </summary>
        /// <param name="panel">Panel.</param>
        public void RemoveTopPanelWhenInactive(PanelBase panel)
        {
            if (!_started)
            {
                return;
            }

            // Remove from special panel if exist.
            if (_specialActivePanels.Contains(panel.name))
            {
                _specialActivePanels.Remove(panel.name);
            }

            int layer = panel.gameObject.layer;
            if (!_layerActivePanels.ContainsKey(layer))
            {
                return;
            }

            _layerActivePanels[layer].Remove(panel);
        }

        /// <summary>
        /// Gets the panel.
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        public T GetPanel<T>(string panelName) where T : PanelBase
        {
            return GetPanel(panelName) as T;
        }

        /// <summary>
        /// Gets the panel.
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        public PanelBase GetPanel(string panelName)
        {
            if (_panels.ContainsKey(panelName))
            {
                return _panels[panelName];
            }

            return null;
        }

        /// <summary>
        /// Adds the panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="panel">Panel.</param>
        public void AddPanel(string panelName, PanelBase panel)
        {
            if (this._panels == null)
            {
                this._panels = new Dictionary<string, PanelBase>();
            }

            // The first panel registered under a name is kept and later ones are ignored.
            if (PanelIsExist(panelName))
            {
                return;
            }

            this._panels[panelName] = panel;
        }

        public void SetInitPositionAfterSetParent(GameObject panelGo, GameObject parent)
        {
            panelGo.transform.parent = parent.transform;
            panelGo.transform.localPosition = Vector3.zero;
            panelGo.transform.localRotation = Quaternion.identity;
            panelGo.transform.localScale = Vector3.one;

            // When the layer changes, the panel is taken out of its old layer list, then it and
            // all its children, inactive ones too, take the parent's layer.
            if (panelGo.layer != parent.layer)
            {
                if (_layerActivePanels.ContainsKey(panelGo.layer))
                {
                    PanelBase panelBase = panelGo.GetComponent<PanelBase>();
                    _layerActivePanels[panelGo.layer].Remove(panelBase);
                }

                panelGo.layer = parent.layer;

                foreach (Transform child in panelGo.GetComponentsInChildren<Transform>(true))
                {
                    if (panelGo.transform == child)
                    {
                        // Do not set self.
                        continue;
                    }
                    child.gameObject.layer = parent.layer;
                }
            }
        }

        /// <summary>
        /// Removes the loading panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public void RemoveLoadingPanel(string panelName)
        {
            _loadingPanels.Remove(panelName);
        }

        /// <summary>
        /// Loads the panel, hidden until it is shown.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        public LoadPanelRequest LoadPanel(string panelName, Transform parent)
        {
            return DoLoadPanel(panelName, parent, AfterPanelLoaded.invisiblePanel);
        }

        /// <summary>
        /// Loads the panel and switch.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        public LoadPanelRequest LoadPanelAndSwitch(string panelName, Transform parent)
        {
            return DoLoadPanel(panelName, parent, AfterPanelLoaded.switchPanel);
        }

        /// <summary>
        /// Loads the panel and active.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        public LoadPanelRequest LoadPanelAndActive(string panelName, Transform parent)
        {
            return DoLoadPanel(panelName, parent, AfterPanelLoaded.activePanel);
        }

        /// <summary>
        /// Loads the panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="args">Arguments.</param>
        public void LoadPanel(string panelName, Transform parent, PanelLoaded cb, params object[] args)
        {
            if (PanelIsExist(panelName))
            {
                GameObject panelGo = GetPanel(panelName).gameObject;

                if (cb != null)
                {
                    cb(panelName, panelGo, null, args);
                }
            }
            else
            {
                DoLoadPanel(panelName, parent, cb, AfterPanelLoaded.dontDo, args);
            }
        }

        /// <summary>
        /// Loads the panel and switch.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="args">Arguments.</param>
        public void LoadPanelAndSwitch(string panelName, Transform parent, PanelLoaded cb, params object[] args)
        {
            if (PanelIsExist(panelName))
            {
                GameObject panelGo = GetPanel(panelName).gameObject;
                this.SwitchPanel(panelName);

                if (cb != null)
                {
                    cb(panelName, panelGo, null, args);
                }
            }
            else
            {
                LoadPanelRequest req = null;

                if (PanelIsLoading(panelName))
                {
                    req = _loadingPanels[panelName];
                    req.AddLoadedPanelCb(cb, args);
                }
                else
                {
                    DoLoadPanel(panelName, parent, cb, AfterPanelLoaded.switchPanel, args);
                }
            }
        }

        /// <summary>
        /// Loads the panel and active.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="args">Arguments.</param>
        public void LoadPanelAndActive(string panelName, Transform parent, PanelLoaded cb, params object[] args)
        {
            if (PanelIsExist(panelName))
            {
                GameObject panelGo = GetPanel(panelName).gameObject;
                panelGo.SetActive(true);

                if (cb != null)
                {
                    cb(panelName, panelGo.gameObject, null, args);
                }
            }
            else
            {
                DoLoadPanel(panelName, parent, cb, AfterPanelLoaded.activePanel, args);
            }
        }

        /// <summary>
        /// Determines if panel is exist
        /// </summary>
        /// <returns><c>true</c> if panel exist; otherwise, <c>false</c>.</returns>
        /// <param name="panelName">Panel name.</param>
        public bool PanelIsExist(string panelName)
        {
            return this.GetPanel(panelName) != null;
        }

        /// <summary>
        /// Determines if panel is loading
        /// </summary>
        /// <returns><c>true</c> is panel is loading; otherwise, <c>false</c>.</returns>
        /// <param name="panelName">Panel name.</param>
        public bool PanelIsLoading(string panelName)
        {
            return _loadingPanels != null
			&& _loadingPanels.ContainsKey(panelName);
        }

        /// <summary>
        /// Removes the panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public void RemovePanel(string panelName)
        {
            if (_panels.ContainsKey(panelName))
            {
                // Setting the entry to null before removing it has no further effect, because the
                // key is removed next.
                _panels[panelName] = null;
                _panels.Remove(panelName);
            }
        }

        /// <summary>
        /// Removes the and destroy panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public void RemoveAndDestroyPanel(string panelName)
        {
            // Throws if the panel is not registered, because panel is null here.
            PanelBase panel = this.GetPanel(panelName);
            this.RemovePanel(panelName);

            GameObject.Destroy(panel.gameObject);
        }

        /// <summary>
        /// Clears the and destroy all panel.
        /// </summary>
        public void ClearAndDestroyAllPanel()
        {
            if (this._layerActivePanels != null)
            {
                this._layerActivePanels.Clear();
            }

            if (this._specialActivePanels != null)
            {
                this._specialActivePanels.Clear();
            }

            if (this._loadingPanels != null)
            {
                this._loadingPanels.Clear();
            }

            if (this._panels != null)
            {
                // Destroy runs later in the frame, so each panel's OnDestroy runs after the
                // dictionaries are already cleared.
                foreach (PanelBase panel in this._panels.Values)
                {
                    if (panel != null)
                    {
                        GameObject.Destroy(panel.gameObject);
                    }
                }

                this._panels.Clear();
            }
        }
        #endregion

        #region MonoBehavior

        private void Awake()
        {
            this._panels = new Dictionary<string, PanelBase>();
            this._loadingPanels = new Dictionary<string, LoadPanelRequest>();

            this._layerActivePanels = new Dictionary<int, List<PanelBase>>();
            this._specialActivePanels = new List<string>();
        }

        private void Start()
        {
            if (this._started == false)
            {
                this._started = true;
            }
        }

        private void OnDestroy()
        {
            this.ClearAndDestroyAllPanel();

            this._loadingPanels = null;

            this._layerActivePanels = null;
            this._specialActivePanels = null;

            this._panels = null;
        }

        #endregion

        #region PanelManager Private Function

        private int CalculateTopPanelDepthAdjustment(int layer, PanelBase topPanel)
        {
            int depthAdjustment = 0;
            if (!_layerActivePanels.ContainsKey(layer) ||
                _layerActivePanels[layer].Count == 0)
            {
                return depthAdjustment;
            }

            // Get current top panel.
            int idxLastActivePanel = _layerActivePanels[layer].Count - 1;
            PanelBase lastActivePanel = _layerActivePanels[layer][idxLastActivePanel];

            // Drops destroyed entries from the top and recurses until a live panel or an empty
            // list is found.
            if (lastActivePanel == null ||
                lastActivePanel.gameObject == null)
            {
                _layerActivePanels[layer].RemoveAt(idxLastActivePanel);
                return CalculateTopPanelDepthAdjustment(layer, topPanel);
            }

            UIPanel lastUIPanel = null;
            lastUIPanel = lastActivePanel.gameObject.GetComponent<UIPanel>();
            depthAdjustment = lastUIPanel.depth;

            // Get maximum depth in the top panel's child's.
            //把裡面有UIPanel的抓出來
            foreach (UIPanel uiPanel in lastActivePanel.gameObject.GetComponentsInChildren<UIPanel>(true))
            {
                if (uiPanel.depth > depthAdjustment)
                {
                    depthAdjustment = uiPanel.depth;
                }
            }

            //要調整的值為「 ( 目前最高的depth - 要開的UI的基本depth + 1 )」，除非要開的UI是depth最高的，不然一般都是比0大
            UIPanel topUIPanel = topPanel.gameObject.GetComponent<UIPanel>();
            // Raise needed to sit above the current top. For example, a highest depth of 12 and a
            // new panel at depth 5 gives 12 - 5 + 1 = 8. It is 0 when the new panel is already
            // deeper.
            return depthAdjustment >= topUIPanel.depth ? (depthAdjustment - topUIPanel.depth + 1) : 0;
        }

        /// <summary>
        /// Loads the panel
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="state">State.</param>
        private LoadPanelRequest DoLoadPanel(string panelName, Transform parent, AfterPanelLoaded state)
        {
            LoadPanelRequest req = null;

            // Panel already existed.
            if (this.PanelIsExist(panelName))
            {
                // Already loaded, so an op that is already done is returned and no new load
                // starts.
                req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<LoadPanelRequest>(120f);
                req.Done(this.GetPanel(panelName), parent, panelName, null);
                return req;
            }

            if (this.PanelIsLoading(panelName))
            {
                // A load in progress is shared. This state argument is ignored and the first
                // caller's state is used.
                req = _loadingPanels[panelName];
                return req;
            }

            PanelBuilder builder = new PanelBuilder(panelName);

            //把Process 送進AsyncOpManager 裡面的ManagedAsyncOps，然後填入搜尋時間
            req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<LoadPanelRequest>(120f);
            req.AfterPanelLoadedToDoState((int)state);
            AddLoadingPanel(panelName, req);
            req.Execute(builder, parent);
            return req;
        }

        /// <summary>
        /// Do the loading panel with callback and other arguments.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="cb">Cb.</param>
        /// <param name="state">State.</param>
        /// <param name="args">Arguments.</param>
        private void DoLoadPanel(string panelName, Transform parent, PanelLoaded cb, AfterPanelLoaded state, params object[] args)
        {
            LoadPanelRequest req = null;

            // Panel already existed.
            if (this.PanelIsExist(panelName))
            {
                // After the callback runs, control still falls through and starts a second load of
                // the same name.
                if (cb != null)
                {
                    cb(panelName, this.GetPanel(panelName).gameObject, null, args);
                }
            }
            else if (this.PanelIsLoading(panelName))
            {
                req = _loadingPanels[panelName];
                req.AddLoadedPanelCb(cb, args);
                return;
            }

            PanelBuilder builder = new PanelBuilder(panelName);
            req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<LoadPanelRequest>(120f);
            req.AddLoadedPanelCb(cb, args);
            req.AfterPanelLoadedToDoState((int)state);
            AddLoadingPanel(panelName, req);
            req.Execute(builder, parent);
        }

        /// <summary>
        /// Adds the loading panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="req">Req.</param>
        private void AddLoadingPanel(string panelName, LoadPanelRequest req)
        {
            if (this._loadingPanels == null)
            {
                this._loadingPanels = new Dictionary<string, LoadPanelRequest>();
            }

            // Only the first request per name is tracked. RemoveLoadingPanel must be called when
            // it finishes, or later calls reuse a stale request.
            if (!_loadingPanels.ContainsKey(panelName))
            {
                this._loadingPanels.Add(panelName, req);
            }
        }

        #endregion
    }

}
