// Stand-in for the closed native face-tracking library: the face analyser and the recognition
// gallery. The analyser keeps the data path given to init and a stream state per face, which
// resetStreamAnalysis(-1) clears for every face and resetStreamAnalysis(i) for face i. The gallery
// holds descriptors of a fixed size; it starts empty, removing an index that exists shifts the
// later descriptors down and returns 1, any other index returns 0, and resetting empties it.
// There is no analysis or recognition model.
using System;
using System.Runtime.InteropServices;

namespace VisageSDK
{
    [StructLayout(LayoutKind.Sequential, Size = 1096)]
    public unsafe struct VisageFaceAnalyser
    {
        private const int MaxFaces = 16;
        private fixed byte dataPath[1024];
        private fixed int streamState[MaxFaces];

        public void init(sbyte* path)
        {
            int length = 0;
            while (length < 1023 && path[length] != 0)
                length++;
            fixed (byte* destination = dataPath)
            {
                Buffer.MemoryCopy(path, destination, 1024, length);
                destination[length] = 0;
            }
        }

        public void resetStreamAnalysis(int faceIndex)
        {
            for (int i = 0; i < MaxFaces; i++)
                if (faceIndex == -1 || faceIndex == i)
                    streamState[i] = 0;
        }

        public void clear()
        {
            this = default;
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 72)]
    public unsafe struct VisageFaceRecognition
    {
        internal const int DescriptorSize = 128;
        internal float* descriptors;
        internal int count;

        public static VisageFaceRecognition* Construct(VisageFaceRecognition* block)
        {
            *block = default;
            return block;
        }

        internal int Remove(int index)
        {
            if (index < 0 || index >= count)
                return 0;
            float* removed = descriptors + index * DescriptorSize;
            long after = (long)(count - index - 1) * DescriptorSize * sizeof(float);
            Buffer.MemoryCopy(removed + DescriptorSize, removed, after, after);
            count--;
            return 1;
        }

        internal void Reset()
        {
            Marshal.FreeHGlobal((IntPtr)descriptors);
            descriptors = null;
            count = 0;
        }
    }
}

public static unsafe partial class Module1
{
    public static void aqh(VisageSDK.VisageFaceRecognition* recognition) { recognition->Reset(); }
    public static int aqi(VisageSDK.VisageFaceRecognition* recognition) { return VisageSDK.VisageFaceRecognition.DescriptorSize; }
    public static int aqm(VisageSDK.VisageFaceRecognition* recognition) { return recognition->count; }
    public static int aqp(VisageSDK.VisageFaceRecognition* recognition, int index) { return recognition->Remove(index); }
    public static void aqs(VisageSDK.VisageFaceRecognition* recognition) { recognition->Reset(); }
}
