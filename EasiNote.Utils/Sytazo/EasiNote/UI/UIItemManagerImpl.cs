using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// 主界面入口的登记。容器每次获取都创建一个，所以入口记在所有实例共用的列表中
    /// </summary>
    public class UIItemManagerImpl : IUIItemManager
    {
        /// <summary>
        /// Static, because the container creates a new instance each time. Every access takes the
        /// lock on this list.
        /// </summary>
        private static readonly List<(Func<object?, UIItem> Factory, UIItemAttribute Attribute)> Items = new();

        public void Append(Func<object?, UIItem> factory, UIItemAttribute attribute)
        {
            lock (Items)
            {
                Items.Add((factory, attribute));
            }
        }

        public void FindFrom(Assembly[] assemblies)
        {
            // Distinct stops an assembly passed twice from adding its items twice. Only concrete
            // UIItem types with a public parameterless constructor qualify.
            var types = assemblies.Distinct()
                .SelectMany(GetLoadableTypes)
                .Where(t => !t.IsAbstract && typeof(UIItem).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in types)
            {
                // One entry per attribute, so a type marked for two places appears in both. A
                // second FindFrom on the same assembly adds its items again.
                foreach (var attribute in type.GetCustomAttributes<UIItemAttribute>(false))
                {
                    Append(_ => (UIItem) Activator.CreateInstance(type)!, attribute);
                }
            }
        }

        public IReadOnlyList<UIItem> GetItems(IReadOnlyCollection<string> purposes, object? owner)
        {
            lock (Items)
            {
                // Factories run while the list is being enumerated, so a factory must not call
                // Append. Each call creates new items. Equal SortHint values keep registration
                // order.
                return Items.Where(i => purposes.Contains(i.Attribute.Purpose))
                    .Select(i => i.Factory(owner))
                    .OrderBy(item => item.SortHint)
                    .ToList();
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Keeps the types that did load. Failed entries are null in Types and are dropped
                // by OfType.
                return e.Types.OfType<Type>();
            }
        }
    }
}
