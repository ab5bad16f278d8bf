using System;
using System.Runtime.InteropServices;

using VisageSDK;

namespace DorbeTra
{
    /// <summary>
    /// A class for real-time 3D face tracking.
    /// </summary>
    public partial class VisageTracker : IDisposable
    {
        /// <summary>
        /// Native pointer to VisageTracker
        /// </summary>
        unsafe protected VisageSDK.VisageTracker* m_Impl;

        /// <summary>
        /// Creates a VisageTracker with the default configuration.
        /// </summary>
        unsafe public VisageTracker()
        {
            // Raw unmanaged block that receives the native tracker. It is freed here only if
            // construction throws; otherwise m_Impl owns it.
            VisageSDK.VisageTracker* impl = (VisageSDK.VisageTracker*)Marshal.AllocHGlobal(sizeof(VisageSDK.VisageTracker));
            bool constructed = false;
            try
            {
                if (impl != null)
                {
                    *impl = new VisageSDK.VisageTracker();
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Marshal.FreeHGlobal((IntPtr)impl);
                }
            }
            m_Impl = impl;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Takes ownership of a native tracker that a derived class has built, whose tracker part
        /// stands at its start.
        /// </summary>
        /// <param name="impl">Native tracker, allocated with Marshal.AllocHGlobal</param>
        unsafe protected VisageTracker(VisageSDK.VisageTracker* impl)
        {
            m_Impl = impl;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~VisageTracker()
        {
            // Fallback release when Dispose was never called.
            Dispose(false);
        }

        /// <summary>
        /// Sets VisageTracker configuration. Use this to enable/disable
        /// certain features of the tracker that may improve its accuracy and performance.
        /// </summary>
        /// <param name="configuration">VisageTracker configuration</param>
        unsafe public void SetTrackerConfiguration(VisageConfiguration configuration)
        {
            // Passes in the configuration's native object. configuration must be non-null and must
            // hold a valid nativeConfig.
            m_Impl->setTrackerConfiguration(configuration.nativeConfig);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Gets VisageTracker configuration.
        /// </summary>
        /// <returns>VisageTracker configuration</returns>
        unsafe public VisageConfiguration GetTrackerConfiguration()
        {
            VisageConfiguration config = new VisageConfiguration();
            // Unmanaged block that receives a copy of the native configuration. It is freed here
            // only if the copy throws; otherwise the returned object holds it.
            VisageSDK.VisageConfiguration* nativeCfg = (VisageSDK.VisageConfiguration*)Marshal.AllocHGlobal(408);
            bool copied = false;
            try
            {
                if (nativeCfg != null)
                {
                    *nativeCfg = m_Impl->getTrackerConfiguration();
                }
                copied = true;
            }
            finally
            {
                if (!copied)
                {
                    Marshal.FreeHGlobal((IntPtr)nativeCfg);
                }
            }
            config.nativeConfig = nativeCfg;
            GC.KeepAlive(this);
            return config;
        }

        /// <summary>
        /// Tracks faces in a frame. Each FaceData without native data gets it here; the tracker
        /// then fills FaceData i with the i-th face it finds.
        /// </summary>
        /// <param name="frame">Image</param>
        /// <param name="faceDataArray">One FaceData per face to track</param>
        /// <returns>the tracking status of each FaceData: 1 when tracked, 0 when not</returns>
        unsafe public int[] Track(VSImage frame, FaceData[] faceDataArray)
        {
            VisageSDK.FaceData** faceData = stackalloc VisageSDK.FaceData*[faceDataArray.Length];
            for (int i = 0; i < faceDataArray.Length; i++)
            {
                if (faceDataArray[i].M_Impl == null)
                {
                    // Built in place in a 344-byte block, which FaceData releases with
                    // Module1.anr and Module1.delete. If construction throws, the raw block is
                    // freed.
                    VisageSDK.FaceData* tempobj = (VisageSDK.FaceData*)Module1.@new(344);
                    bool constructed = false;
                    try
                    {
                        faceDataArray[i].M_Impl = tempobj != null ? VisageSDK.FaceData.Construct(tempobj) : null;
                        constructed = true;
                    }
                    finally
                    {
                        if (!constructed)
                        {
                            Module1.delete(tempobj, 344);
                        }
                    }
                }
                faceData[i] = faceDataArray[i].M_Impl;
            }
            int[] statuses = new int[faceDataArray.Length];
            fixed (byte* pixels = frame.imageData)
            fixed (int* status = statuses)
            {
                m_Impl->track(pixels, frame.width, frame.height, frame.nChannels, faceData, status, faceDataArray.Length);
            }
            GC.KeepAlive(faceDataArray);
            GC.KeepAlive(this);
            return statuses;
        }

        /// <summary>
        /// Stops VisageTracker.
        /// </summary>
        unsafe public void Stop()
        {
            m_Impl->stop();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Resets VisageTracker. Use this function when calling track with a
        /// different VideoFrame than one used before.
        /// </summary>
        unsafe public void Reset()
        {
            m_Impl->reset();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Inter-pupillary distance (distance between the eyes, usually in centimeters).
        /// </summary>
        unsafe public float InterPupillaryDistance
        {
            get
            {
                // Read into a local first, so GC.KeepAlive comes after the native call and the
                // object cannot be finalized during it.
                float tmp = m_Impl->getIPD();
                GC.KeepAlive(this);
                return tmp;
            }

            set
            {
                m_Impl->setIPD(value);
                GC.KeepAlive(this);
            }
        }

        /// <HIDDEN />
        /// <summary>
        /// Deletes the native VisageTracker instance.
        /// </summary>
        unsafe private void DisposeUnmanagedResources()
        {
            VisageSDK.VisageTracker* tmp = m_Impl;
            if (tmp != null)
            {
                // m_Impl is nulled, so a later Dispose or the finalizer skips the release.
                Marshal.FreeHGlobal((IntPtr)tmp);
                m_Impl = null;
            }
            GC.KeepAlive(this);
        }

        /// <HIDDEN />
        /// Dispose method
        /// <param name="disposing">bool</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches release only the native object, so the finalizer and Dispose behave
            // alike.
            if (disposing)
            {
                DisposeUnmanagedResources();
            }
            else
            {
                DisposeUnmanagedResources();
            }
        }

        /// <HIDDEN />
        /// Public implementation of Dispose
        public void Dispose()
        {
            Dispose(true);
            // The native object has already been released, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }
    }
}
