/*
 * Builds per-name, per-key upload cache folders under the app temp folder and creates them on
 * request.
 */
using System.IO;
using Sytazo.EasiNote;

namespace EasiNote.Utils;

/// <summary>
/// 上传前的本地缓存文件夹：临时文件夹下 Upload/名称/键
/// </summary>
public class UploadPathManager
{
    private readonly string _name;

    public UploadPathManager(string name)
    {
        _name = name;
    }

    /// <summary>
    /// 获取（并创建）<paramref name="key"/> 的缓存文件夹
    /// </summary>
    public string GetCacheFolder(string key)
    {
        var folder = Path.Combine(EN.Path.TempFolder, "Upload", _name, key);
        // CreateDirectory does nothing when the folder already exists, so repeated calls return
        // the same existing path.
        Directory.CreateDirectory(folder);
        return folder;
    }
}
