/*
 * Makes the board ignore pen pressure by setting its ink settings during initialization.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Settings;
using Sytazo.Paint.Settings;

namespace BoardService {
    public class IgnorePressureBoardInitializer : IPaintBoardInitializer {
        public void Initialize(Board board) {
            board.GetSettings<InkBoardSettings>().IgnorePressure = true;
        }
    }
}
