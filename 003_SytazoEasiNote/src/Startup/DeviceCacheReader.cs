/*
 * Reads a cached boolean for a device key from the startup context, stored as "DeviceCache.<key>".
 * An empty or missing value calls the caller's getRealValue, "true" in any letter case gives true,
 * and any other text gives false.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Startup
{
    internal sealed class DeviceCacheReader
    {
        private readonly IStartupContext _context;

        public DeviceCacheReader(IStartupContext context)
        {
            _context = context;
        }

        internal async Task<bool> GetAsync(string key, Func<bool> getRealValue)
        {
            // The real value is computed only on a cache miss and is not written back.
            return await ReadCacheAsync(key) ?? getRealValue();
        }

        private async Task<bool?> ReadCacheAsync(string key)
        {
            var value = await _context.ReadCacheAsync($"DeviceCache.{key}", "");
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if ("true".Equals(value, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        public static DeviceCacheReader From(IStartupContext context)
        {
            return new DeviceCacheReader(context);
        }
    }
}
