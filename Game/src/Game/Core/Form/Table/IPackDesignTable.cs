using UnityEngine;
using System.Collections.Generic;

namespace Game.Core.Form.Table
{
    /// <summary>
    /// 包含策划数据的表接口
    /// </summary>
    public interface IPackDesignTable
    {
        /// <summary>
        /// 将json格式的数据包装到策划映射表中
        /// </summary>
        /// <param name="jsonData">
        ///字典的key为array 嵌套字典key为改行的名字，object key为策划表字段名
        /// </param>
        void PackDesignData(Dictionary<string, Dictionary<string, string>> jsonData);

        /// <summary>
        /// 表的策划修改时间
        /// </summary>
        /// <param name="time">
        /// unix时间戳
        /// </param>
        void SetGenerateTime(int time);

 
        /// <summary>
        /// 取得表的策划修改时间
        /// </summary>
        /// <returns></returns>
        int GetGenerateTime();

        /// <summary>
        /// Names the source file used to find this table's data.
        /// </summary>
        string GetFileName();

    }
}
