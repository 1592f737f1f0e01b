using UnityEngine;

/// <summary>
/// Resizes a readable texture in place, sampling the old pixels bilinearly.
/// </summary>
public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        if (tex == null || newWidth <= 0 || newHeight <= 0)
            return;

        int oldWidth = tex.width;
        int oldHeight = tex.height;
        Color[] oldPixels = tex.GetPixels();
        Color[] newPixels = new Color[newWidth * newHeight];

        // Each new pixel maps to a point in the old image; the four old pixels around that point are
        // mixed by their distance to it.
        float ratioX = newWidth > 1 ? (oldWidth - 1f) / (newWidth - 1f) : 0f;
        float ratioY = newHeight > 1 ? (oldHeight - 1f) / (newHeight - 1f) : 0f;
        for (int y = 0; y < newHeight; y++)
        {
            float fy = y * ratioY;
            int y0 = (int)fy;
            int y1 = Mathf.Min(y0 + 1, oldHeight - 1);
            float ty = fy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float fx = x * ratioX;
                int x0 = (int)fx;
                int x1 = Mathf.Min(x0 + 1, oldWidth - 1);
                float tx = fx - x0;
                Color bottom = Color.Lerp(oldPixels[y0 * oldWidth + x0], oldPixels[y0 * oldWidth + x1], tx);
                Color top = Color.Lerp(oldPixels[y1 * oldWidth + x0], oldPixels[y1 * oldWidth + x1], tx);
                newPixels[y * newWidth + x] = Color.Lerp(bottom, top, ty);
            }
        }

        tex.Resize(newWidth, newHeight);
        tex.SetPixels(newPixels);
        tex.Apply();
    }
}
