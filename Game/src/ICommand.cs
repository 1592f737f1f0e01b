/// <summary>
/// Command 接口 执行命令需继承此接口
/// </summary>

public interface ICommand
{
    /// <summary>
    /// Receives the whole message; name, body and type all come through this one call.
    /// </summary>
    void Execute(IMessage message);
}
