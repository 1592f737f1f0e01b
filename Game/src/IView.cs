/// <summary>
/// 执行响应命令基础接口 最高层
/// </summary>
public interface IView
{
    /// <summary>
    /// Every message routed to a view arrives here; the view branches on Name.
    /// </summary>
    void OnMessage(IMessage message);
}
