/*
 * Runs each action at most once per string key, keeping every used key in a static set for the
 * life of the process.
 */
using System.Collections.Generic;

namespace Sytazo.EasiNote.Shell
{
    internal static class InvokeOnceHelper
    {
        private static readonly HashSet<string> Keys = new HashSet<string>();

        public static void InvokeOnce(string key, System.Action action)
        {
            if (Keys.Add(key))
            {
                action.Invoke();
            }
        }
    }
}
