using Sytazo.Storage;

namespace Sytazo.EasiNote.Storage
{
    [SaveInfoContract("Vector3D")]
    public class Vector3DSaveInfo : SaveInfo { }
}
