using UnityEngine;

/// <summary>
/// Body is untyped, so receivers must cast it to the type the sender used for this Name.
/// </summary>
public interface IMessage  {

    /// <summary>
    /// 名称
    /// </summary>
    string Name { get; }


    /// <summary>
    /// 传递数据
    /// </summary>
    object Body { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    string Type { get; set; }

    /// <summary>
    /// Redeclared so implementers can give a readable form for logging.
    /// </summary>
    string ToString();
}
