/*
 * Declares an empty recognition interface and a class that implements it without members.
 */
namespace Sytazo.EasiNote.Extensions.IntelligentRecognition
{
    /// <summary>
    /// 笔迹的智能识别（图形、公式），启动时登记到容器
    /// </summary>
    public interface IIntelligentRecognitionProvider
    {
    }

    public class IntelligentRecognitionProvider : IIntelligentRecognitionProvider
    {
    }
}
