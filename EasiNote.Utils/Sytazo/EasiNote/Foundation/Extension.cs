namespace Sytazo.EasiNote.Foundation
{
    /// <summary>
    /// 扩展模块所在的程序集的标记，存储启动任务以它找到此程序集
    /// </summary>
    public static class Extension
    {
    }
}
