// Stand-in for the Bravalio courseware platform, which cannot be had here: the request to open a Bravalio
// courseware is logged and nothing is opened.
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.CustomStartup
{
    /// <summary>
    /// 以编辑或授课打开 Bravalio 平台的课件
    /// </summary>
    public class BravalioEditingStartupProvider
    {
        private readonly AppMode _mode;
        private readonly string? _coursewareId;

        public BravalioEditingStartupProvider(AppMode mode, string? coursewareId, string? userToken)
        {
            _mode = mode;
            _coursewareId = coursewareId;
        }

        public void Start() => Log.Info($"[Bravalio] The platform is not available here; courseware {_coursewareId} is not opened in {_mode}.");
    }
}
