// Stand-in for the XNA storage device (Microsoft.Xna.Framework.Storage): the device is a folder
// of this machine.
namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected => true;
    }
}
