namespace Sytazo.Documents
{
    /// <summary>
    /// 可以指定 Id 的对象（如页面）：由创建它的一方给它一个已知的 Id，之后按 Id 找到它
    /// </summary>
    public interface IIdDefinition
    {
        void SetId(string id);
    }
}
