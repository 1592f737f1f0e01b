/*
 * Static immediate-mode drawing helpers for Unity's OnGUI pass. They draw textures whole, with
 * alpha or tint, from a source sub-rectangle, nine-sliced or as one frame of a vertically stacked
 * strip, and also draw lines, shadowed text, a text field with input-method handling and a label
 * with a background. Texture draws go through CheckCanDraw, so they do nothing for a null texture
 * or outside a Repaint event, while ShowEditor and ShowWordLine run in every GUI event. Calls that
 * change GUI.color or GUI.matrix put the old value back before returning, so later GUI calls are
 * unaffected. DrawLine keeps a shared one-pixel texture and its last color between calls.
 */
using UnityEngine;

public static class CDrawFunc
{
    #region Core Draw Funcs.

    /// <summary>
    /// Gate for the texture draws: true only for a non-null texture while an OnGUI event exists and
    /// is Repaint, so the Layout and input events that OnGUI also receives draw nothing.
    /// </summary>
    static bool CheckCanDraw(Texture cTexture)
    {
        if (cTexture != null && null != Event.current && Event.current.type == EventType.Repaint)
        { return true; }

        return false;
    }

    /// <summary>
    /// Draws at native pixel size: the rect takes the texture's own width and height, with its
    /// top-left at (iShowX, iShowY) in GUI coordinates, where y grows downward.
    /// </summary>
    public static void DrawPic(Texture tTexture, int iShowX, int iShowY)
    {
        if (CheckCanDraw(tTexture))
        {
            Rect drawRect = new Rect(iShowX, iShowY, tTexture.width, tTexture.height);
            DrawPic(tTexture, drawRect);
        }
    }

    public static void DrawPic(Texture aTexture, Rect aDRect)
    {
        if (CheckCanDraw(aTexture))
        { GUI.DrawTexture(aDRect, aTexture); }
    }

    /// <summary>
    /// Sets GUI.color to white with the given alpha, so the texture keeps its own colors but fades
    /// (aAlpha 0.5 draws at half opacity), then restores the caller's GUI.color.
    /// </summary>
    public static void DrawPic(Texture aTexture, Rect aDRect, float aAlpha)
    {
        if (CheckCanDraw(aTexture))
        {
            Color aColor = GUI.color;
            GUI.color = new Color(1, 1, 1, (float)aAlpha);
            GUI.DrawTexture(aDRect, aTexture);
            GUI.color = aColor;
        }
    }

    /// <summary>
    /// SrcRC is in normalized texture coordinates (0 to 1, origin bottom-left), not pixels; the
    /// four zero borders turn off nine-slice stretching.
    /// </summary>
    public static void DrawPic(Texture cTexture, Rect DestRC, Rect SrcRC)
    {
        if (CheckCanDraw(cTexture))
        { Graphics.DrawTexture(DestRC, cTexture, SrcRC, 0, 0, 0, 0); }
    }

    /// <summary>
    /// The 0.5 grey RGB is Graphics.DrawTexture's neutral modulation, so only fAlpha alters how the
    /// source region appears.
    /// </summary>
    public static void DrawPic(Texture cTexture, Rect DestRC, Rect SrcRC, float fAlpha)
    {
        if (CheckCanDraw(cTexture))
        {
            Color colorRGBA = new Color(0.5f, 0.5f, 0.5f, fAlpha);
            Graphics.DrawTexture(DestRC, cTexture, SrcRC, 0, 0, 0, 0, colorRGBA);
        }
    }

    static public void NewDrawPic(Texture aTexture, Rect aDRect)
    {
        if (CheckCanDraw(aTexture) == false) { return; }

        {
            // Converts a bottom-up y into GUI's top-down coordinates: with Screen.height 720 and y
            // 100 the rect's top edge lands at 620, and the rect still extends downward from
            // there.
            aDRect = new Rect(aDRect.x, Screen.height - aDRect.y, aDRect.width, aDRect.height);
            GUI.DrawTexture(aDRect, aTexture);
        }
    }

    /// <summary>
    /// Nine-slice draw: the border values are pixel widths of the texture's edges that stay
    /// unscaled while the middle stretches to fill DRect; ClipRect is the normalized source region
    /// and color modulates the output.
    /// </summary>
    static public void NewDrawPic(Rect DRect,
                                Texture texture,
                                Rect ClipRect,
                                int iLeftBorder,
                                int iRightBorder,
                                int iTopBorder,
                                int iBottomBorder,
                                Color color)
    {
        if (CheckCanDraw(texture) == false) { return; }

        //這個方法有點特殊，文字的疊景有相反的反應
        Graphics.DrawTexture(
            DRect, texture, ClipRect,
            iLeftBorder,
            iRightBorder,
            iTopBorder,
            iBottomBorder, color);

        return;
    }

    /// <summary>
    /// Tints the texture by multiplying it with DrawColor through GUI.color, then restores the
    /// caller's color so later GUI calls are not tinted.
    /// </summary>
    static public void DrawPicColor(Texture cTexture, Rect DestRC, Color DrawColor)
    {
        if (CheckCanDraw(cTexture))
        {
            Color colorOri = GUI.color;
            GUI.color = DrawColor;

            GUI.DrawTexture(DestRC, cTexture);

            //change back
            GUI.color = colorOri;
        }
    }

    /// <summary>
    /// Draws one frame of a texture holding byTotalPicStep frames stacked vertically, at native
    /// width and one frame's height, with iShowY measured from the bottom of the screen.
    /// </summary>
    static public void DrawSegmentPic(Texture PicTexture,
                                byte byTotalPicStep,
                                byte bySegmentIdx,
                                int iShowX,
                                int iShowY)
    {
        if (CheckCanDraw(PicTexture) == false) { return; }

        float eachPic_W_Y = (1f / byTotalPicStep);

        // With Screen.height 720 and iShowY 200 the rect's top is at 520; its height is one
        // frame's share of the texture's pixel height.
        Rect DestRC= new Rect(
                        iShowX,
                        Screen.height - iShowY,
                        PicTexture.width,
                        PicTexture.height * eachPic_W_Y);

        // Normalized texture y starts at the bottom, so the top frame needs the highest y. With 4
        // frames and bySegmentIdx 1, source y is 0.25 × 3 = 0.75, covering 0.75 to 1.0, the top
        // strip; bySegmentIdx 4 gives y 0, the bottom strip. Segment indices thus run from 1 to
        // byTotalPicStep, top to bottom.
        Rect SrcRC = new Rect(0,
                            0 + eachPic_W_Y * (byTotalPicStep - bySegmentIdx),
                            1f,
                            1f * eachPic_W_Y);

        Graphics.DrawTexture(DestRC, PicTexture, SrcRC, 0, 0, 0, 0);
    }

    #endregion
    #region Encap (包裝過)的 Draw Function
    ///////////////////////////////////////////////////////////////////Draw Gui Line
    static Color lastColor;
    /// <summary>
    /// One 1×1 texture shared by every DrawLine call; it is repainted only when the requested color
    /// differs from lastColor, because each SetPixel plus Apply uploads the texture again.
    /// </summary>
    static Texture2D lineTex;

    /// <summary>
    /// Rect overloads draw the diagonal from (x, y) to (x + width, y + height); overloads without a
    /// color use GUI.contentColor, and the default width is 1 pixel.
    /// </summary>
    public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1.0f); }
    public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1.0f); }
    public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
    public static void DrawLine(Rect rect, Color color, float width) { DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
    /// <summary>
    /// Draws a single pixel stretched by GUI.matrix: A(0,0) to B(30,40) has length 50 and an angle
    /// of about 53.13°, so the 1×1 rect at pointA becomes 50 × width and is turned around pointA.
    /// </summary>
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        // Save the current GUI matrix, since we're going to make changes to it.
        Matrix4x4 temp = GUI.matrix;

        // Generate a single pixel texture if it doesn't exist
        if (!lineTex) { lineTex = new Texture2D(1, 1); }

        if (color != lastColor)
        {
            lineTex.SetPixel(0, 0, color);
            lineTex.Apply();
            lastColor = color;
        }

        // Vector2.Angle() only returns positive values, and we still need to check if 
        // pointA is above pointB.
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
        // GUI y grows downward, so when pointA is lower on screen than pointB the line rises and
        // needs a counter-clockwise, negative angle: A(0,10) to B(10,0) gives 45, then -45.
        if (pointA.y > pointB.y) { angle = -angle; }

        // We want to scale the line around the start point, but if we just resize it, 
        // the texture would also be stretched. Therefore we set the pivot point for 
        // the following scaling to the center of the line.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        // Only a 1×1 rect is drawn; the matrix set above turns it into the whole line.
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1.0f, 1.0f), lineTex);

        // Restore the pivot point and rotation
        GUI.matrix = temp;
    }

    /// <summary>
    /// The black copy one pixel right and down is drawn first, so the colored text lands on top and
    /// the dark copy reads as a drop shadow.
    /// </summary>
    static public void DrawText_withBG(string strMsg, float fPosX, float fPosY, Color clrMainText, int iFontSize = 0) 
    {
        DrawText(strMsg, new Vector2(fPosX + 1, fPosY + 1), Color.black, iFontSize); //不管如何背景要是黑色
        DrawText(strMsg, new Vector2(fPosX, fPosY), clrMainText, iFontSize);
    }
        
    /// <summary>
    /// Draws only during Repaint and skips empty text; iFontSize 0 or less keeps the style's
    /// default size. A fresh GUIStyle is built on each call, so no settings carry over between
    /// texts.
    /// </summary>
    static public void DrawText(string strText, Vector2 PtLeftTop, Color clr, int iFontSize = 0)
    {
        if (null != Event.current && Event.current.type.Equals(EventType.Repaint))
        {
            if (string.IsNullOrEmpty(strText)) { return; }

            GUIStyle aStyle = new GUIStyle();
            if (0 < iFontSize) { aStyle.fontSize = iFontSize; }
            aStyle.normal.textColor = clr;
            GUI.Label(new Rect(
                    PtLeftTop.x,
                    PtLeftTop.y,
                    1440, //X軸不重要，設最大就好
                    Screen.height), strText, aStyle);
        }
    }

    /// <summary>
    /// Draws a named single-line text field and returns its text, also writing it back through
    /// strMsg. When the field has focus and the left button goes down while Input.inputString holds
    /// characters, the current text is parked in strMsg2 and strMsg becomes the first half of
    /// inputString. Once there is no composition string and no pending input, the parked text is
    /// put back in front of strMsg and strMsg2 is cleared; this restore also runs after focus is
    /// lost.
    /// </summary>
    static public string ShowEditor(string strFocusControlName
                                , Texture2D texture
                                , ref string strMsg
                                , ref string strMsg2
                                , byte byWordLenth
                                , Rect ShowPos
                                , Vector2 v2OffsetPos
                                , RectOffset RcOffset
                                , TextAnchor Alignment)
    {
        GUIStyle TextAreaStyle = new GUIStyle();
        TextAreaStyle.normal.background = texture;
        TextAreaStyle.normal.textColor = Color.white;
        TextAreaStyle.alignment = Alignment;
        TextAreaStyle.contentOffset = v2OffsetPos;
        TextAreaStyle.padding = RcOffset;

        //==============================================

        if (string.Equals(GUI.GetNameOfFocusedControl(), strFocusControlName))
        {
            if (Input.GetMouseButtonDown(0) && !string.IsNullOrEmpty(Input.inputString))
            {
                // The leading space keeps strMsg2 non-empty even when strMsg was empty, so the
                // restore branches still see parked text; Substring(1, ...) drops it again.
                // Example: "ab" is parked as " ab" and later restored as "ab" plus the current
                // text.
                if (string.IsNullOrEmpty(strMsg2))
                    strMsg2 = " " + strMsg;

                strMsg = Input.inputString.Substring(0, Input.inputString.Length / 2);
            }

            if (string.IsNullOrEmpty(Input.compositionString) && string.IsNullOrEmpty(Input.inputString) && !string.IsNullOrEmpty(strMsg2))
            {
                strMsg = strMsg2.Substring(1, strMsg2.Length - 1) + strMsg;
                strMsg2 = string.Empty;
            }

            // On a Return key press with no composition in progress, line breaks are removed so
            // the field stays on one line.
            if (Event.current.keyCode == KeyCode.Return && Event.current.rawType == EventType.KeyDown && string.IsNullOrEmpty(Input.compositionString))
            {
                strMsg = strMsg.Replace("\n", string.Empty);
                strMsg = strMsg.Replace("\r", string.Empty);
            }
        }
        else if (string.IsNullOrEmpty(Input.compositionString) && string.IsNullOrEmpty(Input.inputString) && !string.IsNullOrEmpty(strMsg2))
        {
            strMsg = strMsg2.Substring(1, strMsg2.Length - 1) + strMsg;
            strMsg2 = string.Empty;
        }

        // SetNextControlName names the control made by the very next GUI call, so it must stay
        // directly before TextField for GetNameOfFocusedControl to match strFocusControlName on
        // later events; byWordLenth caps the text length.
        GUI.SetNextControlName(strFocusControlName);
        strMsg = GUI.TextField(ShowPos, strMsg, byWordLenth, TextAreaStyle);

        return strMsg;
    }

    /// <summary>
    /// Draws a label with an optional background texture and, when bShowBack is set, a black
    /// shadow; the style is rebuilt on every call.
    /// </summary>
    static public void ShowWordLine(  string sMsgInfo
                                , TextAnchor TextAnchorKind
                                , bool bShowBack
                                , Color Textcolor
                                , int iFontSize
                                , Rect RcShowPos
                                , Vector2 v2OffsetPos
                                , Texture texture
                                , RectOffset Border)
    {
        GUIStyle styleWord = new GUIStyle(); //建立一個系統新式

        styleWord.fontSize = iFontSize; //設定字形大小
        styleWord.alignment = TextAnchorKind; //對齊設置
        styleWord.contentOffset = new Vector2(v2OffsetPos.x, v2OffsetPos.y);//文字偏移

        // The as-cast gives null for texture kinds other than Texture2D, which leaves no
        // background; Border sets the background's nine-slice margins.
        if (texture != null)
        {
            styleWord.normal.background = texture as Texture2D;
            styleWord.border = Border;
        }

        if (bShowBack == true) //文字的疊景
        {
            // Three black copies at offsets 0, 1 and 2 pixels right and down, using the text's
            // alpha, lie under the final colored text, which covers the offset-0 copy and leaves a
            // thick shadow.
            for (int i = 0; i <= 2; i++)//設置背景色，讓框框好看點
            {
                styleWord.normal.textColor = new Color(0, 0, 0, Textcolor.a);

                GUI.Label(new Rect(RcShowPos.x + i, RcShowPos.y + i, RcShowPos.width, RcShowPos.height), sMsgInfo, styleWord);
            }
        }

        styleWord.normal.textColor = Textcolor;//文字顏色
        GUI.Label(RcShowPos, sMsgInfo, styleWord);//顯示文字
    }
    #endregion
}
