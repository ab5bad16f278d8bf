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
