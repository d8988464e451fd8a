/*
 * Three activation states; NotActivated is zero, the default value.
 */
namespace EasiNote.RemoteObject.Auth
{
    /// <summary>
    /// 软件激活授权的结果
    /// </summary>
    public enum ActivationResult
    {
        NotActivated,
        Activated,
        Expired,
    }
}
