namespace Sytazo.Paint.ResourceStorage
{
    /// <summary>
    /// 文稿的存储模型：各页面与其资源
    /// </summary>
    public class DocumentStorageModel
    {
    }
}
