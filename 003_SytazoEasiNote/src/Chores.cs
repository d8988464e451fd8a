/*
 * Runs startup warm-up work on a background task while the application starts. It sets
 * process-wide environment variables and runtime switches, and registers code-page encodings and
 * an assembly resolving handler. It then touches WPF internals, theme styles, JSON, DES, file
 * helpers and the courseware database so their later first use starts warm. The database step
 * waits for the composition container and, if no user is signed in yet, for a login event.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Runtime.Loader;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using Sytazo.Composition;
using Sytazo.EasiNote.Account;
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.CoursewareStorage;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiUI.Controls;
using Sytazo.GurnetUI.Controls;
using Sytazo.IO;
using Sytazo.Windows;
using Newtonsoft.Json;

namespace Sytazo.EasiNote;

internal static class Chores
{
    public static void Run()
    {
        Log.Info($"\r\n======== Process Start （PID:{Environment.ProcessId}） ========");
        Log.Info("[CommandLineArgs] " + Environment.CommandLine);

        var assemblyResolveHelper = new AssemblyResolveHelper();

        AddEnvironmentVariable(assemblyResolveHelper);

        Environment.SetEnvironmentVariable("No_SQLiteFunctions", "1");

        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        // Resolving fires only after default probing fails, so the helper supplies assemblies the
        // default context cannot find.
        AssemblyLoadContext.Default.Resolving += assemblyResolveHelper.OnResolving;

        // AppContext switches are read by framework code when it first needs them, so they only
        // take effect if set before that code runs.
        AppContext.SetSwitch("Switch.MS.Internal.EnableWeakEventMemoryImprovements", true);
        AppContext.SetSwitch("Switch.MS.Internal.EnableCleanupSchedulingImprovements", true);

        PreheatWpf();
        PreloadThemeStyles();

        // 预热 Newtonsoft.Json 库
        JsonConvert.SerializeObject(new object());
        JsonConvert.DeserializeObject("{}");

        // 预热 DES 类
        using (var rngProvider = DES.Create())
        {
            // Only the decryptor is created, to exercise the cipher setup; nothing is encrypted or
            // decrypted.
            rngProvider.Mode = CipherMode.ECB;
            using (rngProvider.CreateDecryptor())
            {
            }
        }

        // 预热文件相关
        _ = FileUtil.AllImageExts;

        // 查询数据库
        QueryDatabase();

        // 预热显示器
        if (EN.CommandOptions.IsCloud)
        {
            _ = Sytazo.Windows.Monitor.Devices;
        }
    }

    /// <summary>
    /// 预热WPF
    /// </summary>
    private static void PreheatWpf()
    {
        // Reading these static members makes WPF initialize the types that declare them.
        _ = BaseCompatibilityPreferences.InlineDispatcherSynchronizationContextSend;
        _ = FrameworkElement.ActualHeightProperty;

        // Creating a DataSet loads System.Data before the WPF helper below is called.
        _ = new System.Data.DataSet();

        ((Action)(() =>
            {
                // The internal WPF helper is found by name through reflection and skipped if the
                // type or method is absent. It is called with the descriptor of
                // ClassWithProperty's single property.
                var isDataSetCollectionPropertyMethod =
                    Type.GetType("MS.Internal.SystemDataHelper,PresentationFramework")?.GetMethod(
                        "IsDataSetCollectionProperty",
                        BindingFlags.Static |
                        BindingFlags.NonPublic);

                if (isDataSetCollectionPropertyMethod != null)
                {
                    object[] args =
                    {
                        System.ComponentModel.TypeDescriptor.GetProperties(new ClassWithProperty())[0]
                    };
                    isDataSetCollectionPropertyMethod.Invoke(null, args);
                }
            }
        ))();
        // The shared BAML schema context is read through a non-public static property and asked
        // for a known type by a name that matches no type. These lookups have no null checks, so
        // if a member is absent the exception ends Run and the later warm-up steps do not run.
        var bamlSharedSchemaContextProperty =
            typeof(XamlReader).GetProperty("BamlSharedSchemaContext", BindingFlags.Static | BindingFlags.NonPublic);

        var context = bamlSharedSchemaContextProperty.GetValue(null);
        var method = context.GetType().GetMethod("CreateKnownBamlType",
            BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(bool), typeof(bool), },
            null);
        method.Invoke(context,
            new object[]
            {
                "NOT_EXISTS",
                false,
                false,
            });
    }

    /// <summary>
    /// Supplies the single property descriptor needed for the reflected helper call.
    /// </summary>
    public class ClassWithProperty
    {
        public int Property { get; set; } = 0;
    }

    /// <summary>
    /// 预加载皮肤样式
    /// </summary>
    private static void PreloadThemeStyles()
    {
        // Runs as a continuation once app resources finish loading. TryFindResource with a type
        // key looks up each control's implicit style, so the styles are fetched before the
        // controls need them.
        AppResourceHelper.LoadedResourceTask.ContinueWith(_ =>
        {
            Application.Current.TryFindResource(typeof(ContextMenu));
            Application.Current.TryFindResource(typeof(Separator));
            Application.Current.TryFindResource(typeof(MenuItem));
            Application.Current.TryFindResource(typeof(Menu));
            Application.Current.TryFindResource(typeof(TextBlock));
            Application.Current.TryFindResource(typeof(System.Windows.Controls.Button));
            Application.Current.TryFindResource(typeof(ItemsControl));
            Application.Current.TryFindResource(typeof(ListBox));
            Application.Current.TryFindResource(typeof(TextBox));
            Application.Current.TryFindResource(typeof(ContentControl));
            Application.Current.TryFindResource(typeof(ScrollBar));
            Application.Current.TryFindResource(typeof(System.Windows.Controls.Primitives.ToggleButton));
            Application.Current.TryFindResource(typeof(ScrollViewer));
            Application.Current.TryFindResource(typeof(UserControl));
            Application.Current.TryFindResource(typeof(Window));
            Application.Current.TryFindResource(typeof(EasiToolTip));
            Application.Current.TryFindResource(typeof(IconButton));
            Application.Current.TryFindResource(typeof(ImageButton));
            Application.Current.TryFindResource(typeof(Sytazo.GurnetUI.Controls.ToggleButton));
            Application.Current.TryFindResource(typeof(Sytazo.GurnetUI.Controls.RadioButton));
            Application.Current.TryFindResource(typeof(ImageToggleButton));
            Application.Current.TryFindResource(typeof(IconToggleButton));
            Application.Current.TryFindResource(typeof(ImageRadioButton));
            Application.Current.TryFindResource(typeof(IconRadioButton));
            Application.Current.TryFindResource(typeof(ShadowContainer));
        });
    }

    private static void AddEnvironmentVariable(AssemblyResolveHelper assemblyResolveHelper)
    {
        // On a 64-bit OS the x86 variable is set, otherwise the plain one; either way it gets the
        // runtime root folder reported by the resolver helper.
        var environmentName = Environment.Is64BitOperatingSystem ? "DOTNET_ROOT(x86)" : "DOTNET_ROOT";
        var value = assemblyResolveHelper.DotNetRuntimeRootFolderPath;

        Environment.SetEnvironmentVariable(environmentName, value);
    }

    /// <summary>
    /// 查询数据库
    /// </summary>
    private static async Task QueryDatabase()
    {
        // The container may still be null when this runs on the startup task, so it is checked
        // again every 200 ms.
        var container = Sytazo.Composition.Container.Current;
        while (container == null)
        {
            await Task.Delay(200);
            container = Sytazo.Composition.Container.Current;
        }
        var accountServiceWrapper = await container.GetAsync<IAccountServiceWrapper>();
        // If the user is already signed in, the query starts at once; otherwise it waits for the
        // login event.
        if (accountServiceWrapper.IsAuth)
        {
            _ = QureyDatabaseWhenLogined();
        }
        else
        {
            accountServiceWrapper.UserLogined += Account_UserLogined;
        }
    }

    private static async Task QureyDatabaseWhenLogined()
    {
        try
        {
            var coursewareDbReader = await Container.Current.GetAsync<ICoursewareCache>();
            // The lookup uses a key that matches no entry and ignores the result; any exception is
            // swallowed.
            coursewareDbReader.GetCoursewareEntry("NOT_EXISTS");
        }
        catch
        {
            // ignore
        }
    }

    /// <summary>
    /// 在用户登录后预热数据库
    /// </summary>
    private static void Account_UserLogined(object sender, LoginEventArgs e)
    {
        (EN.Account).UserLogined -= Account_UserLogined;
        _ = QureyDatabaseWhenLogined();
    }
}
