/*
 * Holds the on/off state of feature entries, taken from the default app config. Init sets the
 * state, and InitialBusinessListen makes Init run again after each user login.
 */
namespace Sytazo.EasiNote.Business.FeatureEntry
{
    /// <summary>
    /// 功能入口的开关
    /// </summary>
    public static class FeatureEntryFactory
    {
        /// <summary>
        /// 是否允许导入（打开）EasiNote 课件文件；版权保护时关闭
        /// </summary>
        public static FeatureEntry ImportCourseware { get; } = new FeatureEntry();

        /// <summary>
        /// 按配置（"FeatureEntry.ImportCourseware"）开关各功能入口；没有配置时保持开启
        /// </summary>
        public static void Init()
        {
            // Only the exact, case-sensitive string "False" disables the entry. Null, "false" or
            // any other value leaves it enabled.
            ImportCourseware.IsEnable = EN.AppConfigs.Default["FeatureEntry.ImportCourseware"] != "False";
        }

        /// <summary>
        /// 用户登录后重新按配置开关功能入口
        /// </summary>
        public static void InitialBusinessListen()
        {
            // Each call adds another handler, so calling this twice makes Init run twice per
            // login.
            EN.Account.UserLogined += (_, _) => Init();
        }
    }

    /// <summary>
    /// 一个功能入口
    /// </summary>
    public class FeatureEntry
    {
        public bool IsEnable { get; set; } = true;
    }
}
