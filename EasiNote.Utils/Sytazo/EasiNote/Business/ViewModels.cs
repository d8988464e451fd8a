/*
 * Three empty classes, each implementing one profile or shape view-model interface, with no
 * members of their own.
 */
using Sytazo.EasiNote.Business.Interface;

namespace Sytazo.EasiNote.Business
{
    public class ClientUserProfileViewModel : IClientUserProfileViewModel
    {
    }

    public class CloudUserProfileViewModel : ICloudUserProfileViewModel
    {
    }

    public class UserShapeViewModel : IUserShapeViewModel
    {
    }
}
