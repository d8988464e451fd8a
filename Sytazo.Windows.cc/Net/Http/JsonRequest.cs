namespace Sytazo.Net.Http
{
    /// <summary>
    /// 以 JSON 作为请求体的请求；派生类用 <see cref="RequestAttribute"/> 标记地址，
    /// 用 [DataContract]/[DataMember] 决定 JSON 的字段名
    /// </summary>
    public abstract class JsonRequest
    {
    }
}
