namespace Sytazo.EasiNote
{
    /// <summary>
    /// 应用接口所在的程序集的标记，存储启动任务以它找到此程序集
    /// </summary>
    public static class GlobalId
    {
    }
}
