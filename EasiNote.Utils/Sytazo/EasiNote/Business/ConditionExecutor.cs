namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 每个用户只执行一次的动作（如提示绑定手机号），执行过的记在用户配置的 "Conditional.动作" 中
    /// </summary>
    public interface IConditionExecutor
    {
        /// <summary>
        /// 忘掉当前用户执行过 <paramref name="actionId"/>，下次会再执行
        /// </summary>
        void ResetUser(string actionId);
    }

    public class ConditionExecutor : IConditionExecutor
    {
        public void ResetUser(string actionId) => EN.UserConfigs.Default["Conditional." + actionId] = null!;
    }

    /// <summary>
    /// 用户是否要绑定手机号
    /// </summary>
    public static class PhoneBindingHelper
    {
        /// <summary>
        /// 登录的用户没有手机号时要绑定
        /// </summary>
        public static bool NeedBindingPhone(string? accountId, string? phoneNumber) =>
            !string.IsNullOrEmpty(accountId) && string.IsNullOrEmpty(phoneNumber);
    }
}
