#nullable enable

namespace BoardService
{
    /// <summary>
    /// 接口返回的 JSON：{"Data": ...}
    /// </summary>
    public class ResponseJsonObj<T>
    {
        public ResponseJsonObj(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }

    /// <summary>
    /// 接口返回的 JSON，Data 可以为 null：{"Data": null}
    /// </summary>
    public class NullableResponseJsonObj<T> where T : class
    {
        public NullableResponseJsonObj(T? data)
        {
            Data = data;
        }

        public T? Data { get; }
    }
}
