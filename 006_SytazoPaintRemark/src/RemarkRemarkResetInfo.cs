using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 重置备注时记录的相关属性
/// </summary>
public class RemarkRemarkResetInfo
{
    /// <summary>
    /// 备注位置
    /// </summary>
    public Point Point { get; set; }

    /// <summary>
    /// 备注变换
    /// </summary>
    public Matrix Transform { get; set; }
}
