/*
 * Lets a design table list its row IDs and fetch a row by ID.
 */
using UnityEngine;

namespace Game.Core.Form.Table
{
    /// <summary>
    /// 策划表基类
    /// </summary>
    public interface IDesignTableBase
    {
        int[] GetAllID();
        /// <summary>
        /// Returns the row as the shared base type.
        /// </summary>
        Game.Core.Form.Row.DesignData GetBaseDesignData(int id);
    }

}
