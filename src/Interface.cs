/*
 * Wraps native objects in managed IDisposable classes: a feature-point set, a screen-space gaze
 * repository, face data, a tracker configuration and a face recognition gallery. Each class holds
 * a raw native pointer. Most classes allocate a fixed-size block with Module1.@new and build the
 * native object in it. Public methods forward to Module1 functions with that pointer and then call
 * GC.KeepAlive(this), so the finalizer cannot free the pointer while the call is running. Both the
 * public Dispose and the finalizer go through Dispose(bool) to a routine that runs a native
 * teardown and then calls Module1.delete with the block size.
 */
using System;

namespace DorbeTra
{
    /// <summary>
    /// Owns one native FDP object through m_Impl, and every instance method passes that pointer
    /// with a group and point number to a Module1 function.
    /// </summary>
    public class FeaturePoints : IDisposable
    {
        /// <summary>
        /// Set by the constructor and cleared to null by Dispose_cpp, so a second Dispose finds
        /// null and does nothing.
        /// </summary>
        private unsafe VisageSDK.FDP* m_Impl;
        /// <summary>
        /// The groups run from 2 through 17 inclusive, which gives 17 - 2 + 1 = 16 groups, the
        /// value in FP_NUMBER_OF_GROUPS.
        /// </summary>
        public static Int32 FP_START_GROUP_INDEX = 2;
        public static Int32 FP_END_GROUP_INDEX = 17;
        public static Int32 FP_NUMBER_OF_GROUPS = 16;

        /// <summary>
        /// Creates an empty set of feature points.
        /// </summary>
        public unsafe FeaturePoints()
        {
            // The native FDP is built in a 368-byte block, as Dispose_cpp releases it. If
            // construction throws, only the raw block is freed.
            VisageSDK.FDP* tempobj = (VisageSDK.FDP*)Module1.@new(368);
            bool constructed = false;
            try
            {
                // If @new returned null, m_Impl is left null and nothing is constructed into the
                // block.
                m_Impl = tempobj != null ? VisageSDK.FDP.Construct(tempobj) : null;
                // This line is reached only when construction returned, so the finally block keeps
                // the allocation.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(tempobj, 368);
                }
            }
            // Keeps the instance reachable until the constructor ends, so the finalizer cannot run
            // while m_Impl is being assigned.
            GC.KeepAlive(this);
        }

        ~FeaturePoints()
        {
            // On the finalizer path, Dispose(false) goes straight to Dispose_cpp.
            Dispose(false);
        }

        /// <summary>
        /// Builds a new three-element array for point n of the group. The pointer from Module1.aod,
        /// the array and the length 3 are given to Module1.agr, so the result always has three
        /// entries.
        /// </summary>
        public unsafe float[] GetFPPos(int group, int n)
        {
            unsafe {
                float* ptr = Module1.aod(m_Impl, group, n);
                float[] returnVal = new float[3];
                Module1.agr(ptr, returnVal, 3);
                // KeepAlive comes after agr, so the native FDP cannot be finalized while the
                // pointer from aod is still in use.
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        /// <summary>
        /// Passes the three coordinates for point n of the group to Module1.aoe and returns
        /// nothing, so any rejection is not reported here.
        /// </summary>
        public unsafe void SetFPPos(int group, int n, float x, float y, float z)
        {
            unsafe {
                Module1.aoe(m_Impl, group, n, x, y, z);
                GC.KeepAlive(this);
            }
        }
        public unsafe void Reset()
        {
            unsafe {
                Module1.aof(m_Impl);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Both FPIsDefined and FPIsDetected return the bool from their Module1 call unchanged for
        /// the same group and point pair.
        /// </summary>
        public unsafe bool FPIsDefined(int group, int n)
        {
            unsafe {
                bool returnVal = Module1.aog(m_Impl, group, n);
                GC.KeepAlive(this);
                return returnVal;
            }
        }
        public unsafe bool FPIsDetected(int group, int n)
        {
            unsafe {
                bool returnVal = Module1.aoh(m_Impl, group, n);
                GC.KeepAlive(this);
                return returnVal;
            }
        }
        /// <summary>
        /// This method is static and needs no native object, so a group and point pair can be
        /// checked before any FeaturePoints exists.
        /// </summary>
        public static bool FPIsValid(int group, int n)
        {
            return Module1.aok(group, n);
        }

        /// <summary>
        /// Also static, and returns the count Module1.aol gives for the group.
        /// </summary>
        public static int GroupSize(int group)
        {
            return Module1.aol(group);
        }

        //BELOW IS SPECIFIC DISPOSABLE PATTERN CODE, DO NOT TOUCH!

        private void Dispose_cs()
        {
            // The managed and finalizer disposal paths reach the same native cleanup.
            Dispose_cpp();
        }
        private unsafe void Dispose_cpp()
        {
            unsafe
            {
                // The pointer is copied to a local, and m_Impl is cleared only after delete, so a
                // repeated call sees null.
                VisageSDK.FDP* __delobj = m_Impl;
                if (__delobj != null)
                {
                    // The native teardown runs before the block is released, and delete gets the
                    // same 368 bytes the constructor passed to @new.
                    Module1.anu(__delobj);
                    Module1.delete(__delobj, 368);
                    m_Impl = null;
                }
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// On .NET Framework this attribute lets handlers in this method see corrupted-state
        /// exceptions raised by native code. Both branches below run the same cleanup.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose_cs();
            }
            else
            {
                Dispose_cpp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose stops the finalizer from running
            // a second cleanup.
            GC.SuppressFinalize(this);
        }
    }
    public partial class ScreenSpaceGazeRepository : IDisposable
    {
        private unsafe VisageSDK.ScreenSpaceGazeRepository* m_Impl;

        /// <summary>
        /// Creates an empty repository.
        /// </summary>
        public unsafe ScreenSpaceGazeRepository()
        {
            // The native repository is built in an 8-byte block, as Dispose_cpp releases it. If
            // construction throws, only the raw block is freed.
            VisageSDK.ScreenSpaceGazeRepository* tempobj = (VisageSDK.ScreenSpaceGazeRepository*)Module1.@new(8);
            bool constructed = false;
            try
            {
                // Module1.aqv builds the repository inside the raw block, and its return value
                // becomes m_Impl.
                m_Impl = tempobj != null ? Module1.aqv(tempobj) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(tempobj, 8);
                }
            }
            GC.KeepAlive(this);
        }

        ~ScreenSpaceGazeRepository()
        {
            Dispose(false);
        }

        /// <summary>
        /// Creates a new managed repository and appends, in index order, a managed
        /// ScreenSpaceGazeData for each entry read with aqx. repository_sdk is not released here
        /// and stays with the caller.
        /// </summary>
        unsafe public static ScreenSpaceGazeRepository unmanagedToManagedScreenSpaceGazeRepository(VisageSDK.ScreenSpaceGazeRepository* repository_sdk)
        {
            ScreenSpaceGazeRepository repository_wrap = new ScreenSpaceGazeRepository();

            // The count from aqy is read again on every iteration rather than cached.
            for (int i = 0; i < Module1.aqy(repository_sdk); i++)
            {
                repository_wrap.Add(ScreenSpaceGazeData.unmanagedToManagedScreenSpaceGazeData(Module1.aqx(repository_sdk, i)));
            }
            return repository_wrap;
        }

        /// <summary>
        /// Allocates a fresh 8-byte native repository and fills it from the entries of
        /// repository_wrap. No managed object tracks the returned pointer, so the caller is
        /// responsible for it.
        /// </summary>
        unsafe public static VisageSDK.ScreenSpaceGazeRepository* managedToUnmanagedScreenSpaceGazeRepository(ScreenSpaceGazeRepository repository_wrap)
        {
            VisageSDK.ScreenSpaceGazeRepository* repository_sdk;
            VisageSDK.ScreenSpaceGazeRepository* tempobj = (VisageSDK.ScreenSpaceGazeRepository*)Module1.@new(8);
            bool constructed = false;
            try
            {
                if (tempobj != null)
                {
                    repository_sdk = Module1.aqv(tempobj);
                }
                else
                {
                    repository_sdk = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(tempobj, 8);
                }
            }
            // Each entry is read with aqx, converted to a managed ScreenSpaceGazeData and back to
            // native form, and the result is appended to repository_sdk with arb.
            for (int i = 0; i < Module1.aqy(repository_wrap.m_Impl); i++)
            {
                Module1.arb(repository_sdk, ScreenSpaceGazeData.managedToUnmanagedScreenSpaceGazeData(ScreenSpaceGazeData.unmanagedToManagedScreenSpaceGazeData(Module1.aqx(repository_wrap.m_Impl, i))));
                // KeepAlive inside the loop keeps repository_wrap, and so its m_Impl, alive across
                // each native call.
                GC.KeepAlive(repository_wrap);
            }
            GC.KeepAlive(repository_wrap);
            return repository_sdk;
        }
        
        /// <summary>
        /// Wraps the entry at the index as a managed ScreenSpaceGazeData through aqx; the index is
        /// not checked against GetCount here.
        /// </summary>
        public unsafe ScreenSpaceGazeData Get(int index)
        {
            unsafe
            {
                ScreenSpaceGazeData returnVal = ScreenSpaceGazeData.unmanagedToManagedScreenSpaceGazeData(Module1.aqx(m_Impl, index));
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        public unsafe int GetCount()
        {
            unsafe
            {
                int returnVal = Module1.aqy(m_Impl);
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        /// <summary>
        /// GetFirst and GetLast return the integers that Module1.aqz and Module1.ara report for the
        /// native repository, without any further checks.
        /// </summary>
        public unsafe int GetFirst()
        {
            unsafe
            {
                int returnVal = Module1.aqz(m_Impl);
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        public unsafe int GetLast()
        {
            unsafe
            {
                int returnVal = Module1.ara(m_Impl);
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        /// <summary>
        /// Both Add overloads call Module1.arb. This one passes the index and x, y directly, and
        /// the other passes the result of managedToUnmanagedScreenSpaceGazeData.
        /// </summary>
        public unsafe void Add(int index,float x, float y)
        {
            unsafe
            {
                Module1.arb(m_Impl,index, x, y);
                GC.KeepAlive(this);
            }
        }

        public unsafe void Add(ScreenSpaceGazeData data)
        {
            unsafe
            {
                Module1.arb(m_Impl, ScreenSpaceGazeData.managedToUnmanagedScreenSpaceGazeData(data));
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Dispose_cpp makes the same arc call before it tears the repository down.
        /// </summary>
        public unsafe void Clear()
        {
            unsafe
            {
                Module1.arc(m_Impl);
                GC.KeepAlive(this);
            }
        }

        //BELOW IS SPECIFIC DISPOSABLE PATTERN CODE, DO NOT TOUCH!

        private void Dispose_cs()
        {
            Dispose_cpp();
        }
        private unsafe void Dispose_cpp()
        {
            unsafe
            {
                VisageSDK.ScreenSpaceGazeRepository* __delobj = m_Impl;
                if (__delobj != null)
                {
                    // arc runs before the aqw teardown, matching Clear, so the entries are cleared
                    // before the repository itself is destroyed.
                    Module1.arc(m_Impl);
                    Module1.aqw(__delobj);
                    // The 8 bytes match the allocations in the constructor and in
                    // managedToUnmanagedScreenSpaceGazeRepository.
                    Module1.delete(__delobj, 8);
                    m_Impl = null;
                }
            }
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose_cs();
            }
            else
            {
                Dispose_cpp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a native FaceData pointer that is assigned through the internal M_Impl property
    /// instead of a constructor, and releases it as a 344-byte block.
    /// </summary>
    public class FaceData : IDisposable
    {
        /// <summary>
        /// Reads a float straight from the start of the native block at m_Impl, without any Module1
        /// call or GC.KeepAlive.
        /// </summary>
        unsafe public float HasMask {
            get
            {
                return *(float*)this.m_Impl;
            }
        }

        private bool isLoaded = false;
        public readonly ScreenSpaceGazeData gazeData;
        private VSImage m_frame;

        private unsafe VisageSDK.FaceData* m_Impl;

        //BELOW IS SPECIFIC DISPOSABLE PATTERN CODE, DO NOT TOUCH!

        internal bool hasUnmanagedCopy;

        ~FaceData()
        {
            Dispose(false);
        }

        /// <summary>
        /// Both the getter and the setter set isLoaded to false, so any internal access to the raw
        /// pointer marks the object as not loaded.
        /// </summary>
        unsafe internal VisageSDK.FaceData* M_Impl
        {
            get
            {

                isLoaded = false;
                return m_Impl;
            }
            set
            {
                // The setter does not release any previous pointer before replacing it.
                m_Impl = value;
                isLoaded = false;
            }
        }
        private unsafe void Dispose_cpp()
        {
            unsafe
            {
                VisageSDK.FaceData* __delobj = m_Impl;
                if (__delobj != null)
                {
                    Module1.anr(__delobj);
                    // The native teardown anr runs first, then the block is released as 344 bytes.
                    Module1.delete(__delobj, 344);
                    m_Impl = null;
                }
            }
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            // Both branches call Dispose_cpp, so managed and finalizer disposal behave the same.
            if (disposing)
            {
                Dispose_cpp();
            }
            else
            {
                Dispose_cpp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Owns a native configuration in a 408-byte block. Properties read through Module1 getters and
    /// write through Module1 setters that return a bool; a false result becomes an
    /// ArgumentOutOfRangeException.
    /// </summary>
    public class VisageConfiguration : IDisposable
    {
        internal unsafe VisageSDK.VisageConfiguration* nativeConfig;

        /// <summary>
        /// Copy constructor: allocates 408 bytes and has Module1.aoo build a copy of
        /// configuration.nativeConfig in them. A null argument throws NullReferenceException inside
        /// the try, and the finally then frees the raw block.
        /// </summary>
        public unsafe VisageConfiguration(VisageConfiguration configuration)
        {
            unsafe
            {
                VisageSDK.VisageConfiguration* tempobj = (VisageSDK.VisageConfiguration*)Module1.@new(408);
                VisageSDK.VisageConfiguration* copy;
                bool constructed = false;
                try
                {
                    if (tempobj != null)
                    {
                        copy = Module1.aoo(tempobj, configuration.nativeConfig);
                    }
                    else
                    {
                        copy = null;
                    }
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete(tempobj, 408);
                    }
                }
                // copy is stored only after construction has finished.
                nativeConfig = copy;
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// nativeConfig stays null until code in the assembly assigns it, and properties used
        /// before then pass null to Module1.
        /// </summary>
        unsafe internal VisageConfiguration()
        {
            nativeConfig = null;
        }

        ~VisageConfiguration()
        {
            Dispose(false);
        }
        
        unsafe public float CameraFocus
        {
            get
            {
                float returnValue = Module1.aoq(nativeConfig);
                GC.KeepAlive(this);
                return returnValue;
            }
            set
            {
                // Float setters run checkFloat first, so NaN or infinity throws ArgumentException
                // before any native call. For example, setting CameraFocus to float.NaN never
                // reaches Module1.api.
                if (checkFloat(value, "CameraFocus"))
                {
                    // A false return from the native setter means the value was rejected, and each
                    // setter reports it with the same wording.
                    if (!Module1.api(nativeConfig, value)) { throwException("ArgumentOutOfRangeException", "CameraFocus", "Parameter CameraFocus is outside of valid ranges."); }
                    GC.KeepAlive(this);
                }
            }
        }
        unsafe public float RecoveryTimeout
        {
            get
            {
                float returnValue = Module1.aor(nativeConfig);
                GC.KeepAlive(this);
                return returnValue;
            }
            set
            {
                if (checkFloat(value, "RecoveryTimeout"))
                {
                    if (!Module1.apj(nativeConfig, value)) { throwException("ArgumentOutOfRangeException", "RecoveryTimeout", "Parameter RecoveryTimeout is outside of valid ranges."); }
                    GC.KeepAlive(this);
                }
            }
        }
        /// <summary>
        /// Integer properties are stored natively as uint: the getter casts back to int and the
        /// setter casts to uint. With the default unchecked cast, -1 reaches Module1.apl as
        /// 4294967295, and no checkFloat step applies.
        /// </summary>
        unsafe public int EnableSmoothing
        {
            get
            {
                uint returnValue = Module1.aot(nativeConfig);
                GC.KeepAlive(this);
                return (Int32)returnValue;
            }
            set
            {

                if (!Module1.apl(nativeConfig, (uint)value)) { throwException("ArgumentOutOfRangeException", "EnableSmoothing", "Parameter EnableSmoothing is outside of valid ranges."); }
                GC.KeepAlive(this);
            }
        }
        unsafe public int TemporallyDenoiseInput
        {
            get
            {
                uint returnValue = Module1.aou(nativeConfig);
                GC.KeepAlive(this);
                return (Int32)returnValue;
            }
            set
            {

                if (!Module1.apm(nativeConfig, (uint)value)) { throwException("ArgumentOutOfRangeException", "TemporallyDenoiseInput", "Parameter TemporallyDenoiseInput is outside of valid ranges."); }
                GC.KeepAlive(this);
            }
        }
        unsafe public int ProcessEyes
        {
            get
            {
                uint returnValue = Module1.aoz(nativeConfig);
                GC.KeepAlive(this);
                return (Int32)returnValue;
            }
            set
            {

                if (!Module1.apr(nativeConfig, (uint)value)) { throwException("ArgumentOutOfRangeException", "ProcessEyes", "Parameter ProcessEyes is outside of valid ranges."); }
                GC.KeepAlive(this);
            }
        }
        unsafe public int RefineLandmarks
        {
            get
            {
                uint returnValue = Module1.apa(nativeConfig);
                GC.KeepAlive(this);
                return (Int32)returnValue;
            }
            set
            {

                if (!Module1.aps(nativeConfig, (uint)value)) { throwException("ArgumentOutOfRangeException", "RefineLandmarks", "Parameter RefineLandmarks is outside of valid ranges."); }
                GC.KeepAlive(this);
            }
        }
        unsafe public int RefineEars
        {
            get
            {
                uint returnValue = Module1.apb(nativeConfig);
                GC.KeepAlive(this);
                return (Int32)returnValue;
            }
            set
            {

                if (!Module1.apt(nativeConfig, (uint)value)) { throwException("ArgumentOutOfRangeException", "RefineEars", "Parameter RefineEars is outside of valid ranges."); }
                GC.KeepAlive(this);
            }
        }
        unsafe public float MinFaceScale
        {
            get
            {
                float returnValue = Module1.apc(nativeConfig);
                GC.KeepAlive(this);
                return returnValue;
            }
            set
            {
                if (checkFloat(value, "MinFaceScale"))
                {
                    if (!Module1.apu(nativeConfig, value)) { throwException("ArgumentOutOfRangeException", "MinFaceScale", "Parameter MinFaceScale is outside of valid ranges."); }
                    GC.KeepAlive(this);
                }
            }
        }
        unsafe public float MaxFaceScale
        {
            get
            {
                float returnValue = Module1.apd(nativeConfig);
                GC.KeepAlive(this);
                return returnValue;
            }
            set
            {
                if (checkFloat(value, "MaxFaceScale"))
                {
                    if (!Module1.apv(nativeConfig, value)) { throwException("ArgumentOutOfRangeException", "MaxFaceScale", "Parameter MaxFaceScale is outside of valid ranges."); }
                    GC.KeepAlive(this);
                }
            }
        }
        unsafe public float FaceDetectorSensitivity
        {
            get
            {
                float returnValue = Module1.ape(nativeConfig);
                GC.KeepAlive(this);
                return returnValue;
            }
            set
            {
                if (checkFloat(value, "FaceDetectorSensitivity"))
                {
                    if (!Module1.apw(nativeConfig, value)) { throwException("ArgumentOutOfRangeException", "FaceDetectorSensitivity", "Parameter FaceDetectorSensitivity is outside of valid ranges."); }
                    GC.KeepAlive(this);
                }
            }
        }
        /// <summary>
        /// This property is write-only: true calls aqa and false calls aqc, with no range check or
        /// result.
        /// </summary>
        unsafe public bool EnableAuModel
        {
            set
            {
                if (value) { Module1.aqa(nativeConfig); } else { Module1.aqc(nativeConfig); }
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Follows the same pattern as EnableAuModel, using aqb for true and aqd for false.
        /// </summary>
        unsafe public bool EnableMeshModel
        {
            set
            {
                if (value) { Module1.aqb(nativeConfig); } else { Module1.aqd(nativeConfig); }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Only "ArgumentNullException" and "ArgumentOutOfRangeException" are recognized by name;
        /// any other name gives ArgumentException. ArgumentException takes the message before the
        /// parameter name.
        /// </summary>
        private void throwException(string exceptionType, string parameter, string message)
        {
            if (exceptionType.Equals("ArgumentNullException"))
                throw new ArgumentNullException(parameter, message);
            else if (exceptionType.Equals("ArgumentOutOfRangeException"))
                throw new ArgumentOutOfRangeException(parameter, message);
            else
                throw new ArgumentException(message, parameter);
        }

        /// <summary>
        /// Returns true for finite values and otherwise throws, so the return false after
        /// throwException never runs.
        /// </summary>
        private bool checkFloat(Single value, string parameterName)
        {
            if (!Single.IsNaN(value) && !Single.IsInfinity(value))
            {
                return true;
            }

            throwException("ArgumentException", parameterName, parameterName + " value is an invalid float.");
            return false;
        }

        /// <summary>
        /// A string is accepted only if it contains a non-whitespace character, so even a non-null
        /// " " throws ArgumentNullException.
        /// </summary>
        private bool checkString(string value, string parameterName)
        {
            if (!string.IsNullOrEmpty(value) && !string.IsNullOrWhiteSpace(value))
            {
                return true;
            }

            throwException("ArgumentNullException", parameterName, parameterName + " string is null or empty.");
            return false;
        }

        /// <summary>
        /// Stops at the first NaN or infinite entry and names its index in the message. An empty
        /// array returns true, and a null array throws NullReferenceException at values.Length.
        /// </summary>
        private bool checkFloatArray(Single[] values, string parameterName)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (Single.IsNaN(values[i]) || Single.IsInfinity(values[i]))
                {
                    throwException("ArgumentException", parameterName, parameterName + " value at index " + i + " is an invalid float.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Works like checkFloatArray, but stops at the first null, empty or whitespace string and
        /// throws ArgumentNullException for it.
        /// </summary>
        private bool checkStringArray(string[] values, string parameterName)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (string.IsNullOrEmpty(values[i]) || string.IsNullOrWhiteSpace(values[i]))
                {
                    throwException("ArgumentNullException", parameterName, parameterName + " string at index " + i + " is null or empty.");
                    return false;
                }
            }

            return true;
        }
        
        //BELOW IS SPECIFIC DISPOSABLE PATTERN CODE, DO NOT TOUCH!

        private unsafe void Dispose_cs()
        {
            unsafe
            {
                // Clearing nativeConfig after delete makes a second explicit Dispose a no-op. The
                // finalizer-path Dispose_cpp below frees the block but leaves the field set.
                VisageSDK.VisageConfiguration* __delobj = nativeConfig;
                if (__delobj != null)
                {
                    // The aop teardown runs before delete returns the 408 bytes allocated by the
                    // copy constructor.
                    Module1.aop(__delobj);
                    Module1.delete(__delobj, 408);
                    nativeConfig = null;
                }
            }
            GC.KeepAlive(this);
        }
        private unsafe void Dispose_cpp()
        {
            unsafe
            {
                VisageSDK.VisageConfiguration* __delobj = nativeConfig;
                if (__delobj != null)
                {
                    Module1.aop(__delobj);
                    Module1.delete(__delobj, 408);
                }
            }
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose_cs();
            }
            else
            {
                Dispose_cpp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Owns a native face recognition object in a 72-byte block, and each public method forwards a
    /// gallery operation to Module1.
    /// </summary>
    public class VisageFaceRecognition : IDisposable
    {
        private unsafe VisageSDK.VisageFaceRecognition* m_Impl;

        /// <summary>
        /// Creates a face recognition object with an empty gallery.
        /// </summary>
        public unsafe VisageFaceRecognition()
        {
            // The native object is built in a 72-byte block, as Dispose_cpp releases it. If
            // construction throws, only the raw block is freed.
            VisageSDK.VisageFaceRecognition* tempobj = (VisageSDK.VisageFaceRecognition*)Module1.@new(72);
            bool constructed = false;
            try
            {
                m_Impl = tempobj != null ? VisageSDK.VisageFaceRecognition.Construct(tempobj) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(tempobj, 72);
                }
            }
            GC.KeepAlive(this);
        }

        ~VisageFaceRecognition()
        {
            Dispose(false);
        }

        /// <summary>
        /// Forwards to Module1.aqs with the native object; nothing is cached on the managed side.
        /// </summary>
        public unsafe void ResetGallery()
        {
            unsafe
            {
                Module1.aqs(m_Impl);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// GetDescriptorCount and GetDescriptorSize return the ints from aqm and aqi as given.
        /// </summary>
        public unsafe int GetDescriptorCount()
        {
            unsafe
            {
                int returnVal = Module1.aqm(m_Impl);
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        public unsafe int GetDescriptorSize()
        {
            unsafe
            {
                int returnVal = Module1.aqi(m_Impl);
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        /// <summary>
        /// Passes the index to aqp and returns its int result unchanged, with no bounds check on
        /// this side.
        /// </summary>
        unsafe public int RemoveDescriptor(Int32 index)
        {
            unsafe
            {
                Int32 returnVal = Module1.aqp(m_Impl, index);
                GC.KeepAlive(this);
                return returnVal;
            }
        }

        //BELOW IS SPECIFIC DISPOSABLE PATTERN CODE, DO NOT TOUCH!

        private unsafe void Dispose_cpp()
        {
            unsafe
            {
                VisageSDK.VisageFaceRecognition* __delobj = m_Impl;
                if (__delobj != null)
                {
                    // The aqh teardown comes first, and delete then releases the same 72 bytes the
                    // constructor allocated.
                    Module1.aqh(__delobj);
                    Module1.delete(__delobj, 72);
                    m_Impl = null;
                }
            }
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            // Both branches run Dispose_cpp, so the explicit and finalizer paths free the object
            // the same way.
            if (disposing)
            {
                Dispose_cpp();
            }
            else
            {
                Dispose_cpp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
