using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Subject.Physical.PhysicalGraph
{
    [SaveInfoContract("PhysicalGraph", Description = "物理线图")]
    public class PhysicalGraphSaveInfo : SaveInfo { }
}
