/*
 * Empty data contract for a close-window request, carrying no members.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class CloseBrowserWindowModel
    {
        public CloseBrowserWindowModel()
        {
        }
    }
}
