namespace Sytazo.Windows
{
    /// <summary>
    /// 单例程序的范围
    /// </summary>
    public enum SingleInstanceOptions
    {
        /// <summary>
        /// 同一会话中的所有用户共用一个实例
        /// </summary>
        None = 0,

        /// <summary>
        /// 只有当前用户的进程能连接到已运行的实例
        /// </summary>
        CurrentUser = 1,
    }
}
