/*
 * Gives StorageStartup four static properties, each returning the assembly that holds one named
 * type, found through typeof(...).Assembly.
 */
namespace Sytazo.EasiNote.Tasks
{
    internal sealed partial class StorageStartup
    {
        /// <summary>
        /// These are expression-bodied getters, so the lookup runs on every read rather than being
        /// stored in a field.
        /// </summary>
        private static System.Reflection.Assembly ExtensionsAssembly => typeof(Sytazo.EasiNote.Extensions.Utils.EasiNoteExtensionEmptyClass).Assembly;
        private static System.Reflection.Assembly BusinessAssembly => typeof(Sytazo.EasiNote.Business.Storage.ExtraInfo.CoursewareSourceTraceSaveInfo).Assembly;
        private static System.Reflection.Assembly ApiAssembly => typeof(EN).Assembly;
        private static System.Reflection.Assembly ActivityAssembly => typeof(Sytazo.EasiNote.Activity.ActivityStartup).Assembly;
    }
}
