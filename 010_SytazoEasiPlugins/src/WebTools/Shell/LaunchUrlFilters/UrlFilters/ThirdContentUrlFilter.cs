/*
 * Fills placeholders in third-party content URLs with the user's third-party id, the account
 * resource id, a UTC timestamp and a signed ticket. A URL is handled only if it starts with http
 * after trimming and holds the timestamp and ticket placeholders plus either user-id placeholder.
 * The ticket is computed from the timestamp, the account id and a per-app secret that is derived
 * once for each app code and then cached.
 */
using System;
using System.Collections.Generic;
using Sytazo.EasiNote.Account.AccountServices;
using Sytazo.EasiNote.Account.Extra.ThirdAccount;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Utils.Encrypt;
using Sytazo.EasiNote.Web.Utils;
using Sytazo.EasiPlugins.WebTools.Models;

namespace Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters.UrlFilters;

class ThirdContentUrlFilter : ILaunchUrlFilter
{
    private const string QueryKeyUserId = "{USERID}",
        QueryKeyTimestamp = "{TIMESTAMP}",
        QueryKeyTicket = "{TICKET}",
        QueryKeySwUserId = "{SW_USER_ID}";


    /// <summary>
    /// Cache of derived client secrets, keyed by app code with ordinal comparison and shared by all
    /// instances for the life of the process.
    /// </summary>
    private static readonly IDictionary<string, string> ThirdClientSecretKeys = new Dictionary<string, string>(StringComparer.Ordinal);


    /// 与 EasiNote5 保持一致
    private const string ThirdClientSecretBuildKey = "<THIRD_CLIENT_SECRET_BUILD_KEY>";

    public string FilterKey { get; } = nameof(ThirdContentUrlFilter);

    public bool IsMatch(ExtensionUIItem uiItem, string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return false;
        }

        if (!url.Trim().StartsWith("http", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (url.Contains(QueryKeyUserId) &&
            url.Contains(QueryKeyTimestamp) &&
            url.Contains(QueryKeyTicket))
        {
            return true;
        }

        if (url.Contains(QueryKeySwUserId) &&
            url.Contains(QueryKeyTimestamp) &&
            url.Contains(QueryKeyTicket))
        {
            return true;
        }

        return false;
    }

    public LaunchUrlFilterContext Filter(ExtensionUIItem uiItem, LaunchUrlFilterContext context)
    {
        if (context.Url == null || string.IsNullOrWhiteSpace(context.Url))
        {
            return context;
        }

        /*
         * 第三方不需要 token，需要 user_id
         */

        var thirdUserId = ThirdAccountInfoFactory.Provider.GetThirdUserId();

        // The product group name takes precedence, so tools with the same group name share one app
        // code and secret; the tool key is the fallback.
        var thirdAppCode = string.IsNullOrWhiteSpace(uiItem.ProductGroupName) ? uiItem.Key : uiItem.ProductGroupName;
        var timeStamp = DateTime.UtcNow.ToTimeStamp();
        var velsatecUserIdForThird = BuildVelsatecUserIdForThird();

        var ticket = CryptoHelper.Encrypt32($"{timeStamp}{velsatecUserIdForThird}{BuildClientSecretKey(thirdAppCode)}");

        var url = context.Url;
        url = url.Replace(QueryKeyUserId, thirdUserId)
            .Replace(QueryKeyTimestamp, timeStamp.ToString())
            .Replace(QueryKeyTicket, ticket);
        // This placeholder is replaced after the others, using the same id that went into the
        // ticket.
        url = url.Replace(QueryKeySwUserId, velsatecUserIdForThird);

        context.Url = url;
        return context;
    }

    // 与 EasiNote5 保持一致
    private static string BuildClientSecretKey(string thirdAppCode)
    {
        if (ThirdClientSecretKeys.TryGetValue(thirdAppCode, out var value))
        {
            return value;
        }
        else
        {
            var secret = CryptoHelper.Encrypt32(WebRequestSignHelper.HmacSha256(thirdAppCode, ThirdClientSecretBuildKey));
            ThirdClientSecretKeys[thirdAppCode] = secret;
            return secret;
        }
    }

    private string BuildVelsatecUserIdForThird()
    {
        // A blank resource id becomes the fixed text anonymous, which then feeds both the ticket
        // and the placeholder.
        if (string.IsNullOrWhiteSpace(Sytazo.EasiNote.Account.AccountServices.AccountInfo.UserResourceId))
        {
            // 没有找到原本老师端对于匿名账号下使用第三方网站的方案。此处相当于本来的客户端没有处理好的问题。
            return "anonymous";
        }
        return Sytazo.EasiNote.Account.AccountServices.AccountInfo.UserResourceId;
    }
}
