// Stand-in for the closed native face-tracking library: the tracker and its per-face data.
// track finds the faces of the frame as FaceFinder does (Faces.cs), within the configuration's
// MinFaceScale/MaxFaceScale: face i fills FaceData i with status 1, the other FaceData get 0.
// After stop() every status is 0 until reset(). The inter-pupillary distance is kept as set.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VisageSDK
{
    [StructLayout(LayoutKind.Sequential, Size = 344)]
    public unsafe struct FaceData
    {
        public float hasMask;

        public static FaceData* Construct(FaceData* block)
        {
            *block = default;
            return block;
        }
    }

    public unsafe struct VisageTracker
    {
        private VisageConfiguration configuration;
        private float ipd;
        private int stopped;

        public VisageTracker()
        {
            configuration = new VisageConfiguration();
            ipd = 6.5f;
        }

        public void setTrackerConfiguration(VisageConfiguration* config) { configuration = *config; }
        public VisageConfiguration getTrackerConfiguration() { return configuration; }
        public void stop() { stopped = 1; }
        public void reset() { stopped = 0; }
        public float getIPD() { return ipd; }
        public void setIPD(float value) { ipd = value; }

        public void track(byte* pixels, int width, int height, int nChannels, FaceData** faceData, int* statuses, int count)
        {
            List<Face> faces = stopped != 0 ? new List<Face>()
                : FaceFinder.Find(pixels, width, height, nChannels, configuration.minFaceScale, configuration.maxFaceScale, count);
            for (int i = 0; i < count; i++)
            {
                statuses[i] = i < faces.Count ? 1 : 0;
                if (i < faces.Count)
                    faceData[i]->hasMask = faces[i].hasMask;
            }
        }
    }
}

public static unsafe partial class Module1
{
    public static void anr(VisageSDK.FaceData* faceData)
    {
        *faceData = default;
    }
}
