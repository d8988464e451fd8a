using Sytazo.Storage;

namespace Sytazo.Paint.Table
{
    /// <summary>
    /// 表格的服务
    /// </summary>
    public static class TableService
    {
        /// <summary>
        /// 复制、撤销表格内容时读写其存储信息所用的解析器（只在运行时使用）
        /// </summary>
        public static ISaveInfoParser SaveInfoParser { get; set; }
    }
}
