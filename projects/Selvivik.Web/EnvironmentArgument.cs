using System;

namespace Selvivik.Web
{
    /// <summary>
    /// 回调的环境参数
    /// </summary>
    [Serializable]
    public class EnvironmentArgument
    {
    }
}
