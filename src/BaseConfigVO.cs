/// <summary>
/// Subclasses set LocalConfiged only at the end of Config, so a parse that throws leaves it false
/// and the next call parses again.
/// </summary>
public class BaseConfigVO
{
    /// <summary>
    /// 是否被初始化
    /// </summary>
    public bool LocalConfiged = false;

    /// <summary>
    /// 服务器数据是否被处理-服务器数据一旦处理完成则不再处理
    /// </summary>
    public bool ServerConfiged = false;

    /// <summary>
    /// 配置数据从XML中读取并解析
    /// </summary>
    public virtual void Config()
    {

    }
}
