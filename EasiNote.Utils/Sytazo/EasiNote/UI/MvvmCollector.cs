using System;
using System.Collections.Generic;

namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// 界面层使用视图模型的视图类型，交给 <see cref="Sytazo.Escort.ViewModelProvider"/>
    /// </summary>
    public static class MvvmCollector
    {
        /// <summary>
        /// Empty, so no view types are handed over.
        /// </summary>
        public static IReadOnlyList<Type> Views { get; } = Array.Empty<Type>();
    }
}
