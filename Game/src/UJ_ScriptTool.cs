using System.Collections.Generic;

/// <summary>
/// Small list helpers of the derby scripts.
/// </summary>
public static class UJ_ScriptTool
{
    /// <summary>
    /// Puts the list in a random order (Fisher-Yates, on UnityEngine.Random).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
