namespace Sytazo.EasiPlugins.Models;

/// <summary>
///     拥有版本号的对象
/// </summary>
public interface IVersionalPackage
{
    /// <summary>
    ///     版本号
    /// </summary>
    string Version { get; set; }
}
