using System;
using System.IO;

namespace Sytazo.EasiNote.Utils;

internal static class ConfigUtils
{
    #region Public methods

    /// <summary>
    /// 获取配置文件路径
    /// </summary>
    public static string GetConfigFilePath()
    {
        // Resolves to %AppData%\Velsatec\EasiNote5C\Data\Configs.fkv for the current user.
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "Velsatec", "EasiNote5C", "Data", "Configs.fkv");
    }
    #endregion
}
