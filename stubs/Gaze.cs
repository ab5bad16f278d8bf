// Stand-in for the closed native face-tracking library: gaze samples, their repository and the
// gaze tracker. A repository is a growing array of samples; first/last are the index of its
// first/last sample, -1 when it is empty. Online calibration collects each added point as a sample
// (index counting up from 0, x, y) and finalizing marks the tracker calibrated; offline
// calibration takes a repository's samples as the calibration. GetGazeEstimations copies the
// calibration samples into the repository it is given and returns their count, 0 while not
// calibrated. There is no eye model: the samples are the estimations.
using System;
using System.Runtime.InteropServices;

namespace VisageSDK
{
    public struct ScreenSpaceGazeData
    {
        public int index;
        public float x;
        public float y;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct ScreenSpaceGazeRepository
    {
        // One block: the sample count, then the samples.
        private int* block;

        internal int Count => block == null ? 0 : *block;

        internal ScreenSpaceGazeData* At(int i) => (ScreenSpaceGazeData*)(block + 1) + i;

        internal void Append(ScreenSpaceGazeData data)
        {
            int count = Count;
            block = (int*)Marshal.ReAllocHGlobal((IntPtr)block, 4 + (count + 1) * sizeof(ScreenSpaceGazeData));
            *block = count + 1;
            *At(count) = data;
        }

        internal void Clear()
        {
            Marshal.FreeHGlobal((IntPtr)block);
            block = null;
        }

        public static ScreenSpaceGazeRepository* Construct(ScreenSpaceGazeRepository* memory)
        {
            memory->block = null;
            return memory;
        }

        public static void Destroy(ScreenSpaceGazeRepository* repository)
        {
            repository->Clear();
        }
    }

    public unsafe struct VisageGazeTracker
    {
        // The tracker part stands first, so a VisageGazeTracker* is also a VisageTracker*.
        private VisageTracker tracker;
        private ScreenSpaceGazeRepository calibration;
        private int calibrated;

        public VisageGazeTracker()
        {
            tracker = new VisageTracker();
        }

        /// <summary>Releases the gaze part only; the tracker part is the tracker's own.</summary>
        public static void Destroy(VisageGazeTracker* gaze)
        {
            gaze->calibration.Clear();
            gaze->calibrated = 0;
        }

        public static void InitOnlineGazeCalibration(VisageGazeTracker* gaze)
        {
            Destroy(gaze);
        }

        public static void AddGazeCalibrationPoint(VisageGazeTracker* gaze, float x, float y)
        {
            gaze->calibration.Append(new ScreenSpaceGazeData { index = gaze->calibration.Count, x = x, y = y });
        }

        public static void FinalizeOnlineGazeCalibration(VisageGazeTracker* gaze)
        {
            gaze->calibrated = 1;
        }

        public static void InitOfflineGazeCalibration(VisageGazeTracker* gaze, ScreenSpaceGazeRepository* calibrator)
        {
            Destroy(gaze);
            for (int i = 0; i < calibrator->Count; i++)
                gaze->calibration.Append(*calibrator->At(i));
            gaze->calibrated = 1;
        }

        public static float GetGazeEstimations(VisageGazeTracker* gaze, ScreenSpaceGazeRepository* repository)
        {
            if (gaze->calibrated == 0)
                return 0;
            for (int i = 0; i < gaze->calibration.Count; i++)
                repository->Append(*gaze->calibration.At(i));
            return gaze->calibration.Count;
        }
    }
}

public static unsafe partial class Module1
{
    public static VisageSDK.ScreenSpaceGazeRepository* aqv(VisageSDK.ScreenSpaceGazeRepository* memory) { return VisageSDK.ScreenSpaceGazeRepository.Construct(memory); }
    public static void aqw(VisageSDK.ScreenSpaceGazeRepository* repository) { VisageSDK.ScreenSpaceGazeRepository.Destroy(repository); }
    public static VisageSDK.ScreenSpaceGazeData* aqx(VisageSDK.ScreenSpaceGazeRepository* repository, int i) { return i >= 0 && i < repository->Count ? repository->At(i) : null; }
    public static int aqy(VisageSDK.ScreenSpaceGazeRepository* repository) { return repository->Count; }
    public static int aqz(VisageSDK.ScreenSpaceGazeRepository* repository) { return repository->Count == 0 ? -1 : repository->At(0)->index; }
    public static int ara(VisageSDK.ScreenSpaceGazeRepository* repository) { return repository->Count == 0 ? -1 : repository->At(repository->Count - 1)->index; }
    public static void arb(VisageSDK.ScreenSpaceGazeRepository* repository, VisageSDK.ScreenSpaceGazeData data) { repository->Append(data); }
    public static void arb(VisageSDK.ScreenSpaceGazeRepository* repository, int index, float x, float y) { arb(repository, new VisageSDK.ScreenSpaceGazeData { index = index, x = x, y = y }); }
    public static void arc(VisageSDK.ScreenSpaceGazeRepository* repository) { repository->Clear(); }
}
