namespace Sytazo.Storage
{
    /// <summary>
    /// 存储信息的种类
    /// </summary>
    public enum SaveInfoType
    {
        /// <summary>
        /// 按声明的类型读写
        /// </summary>
        Normal,

        /// <summary>
        /// 多态：文件中记下具体类型的契约名，读取时按它创建
        /// </summary>
        Polymorphic,
    }
}
