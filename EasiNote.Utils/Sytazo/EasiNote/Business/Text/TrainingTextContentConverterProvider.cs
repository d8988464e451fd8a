namespace Sytazo.EasiNote.Business.Text
{
    /// <summary>
    /// 复制粘贴时文字内容的转换（培训版的文字格式）
    /// </summary>
    public class TrainingTextContentConverterProvider
    {
    }
}
