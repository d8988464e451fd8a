/*
 * Holds a table of hosts and their backup hosts. SetStrategy replaces the whole table and
 * GetBackupHost reads it. Host lookup ignores case.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Sytazo.Net.Http.HostBackup;
using Sytazo.Net.HttpServices.HostBackup;

namespace Sytazo.EasiNote.Business.Web.HostBackup
{
    /// <summary>
    /// 按备用策略给出主机的备用主机
    /// </summary>
    public class HostBackupHandlerDispatcher : IHostBackupDispatcher, IHttpServiceHostBackupFilter
    {
        private readonly ConcurrentDictionary<string, string> _backupHosts = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns null when the host has no entry, including after a strategy with no pairs.
        /// </summary>
        public string? GetBackupHost(string host) => _backupHosts.TryGetValue(host, out var backup) ? backup : null;

        /// <summary>
        /// 以新的策略（主机 → 备用主机）替换原来的
        /// </summary>
        public void SetStrategy(IEnumerable<KeyValuePair<string, string>> strategy)
        {
            _backupHosts.Clear();
            foreach (var pair in strategy)
            {
                // Assigning through the indexer lets a repeated host keep its last backup. Hosts
                // that differ only in case also collapse to one entry.
                _backupHosts[pair.Key] = pair.Value;
            }
        }
    }
}
