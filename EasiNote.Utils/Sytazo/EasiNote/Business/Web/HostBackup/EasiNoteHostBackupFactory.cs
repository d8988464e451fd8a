/*
 * Reads a table of hosts and their backup hosts from app configuration, parses it into pairs and
 * hands the pairs to the dispatcher, which replaces its whole table with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytazo.EasiNote.Web.HostBackup;

namespace Sytazo.EasiNote.Business.Web.HostBackup
{
    /// <summary>
    /// 主机的备用策略
    /// </summary>
    public static class EasiNoteHostBackupFactory
    {
        /// <summary>
        /// 从配置 "HostBackup.Strategy"（"主机=备用主机;…"）读取策略，交给网络请求的备用分派
        /// </summary>
        public static void FetchBackupStrategy()
        {
            // Returns at once when the registered dispatcher is null or of another type, since
            // only this type has SetStrategy.
            if (HttpRequestHostBackupFactory.EasiNoteHostBackupDispatcher is not HostBackupHandlerDispatcher dispatcher)
            {
                return;
            }

            // A missing key becomes "", which parses to no pairs and so empties the dispatcher's
            // table.
            var text = EN.AppConfigs.Default["HostBackup.Strategy"] ?? string.Empty;
            dispatcher.SetStrategy(Parse(text));
        }

        /// <summary>
        /// Example: " a=b; c ; =d;e=f=g " yields (a,b) and (e,f=g). "c" has no '=', "=d" has an
        /// empty host, and the limit of 2 keeps later '=' signs in the value.
        /// </summary>
        internal static IEnumerable<KeyValuePair<string, string>> Parse(string text) =>
            text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(entry => entry.Split('=', 2, StringSplitOptions.TrimEntries))
                .Where(parts => parts.Length == 2 && parts[0].Length > 0 && parts[1].Length > 0)
                .Select(parts => new KeyValuePair<string, string>(parts[0], parts[1]));
    }
}
