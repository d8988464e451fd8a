namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 业务模块所在的程序集的标记，存储启动任务以它找到此程序集
    /// </summary>
    public static class Extension
    {
    }
}
