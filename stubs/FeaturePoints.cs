// Stand-in for the closed native face-tracking library: the feature point set (FDP).
// Groups 2 to 17, points numbered 1 to the group's size; the stand-in's own sizes, group 2 first:
// 10, 10, 6, 4, 6, 4, 4, 8, 12, 6, 4, 4, 20, 4, 4, 4. A point is valid only inside those bounds.
// SetFPPos marks a point defined and detected; reset clears every point.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace VisageSDK
{
    public struct FeaturePoint
    {
        public float x, y, z;
        public byte defined, detected;
    }

    [StructLayout(LayoutKind.Sequential, Size = 368)]
    public unsafe struct FDP
    {
        internal static readonly int[] sizes = { 10, 10, 6, 4, 6, 4, 4, 8, 12, 6, 4, 4, 20, 4, 4, 4 };
        private static readonly int total = sizes.Sum();

        private FeaturePoint* points;

        public static FDP* Construct(FDP* block)
        {
            block->points = (FeaturePoint*)Marshal.AllocHGlobal(total * sizeof(FeaturePoint));
            block->Reset();
            return block;
        }

        internal static int GroupSize(int group)
        {
            return group >= 2 && group <= 17 ? sizes[group - 2] : 0;
        }

        internal FeaturePoint* Point(int group, int n)
        {
            if (n < 1 || n > GroupSize(group))
                return null;
            int offset = n - 1;
            for (int g = 2; g < group; g++)
                offset += sizes[g - 2];
            return points + offset;
        }

        internal void Reset()
        {
            new Span<FeaturePoint>(points, total).Clear();
        }

        internal void Destroy()
        {
            Marshal.FreeHGlobal((IntPtr)points);
            points = null;
        }
    }
}

public static unsafe partial class Module1
{
    public static float* aod(VisageSDK.FDP* fdp, int group, int n) { return (float*)fdp->Point(group, n); }

    public static void agr(float* source, float[] destination, int count)
    {
        Marshal.Copy((System.IntPtr)source, destination, 0, count);
    }

    public static void aoe(VisageSDK.FDP* fdp, int group, int n, float x, float y, float z)
    {
        VisageSDK.FeaturePoint* point = fdp->Point(group, n);
        if (point != null)
            *point = new VisageSDK.FeaturePoint { x = x, y = y, z = z, defined = 1, detected = 1 };
    }

    public static void aof(VisageSDK.FDP* fdp) { fdp->Reset(); }
    public static bool aog(VisageSDK.FDP* fdp, int group, int n) { VisageSDK.FeaturePoint* p = fdp->Point(group, n); return p != null && p->defined != 0; }
    public static bool aoh(VisageSDK.FDP* fdp, int group, int n) { VisageSDK.FeaturePoint* p = fdp->Point(group, n); return p != null && p->detected != 0; }
    public static bool aok(int group, int n) { return n >= 1 && n <= VisageSDK.FDP.GroupSize(group); }
    public static int aol(int group) { return VisageSDK.FDP.GroupSize(group); }
    public static void anu(VisageSDK.FDP* fdp) { fdp->Destroy(); }
}
