namespace Sytazo.Storage
{
    /// <summary>
    /// 可以把自身状态保存为 <typeparamref name="T"/> 并从中恢复的对象
    /// </summary>
    public interface ISavable<T> where T : SaveInfo
    {
        /// <summary>
        /// 获取当前状态的存储信息
        /// </summary>
        T GetSaveInfo();

        /// <summary>
        /// 从存储信息恢复状态
        /// </summary>
        void SetSaveInfo(T saveInfo);
    }
}
