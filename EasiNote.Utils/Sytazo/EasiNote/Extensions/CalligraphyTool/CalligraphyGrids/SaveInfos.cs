using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.CalligraphyTool.CalligraphyGrids
{
    [SaveInfoContract("CalligraphyGrid", Description = "书法格子")]
    public class CalligraphyGridSaveInfo : SaveInfo { }
}
