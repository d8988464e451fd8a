/*
 * Converts elements to save infos and back through two static tables filled by Register: one keyed
 * by element type for saving, one keyed by save-info type for loading. Lookups use the exact
 * GetType(), so a subclass of a registered type gets null unless it is registered itself. Both
 * directions also pass through CommonElementSaveInfoProvider for state that every element shares.
 * Registration has to happen before the first save or load.
 */
using System;
using System.Collections.Generic;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.ResourceStorage
{
    /// <summary>
    /// 能保存自身的元素类型（由程序在设置存储时登记）与其存储信息之间的转换
    /// </summary>
    public static class ElementStorage
    {
        private static readonly Dictionary<Type, Func<Element, ElementSaveInfo>> Savers = new Dictionary<Type, Func<Element, ElementSaveInfo>>();

        private static readonly Dictionary<Type, Func<ElementSaveInfo, Element>> Loaders = new Dictionary<Type, Func<ElementSaveInfo, Element>>();

        /// <summary>
        /// 登记 <typeparamref name="TElement"/> 以 <typeparamref name="TSaveInfo"/> 保存和恢复
        /// </summary>
        public static void Register<TElement, TSaveInfo>(Func<TElement, TSaveInfo> getSaveInfo, Action<TElement, TSaveInfo> setSaveInfo)
            where TElement : Element, new() where TSaveInfo : ElementSaveInfo
        {
            Savers[typeof(TElement)] = element => getSaveInfo((TElement)element);
            Loaders[typeof(TSaveInfo)] = saveInfo =>
            {
                var element = new TElement();
                // Common state goes on first, so the type-specific setter runs last and sees
                // position and size already in place.
                CommonElementSaveInfoProvider.SetCommonElementSaveInfo(saveInfo, element);
                setSaveInfo(element, (TSaveInfo)saveInfo);
                return element;
            };
        }

        /// <summary>
        /// <paramref name="element"/> 的存储信息（带位置、大小等共有状态）；类型没有登记时为 null
        /// </summary>
        public static ElementSaveInfo? GetSaveInfo(Element element)
        {
            if (!Savers.TryGetValue(element.GetType(), out var getSaveInfo)) return null;
            var saveInfo = getSaveInfo(element);
            // Runs after the registered getter, so common fields written here win over anything
            // the getter set on them.
            CommonElementSaveInfoProvider.GetCommonElementSaveInfo(saveInfo, element);
            return saveInfo;
        }

        /// <summary>
        /// 由存储信息创建的元素；存储信息的类型没有登记时为 null
        /// </summary>
        public static Element? CreateElement(ElementSaveInfo saveInfo) =>
            Loaders.TryGetValue(saveInfo.GetType(), out var createElement) ? createElement(saveInfo) : null;
    }
}
