/*
 * Turns command-line arguments into typed startup options kept in one string-keyed dictionary.
 * Parse reads the arguments from left to right. An argument starting with "--" or "-" selects the
 * matching entry in PrecompiledOptions, and each bare argument after it goes to that entry's value
 * action. Bare arguments that come before any option are stored under positional keys "0", "1" and
 * so on. The property setters write under their own property name through CallerMemberName, and
 * the getters read those keys back, returning false or "" when a key is missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Sytazo.Configurations;
using Sytazo.EasiNote.Framework;

namespace Sytazo.EasiNote
{
    public class StartupOptions
    {
        /// <summary>
        ///     --iwb 启动服务
        /// </summary>
        public bool IsIwb
        {
            get => GetBoolean();
            private set => SetValue(value);
        }

        public bool IsStartedByCloud
        {
            get => GetBoolean();
            private set => SetValue(value);
        }

        /// <summary>
        ///     --file 额外打开的文件
        /// </summary>
        public string FileToOpen
        {
            // A first positional argument ending in ".enb" or ".enbx" (case-sensitive) takes
            // precedence over --file: {"a.enbx", "--file", "b.enb"} returns "a.enbx". Without one,
            // the --file value is returned, or "" if there is none.
            get => GetIndexedValue(0, p => p.EndsWith(".enb") || p.EndsWith(".enbx"))
                ?? GetString();
            private set => SetValue(value);
        }

        /// <summary>
        /// Returns null rather than "" when the positional entry is absent, empty or rejected by
        /// match, so the caller can fall back with ??.
        /// </summary>
        private ConfigurationString? GetIndexedValue(int index, Func<string, bool> match)
        {
            if (_parsedArgs.TryGetValue(index.ToString(CultureInfo.InvariantCulture), out var v))
            {
                var s = v?.ToString() ?? "";
                if (!string.IsNullOrEmpty(s) && match(s))
                {
                    return s;
                }
            }

            return null;
        }

        private bool GetBoolean([CallerMemberName] string key = null)
        {
            if (_parsedArgs.TryGetValue(key!, out var v))
            {
                // Accepts a boxed true or the string "True" that SetValue(bool) writes; "False"
                // and anything else read as false.
                return true.Equals(v) || bool.TrueString.Equals(v);
            }

            return false;
        }

        private void SetValue(bool value, [CallerMemberName] string key = null)
        {
            _parsedArgs[key!] = value.ToString(CultureInfo.InvariantCulture);
        }

        private ConfigurationString? GetString([CallerMemberName] string key = null)
        {
            // A missing key and a null value both give "", so string properties never read as
            // null.
            return _parsedArgs.TryGetValue(key!, out var v) ? v?.ToString() ?? "" : "";
        }

        private void SetValue(ConfigurationString? value, [CallerMemberName] string key = null)
        {
            _parsedArgs[key!] = value;
        }

        public static StartupOptions Parse(string[] args)
        {
            var options = new StartupOptions();

            if (args.Length == 0)
            {
                return options;
            }

            var index = 0;

            // Takes the bare arguments that come before the first option. Once an option is seen,
            // commandItem is replaced and never points back here. Example: {"a.enb", "b.enb",
            // "--iwb"} stores "0"="a.enb" and "1"="b.enb".
            var commandItem = new PrecompiledOptionItem<StartupOptions>(appendValue: (o, value) =>
            {
                o._parsedArgs[index++.ToString(CultureInfo.InvariantCulture)] = value;
            });
            foreach (var arg in args)
            {
                if (arg.StartsWith("--"))
                {
                    // An unknown "--name" yields the empty default item here, whose actions are null, so
                    // it is skipped.
                    commandItem = PrecompiledOptions.FirstOrDefault(
                        x => arg.Equals(x.LongName, StringComparison.InvariantCultureIgnoreCase));
                    // Only the long form runs WhenFound. So "--cloud" alone sets IsStartedByCloud,
                    // but "-c" alone does not; "-c true" sets it through AppendValue.
                    commandItem.WhenFound?.Invoke(options);
                }
                else if (arg.StartsWith("-"))
                {
                    // A short name, matched ignoring case, only selects the option for the values
                    // that follow; it invokes nothing itself.
                    commandItem = PrecompiledOptions.FirstOrDefault(
                        x => arg.Equals(x.ShortName, StringComparison.InvariantCultureIgnoreCase));
                }
                else
                {
                    // After an unknown "-x" the empty default item has no AppendValue, so the value is ignored.
                    // Repeated values for one option overwrite each other, so the last one wins.
                    commandItem.AppendValue?.Invoke(options, arg);
                }
            }

            return options;
        }

        /// <summary>
        /// WhenFound runs on the long name, and AppendValue runs for each bare argument that
        /// follows it. "--file" has no WhenFound, so it takes effect only through its value.
        /// </summary>
        private static readonly List<PrecompiledOptionItem<StartupOptions>> PrecompiledOptions =
            new()
            {
                new PrecompiledOptionItem<StartupOptions>(longName: "--iwb", whenFound: o => o.IsIwb = true,
                    appendValue: (o, value) => o.IsIwb = AsBoolean(value)),
                new PrecompiledOptionItem<StartupOptions>("-c", "--cloud", whenFound: o => o.IsStartedByCloud = true,
                    appendValue: (o, value) => o.IsStartedByCloud = AsBoolean(value)),
                new PrecompiledOptionItem<StartupOptions>("-f", "--file",
                    appendValue: (o, value) => o.FileToOpen = value),
            };

        private readonly Dictionary<string, object> _parsedArgs = new();

        private static bool AsBoolean(string value)
        {
            // Only "true" in any letter case gives true. For example, "--iwb 1" ends with IsIwb
            // false, because WhenFound sets true and then AppendValue overwrites it.
            return value.Equals("true", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
