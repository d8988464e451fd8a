/*
 * Holds optional pen, background and window settings for SetConfig. The nullable value types let a
 * setting be left unset instead of defaulting to zero or false.
 */
namespace BoardService {

    public class ConfigObj {

        public double? PenThickness { get; set; }

        public string PenColor { get; set; }

        public string Background { get; set; }
        
        public string BackgroundImage { get; set; }

        public bool? UseInkRecognization { get; set; }

        public bool? TopMost { get; set; }

        public string TakeImageBackgroundColor { get; set; }

        public bool? NoActivate { get; set; }
    }
}
