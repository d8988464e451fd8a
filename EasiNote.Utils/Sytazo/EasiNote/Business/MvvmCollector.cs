/*
 * A fixed list of two view-model types in the given order. It is built once, when the class is
 * first used.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 业务层的视图模型类型，交给 <see cref="Sytazo.Escort.ViewModelProvider"/>
    /// </summary>
    public static class MvvmCollector
    {
        public static IReadOnlyList<Type> ViewModels { get; } = new[]
        {
            typeof(ClientUserProfileViewModel),
            typeof(CloudUserProfileViewModel),
        };
    }
}
