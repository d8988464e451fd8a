using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Calnelio.Live.Api;

[EditorBrowsable(EditorBrowsableState.Never)]
[GeneratedCode("dotnetCampus.Ipc.Analyzers", "2.0.0-alpha434+842408d47b3e106bede242e3392977de737d74e9")]
static class ModuleInitializer
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Initialize()
    {
    }
}
