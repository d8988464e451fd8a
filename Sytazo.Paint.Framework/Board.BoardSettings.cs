using Sytazo.Paint.Framework.Settings;

namespace Sytazo.Paint.Framework
{
    public partial class Board
    {
        /// <summary>
        /// 画板的全部设置
        /// </summary>
        public BoardSettingsCollection BoardSettings => _settings;
    }
}
