// Stand-in for the closed native face-tracking library: its version string.
using System.Runtime.InteropServices;

namespace VisageSDK
{
    public static unsafe class VisageSDKVFVersion
    {
        // A zero-terminated 8-bit copy that lives as long as the process, like a native constant.
        private static readonly System.IntPtr version = Marshal.StringToHGlobalAnsi("0.1.0-stand-in");

        public static byte* get()
        {
            return (byte*)version;
        }
    }
}
