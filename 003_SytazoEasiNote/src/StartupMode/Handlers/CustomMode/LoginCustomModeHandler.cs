/*
 * On the Login custom startup mode, signs in with the options' UserToken through the cloud login
 * provider, returning that task instead of StartupModeContext.Continue.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Account.Auth.Login;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode Login：用命令行传入的令牌登录
    /// </summary>
    internal class LoginCustomModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("Login"))
            {
                return LoginAsync(options);
            }

            return StartupModeContext.Continue;
        }

        private static async Task<bool> LoginAsync(Options options)
        {
            await AccountLoginFactory.CloudLoginProvider.LoginWithToken(options.UserToken).ConfigureAwait(false);
            // Reached only once the token login completes; if the login faults, the returned task
            // faults instead.
            return true;
        }
    }
}
