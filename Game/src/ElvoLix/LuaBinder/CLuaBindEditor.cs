using UnityEngine;

namespace ElvoLix.LuaBinder
{
    /// <summary>
    /// The in-game editor of the NGUI-to-Lua bindings (a development tool, switched on from the F8 panel of
    /// _ElvoLix): while it is on, it keeps the object under the pointer and the last clicked one, which
    /// HLUA.SetEditorObj reports to it.
    /// </summary>
    public class CLuaBindEditor : MonoBehaviour
    {
        static CLuaBindEditor _inst;

        public static CLuaBindEditor Instance
        {
            get
            {
                if (!_inst) { _inst = FindObjectOfType<CLuaBindEditor>(); }
                return _inst;
            }
        }

        /// <summary>True while the editor is on.</summary>
        public static bool IsEditing
        {
            get
            {
                CLuaBindEditor editor = Instance;
                return editor && editor.enabled;
            }
        }

        public GameObject Hovered { get; private set; }
        public GameObject Clicked { get; private set; }

        /// <summary>Switches the editor on (added beside the ElvoLix body) or off (removed).</summary>
        public static void CheckAddOrRemove(bool bOn)
        {
            CLuaBindEditor editor = Instance;
            if (bOn)
            {
                if (editor) { editor.enabled = true; return; }
                _ElvoLix body = FindObjectOfType<_ElvoLix>();
                GameObject host = body ? body.gameObject : new GameObject("CLuaBindEditor");
                _inst = host.AddComponent<CLuaBindEditor>();
            }
            else if (editor)
            {
                Destroy(editor);
                _inst = null;
            }
        }

        public void DoChangeHovered(GameObject oGo)
        {
            Hovered = oGo;
        }

        public void DoChangeClicked(GameObject oGo)
        {
            Clicked = oGo;
        }

        void OnDestroy()
        {
            if (_inst == this) { _inst = null; }
        }
    }
}
