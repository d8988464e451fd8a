/*
 * Parser interceptor offered as one shared Default instance. The implicit public constructor still
 * allows others.
 */
using Sytazo.Storage;

namespace Sytazo.EasiNote.CoursewareLoaders
{
    /// <summary>
    /// 读取课件时查找存储模型所引用的资源
    /// </summary>
    public class StorageModelReferenceResourceSearcher : ISaveInfoParserInterceptor
    {
        public static StorageModelReferenceResourceSearcher Default { get; } = new StorageModelReferenceResourceSearcher();
    }
}
