// Stand-in for the Office document converter (PPTX to enbx), an engine that cannot be had here: it has no
// element rules to register and converts nothing.
using Sytazo.IO;

namespace Sytazo.EasiNote.OfficeDocumentConverter.StartupTasks
{
    /// <summary>
    /// 启动 PPTX 转 enbx 的转换器
    /// </summary>
    public static class PptxToEnbxInitializer
    {
        /// <summary>
        /// 登记由 PPT 形状创建白板元素的规则（Shell 中）
        /// </summary>
        public static void RegisterShapeElementCreateRule() => Log.Info("[PptxToEnbx] The converter is not available here; no shape rule is registered.");

        public static void Initializer() => Log.Info("[PptxToEnbx] The converter is not available here.");
    }
}
