namespace Sytazo.EasiNote
{
    /// <summary>
    /// Shell 在 Cloud 多标签中的标签项
    /// </summary>
    public interface IShellTabItem
    {
        /// <summary>
        /// 多标签是否可用
        /// </summary>
        bool GetIsAvailable();

        bool IsVisible { get; set; }

        /// <summary>
        /// 标签创建时是否激活
        /// </summary>
        bool IsActivityWhenCreated { get; set; }
    }
}
