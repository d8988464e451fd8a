namespace Sytazo.EasiNote.Foundation.UserPath
{
    /// <summary>
    /// 当前用户的数据文件夹
    /// </summary>
    public interface IENUserPath
    {
    }
}
