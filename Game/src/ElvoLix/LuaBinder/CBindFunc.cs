/*
 * Static helpers for the Lua binder. GetObjByComponentFilter finds the object that carries one of
 * four input components, checking only the object and then its direct parent. GetParentPathOfObj
 * builds an object's path from its parents, rooted at the "Camera" head, and keeps the path only
 * when its leading piece matches the object's own name. GetTrigWayByEveType maps Unity GUI event
 * types onto E_EventTrigWay values.
 */
namespace ElvoLix.LuaBinder {
    static class CBindFunc {
        /// <summary>
        /// Head name handed to GetFullParentsRelationPath as the root key of the path it builds.
        /// </summary>
        const string C_InRulePathHeadName = "Camera";

        /// <summary>
        /// 看該物件或其父代是否有關鍵Component 如果有就取得
        /// </summary>
        /// <param name="oCheck"></param>
        /// <returns></returns>
        internal static UnityEngine.GameObject GetObjByComponentFilter(UnityEngine.GameObject oCheck) {
            if (oCheck == null) { return null; }
            // The object itself is tested first, so when both it and its parent carry a listed
            // component, the child is returned. Grandparents are never checked; with no match on
            // either level the result is null.
            if (oCheck.GetComponent<UIButton>() != null
                || oCheck.GetComponent<UIImageButton>() != null
                || oCheck.GetComponent<UIEventListener>() != null
                || oCheck.GetComponent<UJUIEventListener>() != null) { return oCheck; }
            UnityEngine.Transform rFind = oCheck.transform.parent;
            if (rFind != null) {
                if (rFind.GetComponent<UIButton>() != null
                    || rFind.GetComponent<UIImageButton>() != null
                    || rFind.GetComponent<UIEventListener>() != null
                    || rFind.GetComponent<UJUIEventListener>() != null) { return rFind.gameObject; }
            }
            return null;
        }

        /// <summary>
        /// 取得依附路徑    去除所有修飾的改良式
        /// </summary>
        /// <param name="oGet"></param>
        /// <returns></returns>
        internal static string GetParentPathOfObj(UnityEngine.GameObject oGet) {
            if (!oGet || !oGet.transform) { return string.Empty; }
            string strReplay = Game.Utility.GlobalFunc.GetFullParentsRelationPath(oGet.transform, C_InRulePathHeadName, true);
            // An empty path from GetFullParentsRelationPath skips the name check and is returned
            // as is.
            if (!string.IsNullOrEmpty(strReplay)) {
                string strName = Game.Utility.GlobalFunc.CutStrBeforeKey(ref strReplay, "/");
                // The leading piece returned by CutStrBeforeKey must equal the object's name,
                // ignoring case, or the whole path is discarded as empty.
                if (!oGet.name.Equals(strName, System.StringComparison.OrdinalIgnoreCase)) { return string.Empty; }
            }
            return strReplay;
        }

        /// <summary>
        /// 轉換E事件類型成當前主循環受理時機類型
        /// 只處理 滑鼠放開、右鍵選單、Scroll、拖曳離開、鍵盤按鈕按下與放開
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        internal static E_EventTrigWay GetTrigWayByEveType(UnityEngine.EventType eType) {
            // ContextClick maps to onDoubleClick, not to a menu trigger. KeyDown and KeyUp both
            // give onKey, so a caller cannot tell press from release. Every other event type, such
            // as MouseDown or MouseDrag, gives None.
            switch (eType) {
                case UnityEngine.EventType.MouseUp: return E_EventTrigWay.onClick;
                case UnityEngine.EventType.ContextClick: return E_EventTrigWay.onDoubleClick;
                case UnityEngine.EventType.ScrollWheel: return E_EventTrigWay.onScroll;
                case UnityEngine.EventType.DragExited: return E_EventTrigWay.onDrop;
                case UnityEngine.EventType.KeyDown:
                case UnityEngine.EventType.KeyUp: return E_EventTrigWay.onKey;
                default: return E_EventTrigWay.None;
            }
        }
    }
}
