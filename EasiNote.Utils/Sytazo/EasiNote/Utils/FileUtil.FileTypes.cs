using System;
using System.Collections.Generic;
using System.IO;

namespace Sytazo.EasiNote.Utils;

/// <summary>
/// 文件相关的辅助方法
/// </summary>
public static partial class FileUtil
{
    /// <summary>
    /// 支持插入的图片文件扩展名
    /// </summary>
    public static IReadOnlyList<string> AllImageExts { get; } = new[] { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".tif", ".tiff", ".ico" };

    /// <summary>
    /// 是否 EasiNote 课件（.enbx、旧版 .enb）
    /// </summary>
    public static bool IsEasiNoteFile(string? fileName) => HasExtension(fileName, ".enbx") || HasExtension(fileName, ".enb");

    /// <summary>
    /// Only .pptx. The older .ppt has its own check.
    /// </summary>
    public static bool IsPptxFile(string? fileName) => HasExtension(fileName, ".pptx");

    public static bool IsPptFile(string? fileName) => HasExtension(fileName, ".ppt");

    /// <summary>
    /// Case is ignored, so "A.ENBX" matches. Null or blank names never match. Only the last
    /// extension counts, so "a.enbx.bak" does not.
    /// </summary>
    private static bool HasExtension(string? fileName, string extension) =>
        !string.IsNullOrWhiteSpace(fileName) && string.Equals(Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
}
