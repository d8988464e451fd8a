// Stand-in for the sign-in service, which cannot be had here: no cached or token sign-in succeeds, so the program
// stays signed out.
using System.Threading.Tasks;
using Sytazo.EasiNote.Account.Auth.Authenticators;
using Sytazo.IO;

namespace Sytazo.EasiNote.Account.Auth.Login
{
    /// <summary>
    /// 登录：用缓存的凭据或命令行传入的令牌
    /// </summary>
    public interface ILoginProvider
    {
        Task LoginWithCache(ICacheAuthenticator authenticator);

        Task LoginWithToken(string? userToken);
    }

    public static class AccountLoginFactory
    {
        public static ILoginProvider CloudLoginProvider { get; } = new SignedOutLoginProvider();

        public static ILoginProvider ShellLoginProvider { get; } = new SignedOutLoginProvider();

        private sealed class SignedOutLoginProvider : ILoginProvider
        {
            public Task LoginWithCache(ICacheAuthenticator authenticator)
            {
                Log.Info("[Login] The sign-in service is not available here; the cached sign-in is skipped.");
                return Task.CompletedTask;
            }

            public Task LoginWithToken(string? userToken)
            {
                Log.Info("[Login] The sign-in service is not available here; the token sign-in is skipped.");
                return Task.CompletedTask;
            }
        }
    }
}
