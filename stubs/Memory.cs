// Stand-in for the closed native face-tracking library: its memory entry points.
// Every native block of the stand-in lives in the unmanaged heap of Marshal.AllocHGlobal, so the
// wrapper may free with Module1.delete or NativeMethods.Delete what it took with AllocHGlobal, and
// the other way round. The byte count given to a release is not needed by that heap.
using System.Runtime.InteropServices;

public static unsafe partial class Module1
{
    public static void* @new(int size)
    {
        return (void*)Marshal.AllocHGlobal(size);
    }

    public static void delete(void* block, int size)
    {
        Marshal.FreeHGlobal((System.IntPtr)block);
    }
}

namespace VisageSDK
{
    public static unsafe class NativeMethods
    {
        public static void* New(int size)
        {
            return Module1.@new(size);
        }

        public static void Delete(void* block, int size)
        {
            Module1.delete(block, size);
        }
    }
}
