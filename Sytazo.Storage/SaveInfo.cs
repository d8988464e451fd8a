namespace Sytazo.Storage
{
    /// <summary>
    /// 存储信息的基类：带 <see cref="SaveInfoContractAttribute"/> 的子类以契约名写入文件，
    /// 其带 <see cref="SaveInfoMemberAttribute"/> 的属性以成员名写入
    /// </summary>
    public abstract class SaveInfo
    {
    }
}
