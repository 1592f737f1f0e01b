using System;
/// <summary>
/// 命令执行核心
/// </summary>
public interface IController
{

    /// <summary>
    /// 注册命令
    /// </summary>
    /// <param name="messageName">命令</param>
    /// <param name="commandType">命令执行类对象</param>
    void RegisterCommand(string messageName, Type commandType);

    /// <summary>
    /// 注册带有View的命令
    /// </summary>
    /// <param name="view">注册View</param>
    /// <param name="commandNames">命令执行组</param>
    void RegisterViewCommand(IView view, string[] commandNames);

    /// <summary>
    /// 执行命令
    /// </summary>
    /// <param name="message">传递过来的数据对象</param>
    void ExecuteCommand(IMessage message);


    /// <summary>
    /// 移除命令
    /// </summary>
    /// <param name="messageName">要移除的命令；名称</param>
    void RemoveCommand(string messageName);

    /// <summary>
    /// 移除观察者的命令
    /// </summary>
    /// <param name="view">要移除的观察者</param>
    /// <param name="commandNames">要移除的命令名称组</param>
    void RemoveViewCommand(IView view, string[] commandNames);

    /// <summary>
    /// 命令是否当前已注册
    /// </summary>
    /// <param name="messageName">命令名称</param>
    /// <returns></returns>
    bool HasCommand(string messageName);
    
}
