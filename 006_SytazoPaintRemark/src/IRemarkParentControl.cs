using System.Windows;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 设置备注父控件
/// </summary>
public interface IRemarkParentControl
{
    /// <summary>
    /// 获取显示坐标 用于PPT和白板自己设置备注的时候的定位
    /// </summary>
    /// <returns></returns>
    Point GetShowPoint();

    /// <summary>
    /// 更新元素
    /// </summary>
    void OnRefresh();
}
