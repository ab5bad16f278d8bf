using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VisageSDK;

namespace DorbeTra
{
    /// <summary>
    /// Class represents the VisageSDK VisageGazeTracker class that implements functions for screen gaze tracking.
    /// </summary>
    public partial class VisageGazeTracker : VisageTracker
    {         
        /// <summary>
        /// Creates a VisageGazeTracker: one native gaze tracker whose tracker part the base class
        /// uses, so the base builds no tracker of its own.
        /// </summary>
        public unsafe VisageGazeTracker() : base(NewNativeGazeTracker())
        {
        }

        private static unsafe VisageSDK.VisageTracker* NewNativeGazeTracker()
        {
            // The base class frees this block with Marshal.FreeHGlobal, after
            // ReleaseUnmanagedResourcesVGT has released the gaze part.
            VisageSDK.VisageGazeTracker* impl = (VisageSDK.VisageGazeTracker*)Marshal.AllocHGlobal(sizeof(VisageSDK.VisageGazeTracker));
            bool constructed = false;
            try
            {
                if (impl != null)
                {
                    *impl = new VisageSDK.VisageGazeTracker();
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
            return (VisageSDK.VisageTracker*)impl;
        }

        /// <summary>
        /// Releases the gaze part (its calibration data) of the native gaze tracker. The tracker
        /// part and the block itself are released by the base class.
        /// </summary>
        private unsafe void ReleaseUnmanagedResourcesVGT()
        {
            if (m_Impl != null)
            {
                VisageSDK.VisageGazeTracker.Destroy((VisageSDK.VisageGazeTracker*)m_Impl);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// A Dispose method that releases managed and unmanaged resources used for this VisageTracker instance.
        /// Unmanaged resources are released always. Managed resources are released if disposing flag is set.
        /// </summary>
        /// <param name="disposing">Parameter to specify if also managed resources should be freed.</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both branches release this class's native part before the base class's, and the
            // finally still disposes the base if that release throws.
            if (disposing)
            {
                try
                {
                    ReleaseUnmanagedResourcesVGT();
                }
                finally
                {
                    // Get rid of base class resources
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnmanagedResourcesVGT();
                }
                finally
                {
                    // Get rid of base class resources
                    base.Dispose(false);
                }
        }

        /// <summary>
        /// Initializes the VisageGazeTracker for the online gaze calibration.
        /// Calibration is performed by collecting gaze patterns while user watches AddGazeCalibrationPoint
        /// positions on the screen and providing them in the AddGazeCalibrationPoint function.
        /// <para>Full calibration sequence: InitOnlineGazeCalibration, n * AddGazeCalibrationPoint, FinalizeOnlineGazeCalibration.</para>
        /// </summary>        
        public unsafe void InitOnlineGazeCalibration()
        {
            VisageSDK.VisageGazeTracker.InitOnlineGazeCalibration((VisageSDK.VisageGazeTracker*)m_Impl);
            // Keeps this instance from being finalized while the native call is still using
            // m_Impl.
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Adds calibration point.
        /// </summary>

        public unsafe void AddGazeCalibrationPoint(float x, float y)
        {
            VisageSDK.VisageGazeTracker.AddGazeCalibrationPoint((VisageSDK.VisageGazeTracker*)m_Impl, x, y);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Finishes gaze calibration.
        /// </summary>

        public unsafe void FinalizeOnlineGazeCalibration()
        {
            VisageSDK.VisageGazeTracker.FinalizeOnlineGazeCalibration((VisageSDK.VisageGazeTracker*)m_Impl);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Initializes the VisageGazeTracker for the offline gaze calibration.
        /// </summary>


        public unsafe void InitOfflineGazeCalibration(ScreenSpaceGazeRepository calibrator)
        {
            VisageSDK.ScreenSpaceGazeRepository* calibratorToCpp = ScreenSpaceGazeRepository.managedToUnmanagedScreenSpaceGazeRepository(calibrator);
            VisageSDK.VisageGazeTracker.InitOfflineGazeCalibration((VisageSDK.VisageGazeTracker*)m_Impl, calibratorToCpp);
            // The native copy is only needed for this call, so it is torn down right after.
            if (calibratorToCpp != null)
            {
                VisageSDK.ScreenSpaceGazeRepository.Destroy(calibratorToCpp);
                // Destroy does not free the memory, so the 8 bytes are released separately, using
                // the same size passed to NativeMethods.New in GetGazeEstimations.
                NativeMethods.Delete(calibratorToCpp, 8);
            }
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Gets the current gaze estimations.
        /// </summary>
        /// <param name="repository">Repository containing intermediate gaze information that can be used for calibration database saving.</param>
        /// <returns>The gaze estimation (used for debugging).</returns>

        public unsafe float GetGazeEstimations(ref ScreenSpaceGazeRepository repository)
        {            
            // Raw memory is allocated first and the object is built in place; if Construct throws,
            // the finally frees the memory.
            VisageSDK.ScreenSpaceGazeRepository* memory = (VisageSDK.ScreenSpaceGazeRepository*)NativeMethods.New(8);
            VisageSDK.ScreenSpaceGazeRepository* repositoryToCpp;
            bool constructed = false;
            try
            {
                // If allocation returned null, a null repository pointer is passed on to the
                // native call.
                repositoryToCpp = memory != null ? VisageSDK.ScreenSpaceGazeRepository.Construct(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    NativeMethods.Delete(memory, 8);
            }
            float retVal = VisageSDK.VisageGazeTracker.GetGazeEstimations((VisageSDK.VisageGazeTracker*)m_Impl, repositoryToCpp);
            // The converted result replaces whatever the caller's repository variable held.
            repository = ScreenSpaceGazeRepository.unmanagedToManagedScreenSpaceGazeRepository(repositoryToCpp);
            // The native repository is only needed for the conversion, so it is torn down right after.
            if (repositoryToCpp != null)
            {
                VisageSDK.ScreenSpaceGazeRepository.Destroy(repositoryToCpp);
                NativeMethods.Delete(repositoryToCpp, 8);
            }
            GC.KeepAlive(this);
            return retVal;
        }
}
}
