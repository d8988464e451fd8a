namespace Sytazo.EasiNote.AppCenterCore.ManagedTools.Management.WebFE
{
    /// <summary>
    /// 把托管的 Web 工具的地址转到管理端给出的地址
    /// </summary>
    public abstract class ManageWebToolUrlRedirectHandler
    {
        /// <summary>
        /// 管理端登记的处理者；没有登记时为 null，地址不转
        /// </summary>
        public static ManageWebToolUrlRedirectHandler? Handler { get; set; }

        /// <summary>
        /// 键为 <paramref name="toolKey"/> 的工具的地址是否要转
        /// </summary>
        public abstract bool Match(string toolKey);

        /// <summary>
        /// 工具 <paramref name="toolKey"/> 打开 <paramref name="url"/> 时实际打开的地址
        /// </summary>
        public abstract string Filter(string toolKey, string url);
    }
}
