/*
 * A drop-down list drawn with immediate-mode GUI: a button shows the current item, and clicking it
 * opens a scrollable one-column list. Choosing an item updates the button label, fires the change
 * callback and closes the list. Show must be called on every OnGUI event. The static
 * si_LastControlID, shared by all instances, holds the instance ID of the combo whose button was
 * clicked last, so opening one combo makes any other close on its next Show.
 */
using UnityEngine;

using System;

public class CGuiComboBox : ScriptableObject
{
    private int m_iMyInstID = -1;

    public static int si_LastControlID = -1;
    /// <summary>
    /// Returns null with a warning for a null or empty list; otherwise the first item becomes the
    /// button label, with the "button" and "box" styles and the skin's button style for rows.
    /// </summary>
    public static CGuiComboBox Create(Rect rect, GUIContent[] listContent, Action<int> OnChgDo)
    {
        if (null == listContent || listContent.Length <= 0)
        {
            Debug.LogWarning("GuiComboBox的項目不可為空!");
            return null;
        }

        return Create(rect, listContent[0], listContent, "button", "box", GUI.skin.button, OnChgDo);
    }

    public static CGuiComboBox Create(Rect rect, GUIContent buttonContent, GUIContent[] listContent, string buttonStyle, string boxStyle, GUIStyle listStyle, Action<int> OnChgAct)
    {
        // Built through CreateInstance because this is a ScriptableObject; its instance ID serves
        // as the identity compared with si_LastControlID. The selected index starts at 0, matching
        // the label chosen by the short overload.
        CGuiComboBox comboBox = ScriptableObject.CreateInstance<CGuiComboBox>();

        comboBox.m_iMyInstID = comboBox.GetInstanceID();
        comboBox.rect = rect;
        comboBox.buttonContent = buttonContent;
        comboBox.listContent = listContent;
        comboBox.buttonStyle = buttonStyle;
        comboBox.boxStyle = boxStyle;
        comboBox.listStyle = listStyle;

        comboBox.OnSelectChange = OnChgAct;

        return comboBox;
    }

    bool m_bClickedToShowScroll;
    public bool IsShowScrolling
    {
        get { return m_bClickedToShowScroll; }
        private set
        {
            if (m_bClickedToShowScroll != value)
            {
                m_bClickedToShowScroll = value;
            }
        }
    }

    int m_iSelectedItemIndex;
    public int SelectedItemIndex
    {
        get { return m_iSelectedItemIndex; }
        // Acts only on a change: it takes the button label from listContent at the new index and
        // then calls OnSelectChange, so the value must be a valid index into listContent.
        set
        {
            if (m_iSelectedItemIndex != value)
            {
                m_iSelectedItemIndex = value;

                if (null != listContent)
                { buttonContent = listContent[m_iSelectedItemIndex]; }

                if (null != OnSelectChange)
                { OnSelectChange(m_iSelectedItemIndex); }
            }
        }
    }

    public GUIContent SelectedItem
    {
        get
        {
            if (null != listContent)
            { return listContent[m_iSelectedItemIndex]; }

            return null;
        }
    }

    Vector2 scrollViewVector = Vector2.zero;
    Rect rect = new Rect();
    GUIContent buttonContent; //目前使用的button標題
    GUIContent[] listContent = null; //所有的Combo可選的按鈕標題
    string buttonStyle = string.Empty;
    string boxStyle = string.Empty;
    GUIStyle listStyle;

    private System.Action<int> OnSelectChange;

    public int Show()
    {
        //判斷畫展開 選單
        bool bTreeClose = false;
        // A click marks this combo as last clicked and toggles the list; when the list was already
        // open, it closes and Show returns at once.
        if (GUI.Button(rect, buttonContent.text, buttonStyle))
        {
            if (si_LastControlID != m_iMyInstID)
            { si_LastControlID = m_iMyInstID; }

            if (IsShowScrolling)
            {
                IsShowScrolling = false;
                return m_iSelectedItemIndex;
            }

            IsShowScrolling = true;
        }
        else if (si_LastControlID != m_iMyInstID) //是否最近一次點的ID是自己
        {
            //關掉就好
            if (IsShowScrolling) { IsShowScrolling = false; }

            return m_iSelectedItemIndex;
        }

        if (IsShowScrolling)
        {
            // Row height comes from the first item. With rows 20 high and 10 items, the list
            // starts one row below rect.y and is 200 high, and the scroll content is 20 × 15 = 300
            // plus rect.height. The visible scroll view is 200 high, 1.2 times the button width,
            // and sits just below the button.
            float fHeight = listStyle.CalcHeight(listContent[0], 1) * (listContent.Length + 5);


            Rect listPosition = new Rect(
                                    rect.x,
                                    rect.y + listStyle.CalcHeight(listContent[0], 1),
                                    rect.width,
                                    listStyle.CalcHeight(listContent[0], 1) * listContent.Length);

            this.scrollViewVector = GUI.BeginScrollView(
                                        new Rect(rect.x,
                                                rect.y + rect.height,
                                                (rect.width) * 1.2f,
                                                200),
                                        scrollViewVector,
                                        new Rect(rect.x,
                                                rect.y,
                                                rect.width,
                                                fHeight + rect.height));

            GUI.Box(listPosition, string.Empty, boxStyle);

            int iNewSelected = GUI.SelectionGrid(listPosition,
                                                        m_iSelectedItemIndex,
                                                        listContent,
                                                        1,
                                                        listStyle);
            // Assigning through the property rather than the field updates the label and fires the
            // callback; a new choice also closes the list after the scroll view ends.
            if (iNewSelected != SelectedItemIndex)
            {
                SelectedItemIndex = iNewSelected;
                bTreeClose = true;
            }

            GUI.EndScrollView();
        }

        if (true == bTreeClose) { IsShowScrolling = false; }

        return m_iSelectedItemIndex;
    }

    //簡單易用的 BTN顯示 名稱調整 
    public void ResetBtnContent(GUIContent btnContent) { buttonContent = btnContent; }

    /// <summary>
    /// Returns the index of the first item whose text equals strFind exactly, or -1 when the list
    /// is null or empty. It returns 0 both for an empty search string and when nothing matches.
    /// </summary>
    public int textFindContentIndex(string strFind)
    {
        if (string.IsNullOrEmpty(strFind)) { return 0; }
        if (null == listContent || listContent.Length <= 0) { return -1; }

        for (int i = 0; i < listContent.Length; ++i)
        {
            if (string.Equals(listContent[i].text, strFind)) { return i; }
        }

        return 0;
    }
}
