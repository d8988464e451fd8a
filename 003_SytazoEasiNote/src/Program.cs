/*
 * Entry point that starts the warm-up chores in the background, builds options from the command
 * line, and stores them globally. It then hands control to either the shell program or the cloud
 * program. Each branch records its own multicore JIT profile in the temp folder.
 */
using System;
using System.IO;
using System.Runtime;
using System.Threading.Tasks;
using Sytazo.ComponentModel;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Shell;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote;

public class Program
{

    [STAThread]
    public static int Main(string[] args)
    {
        DebuggingProperties.SetIsDebug(false);
        Task.Run(Chores.Run);
        Options options;
        // && binds tighter than ||, so cloud options are chosen for no arguments, or for exactly
        // --StartupSession plus one value. For example, "--StartupSession abc" passes abc, and an
        // empty command line passes null.
        if (args.Length == 0 || args.Length == 2 && string.Equals(args[0], "--StartupSession", StringComparison.Ordinal))
        {
            options = OptionBuilder.BuildStandardCloudOptions( args.Length == 2 ? args[1] : null);
        }
        else
        {
            options = OptionBuilder.Build(args);
        }

        EN.ENStaticInfoHelper.SetCommandOptions(options);

        ProfileOptimization.SetProfileRoot(Path.GetTempPath());
        if (options.IsShell)
        {
            ProfileOptimization.StartProfile("Shell.Profile");
            return global::Sytazo.EasiNote.Shell.Program.Main(args);
        }
        else
        {
            ProfileOptimization.StartProfile("Cloud.Profile");
            return global::Sytazo.EasiNote.Cloud.Program.Main(args);
        }
    }
}
