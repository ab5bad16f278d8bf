// Stand-in for the closed native face-tracking library: the tracker configuration.
// A plain value struct; a new tracker starts from the defaults below. Each setter refuses a value
// out of its range and then returns false: CameraFocus > 0, RecoveryTimeout >= 0, MinFaceScale and
// MaxFaceScale in (0, 1], FaceDetectorSensitivity in [0, 1], the flags 0 or 1.
using System.Runtime.InteropServices;

namespace VisageSDK
{
    [StructLayout(LayoutKind.Sequential, Size = 408)]
    public struct VisageConfiguration
    {
        public float cameraFocus;
        public float recoveryTimeout;
        public uint enableSmoothing;
        public uint temporallyDenoiseInput;
        public uint processEyes;
        public uint refineLandmarks;
        public uint refineEars;
        public float minFaceScale;
        public float maxFaceScale;
        public float faceDetectorSensitivity;
        public uint auModel;
        public uint meshModel;

        public VisageConfiguration()
        {
            cameraFocus = 3f;
            recoveryTimeout = 0.8f;
            enableSmoothing = 1;
            processEyes = 1;
            minFaceScale = 0.1f;
            maxFaceScale = 1f;
            faceDetectorSensitivity = 0.5f;
        }
    }
}

public static unsafe partial class Module1
{
    public static VisageSDK.VisageConfiguration* aoo(VisageSDK.VisageConfiguration* block, VisageSDK.VisageConfiguration* source)
    {
        *block = *source;
        return block;
    }

    public static void aop(VisageSDK.VisageConfiguration* configuration)
    {
        *configuration = default;
    }

    public static float aoq(VisageSDK.VisageConfiguration* c) { return c->cameraFocus; }
    public static float aor(VisageSDK.VisageConfiguration* c) { return c->recoveryTimeout; }
    public static uint aot(VisageSDK.VisageConfiguration* c) { return c->enableSmoothing; }
    public static uint aou(VisageSDK.VisageConfiguration* c) { return c->temporallyDenoiseInput; }
    public static uint aoz(VisageSDK.VisageConfiguration* c) { return c->processEyes; }
    public static uint apa(VisageSDK.VisageConfiguration* c) { return c->refineLandmarks; }
    public static uint apb(VisageSDK.VisageConfiguration* c) { return c->refineEars; }
    public static float apc(VisageSDK.VisageConfiguration* c) { return c->minFaceScale; }
    public static float apd(VisageSDK.VisageConfiguration* c) { return c->maxFaceScale; }
    public static float ape(VisageSDK.VisageConfiguration* c) { return c->faceDetectorSensitivity; }

    public static bool api(VisageSDK.VisageConfiguration* c, float v) { return Set(&c->cameraFocus, v, v > 0); }
    public static bool apj(VisageSDK.VisageConfiguration* c, float v) { return Set(&c->recoveryTimeout, v, v >= 0); }
    public static bool apl(VisageSDK.VisageConfiguration* c, uint v) { return Set(&c->enableSmoothing, v, v <= 1); }
    public static bool apm(VisageSDK.VisageConfiguration* c, uint v) { return Set(&c->temporallyDenoiseInput, v, v <= 1); }
    public static bool apr(VisageSDK.VisageConfiguration* c, uint v) { return Set(&c->processEyes, v, v <= 1); }
    public static bool aps(VisageSDK.VisageConfiguration* c, uint v) { return Set(&c->refineLandmarks, v, v <= 1); }
    public static bool apt(VisageSDK.VisageConfiguration* c, uint v) { return Set(&c->refineEars, v, v <= 1); }
    public static bool apu(VisageSDK.VisageConfiguration* c, float v) { return Set(&c->minFaceScale, v, v > 0 && v <= 1); }
    public static bool apv(VisageSDK.VisageConfiguration* c, float v) { return Set(&c->maxFaceScale, v, v > 0 && v <= 1); }
    public static bool apw(VisageSDK.VisageConfiguration* c, float v) { return Set(&c->faceDetectorSensitivity, v, v >= 0 && v <= 1); }

    public static void aqa(VisageSDK.VisageConfiguration* c) { c->auModel = 1; }
    public static void aqb(VisageSDK.VisageConfiguration* c) { c->meshModel = 1; }
    public static void aqc(VisageSDK.VisageConfiguration* c) { c->auModel = 0; }
    public static void aqd(VisageSDK.VisageConfiguration* c) { c->meshModel = 0; }

    private static bool Set<T>(T* field, T value, bool inRange) where T : unmanaged
    {
        if (inRange)
        {
            *field = value;
        }
        return inRange;
    }
}
