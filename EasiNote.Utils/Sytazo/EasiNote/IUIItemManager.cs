using System;
using System.Collections.Generic;
using System.Reflection;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 管理主界面的入口，程序在启动时登记到容器
    /// </summary>
    public interface IUIItemManager
    {
        /// <summary>
        /// 添加一个放在 <paramref name="attribute"/> 所说位置的入口；界面需要入口时以其所有者调用 <paramref name="factory"/>
        /// </summary>
        void Append(Func<object?, UIItem> factory, UIItemAttribute attribute);

        /// <summary>
        /// 添加这些程序集中带 <see cref="UIItemAttribute"/> 的 <see cref="UIItem"/> 类型的入口
        /// </summary>
        void FindFrom(Assembly[] assemblies);

        /// <summary>
        /// 放在这些位置的入口，以 <paramref name="owner"/> 创建，按 <see cref="UIItem.SortHint"/> 排序
        /// </summary>
        IReadOnlyList<UIItem> GetItems(IReadOnlyCollection<string> purposes, object? owner);
    }
}
