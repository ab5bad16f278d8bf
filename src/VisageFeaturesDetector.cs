using System;
using System.Runtime.InteropServices;

using VisageSDK;

namespace DorbeTra
{
    public partial class VisageFeaturesDetector : IDisposable
    {
        /// <summary>
        /// Pointer to native FeaturesDetector object
        /// </summary>
        unsafe internal VisageSDK.VisageFeaturesDetector* m_Impl;

        /// <summary>
        /// True if initialization successful
        /// </summary>
        private bool m_initialized;

        /// <summary>
        /// Creates a VisageFeaturesDetector. The detector initializes on its first detection.
        /// </summary>
        unsafe public VisageFeaturesDetector()
        {
            // Raw unmanaged block that receives the native detector. It is freed here only if
            // construction throws; otherwise m_Impl owns it.
            VisageSDK.VisageFeaturesDetector* impl = (VisageSDK.VisageFeaturesDetector*)Marshal.AllocHGlobal(sizeof(VisageSDK.VisageFeaturesDetector));
            bool constructed = false;
            try
            {
                if (impl != null)
                {
                    *impl = new VisageSDK.VisageFeaturesDetector();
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
        /// Destructor
        /// </summary>
        ~VisageFeaturesDetector()
        {
            // Fallback release when Dispose was never called. Dispose suppresses this call.
            Dispose(false);
        }

        /// <summary>
        /// Detects face bounding-box (uses default values for search).
        /// </summary>
        /// <param name="frame">Image</param>
        /// <param name="faces">An array of bounding box coordinates</param>
        /// <returns>the number of faces detected</returns>
        public int DetectFaces(ValueType frame, VSRect[] faces)
        {
            // Searches for faces from 0.1 to 1.0 of the frame dimension. On a 640-pixel side, that
            // is roughly 64 pixels up to the full 640.
            return DetectFaces(frame, faces, 0.1f, 1.0f, true);
        }

        /// <summary>
        /// Detects face bounding-box (uses default values for search).
        /// </summary>
        /// <param name="frame">Image</param>
        /// <param name="faces">An array of bounding box coordinates</param>
        /// <param name="minFaceScale">minimum face scale relative to video frame dimension (faces smaller than this will not be detected)</param>
        /// <returns>the number of faces detected</returns>
        public int DetectFaces(ValueType frame, VSRect[] faces, float minFaceScale)
        {
            // The upper bound stays at 1.0, so faces up to the full frame dimension remain
            // detectable.
            return DetectFaces(frame, faces, minFaceScale, 1.0f, true);
        }

        /// <summary>
        /// Detects faces bounding box.
        /// </summary>
        /// <param name="frame">Image</param>
        /// <param name="faces">An array of bounding boxes</param>
        /// <param name="minFaceScale">minimum face scale relative to video frame dimension (faces smaller than this will not be detected)</param>
        /// <param name="maxFaceScale">maximum face scale relative to video frame dimension (faces larger than this will not be detected)</param>
        /// <returns>the number of faces detected</returns>
        public int DetectFaces(ValueType frame, VSRect[] faces, float minFaceScale, float maxFaceScale)
        {
            return DetectFaces(frame, faces, minFaceScale, maxFaceScale, true);
        }

        /// <summary>
        /// Detects faces bounding box.
        /// </summary>
        /// <param name="frame">Image (a VSImage)</param>
        /// <param name="faces">An array of bounding boxes; at most faces.Length faces are detected</param>
        /// <param name="minFaceScale">minimum face scale relative to video frame dimension (faces smaller than this will not be detected)</param>
        /// <param name="maxFaceScale">maximum face scale relative to video frame dimension (faces larger than this will not be detected)</param>
        /// <param name="useRefinementStep">true to refine the detected boxes</param>
        /// <returns>the number of faces detected</returns>
        unsafe public int DetectFaces(ValueType frame, VSRect[] faces, float minFaceScale, float maxFaceScale, bool useRefinementStep)
        {
            if (!m_initialized && !Initialize())
            {
                return 0;
            }
            VSImage image = (VSImage)frame;
            // Four ints per face: x, y, width, height.
            int[] boxes = new int[4 * faces.Length];
            int count;
            fixed (byte* pixels = image.imageData)
            fixed (int* box = boxes)
            {
                count = m_Impl->detectFaces(pixels, image.width, image.height, image.nChannels, box, faces.Length, minFaceScale, maxFaceScale, useRefinementStep);
            }
            for (int i = 0; i < count; i++)
            {
                faces[i] = new VSRect { x = boxes[4 * i], y = boxes[4 * i + 1], width = boxes[4 * i + 2], height = boxes[4 * i + 3] };
            }
            GC.KeepAlive(this);
            return count;
        }

        /// <summary>
        /// True if initialization successful
        /// </summary>
        public bool Initialized
        {
            get
            {
                // False until Initialize succeeds, and false again once disposal has run.
                return m_initialized;
            }
        }

        /// <HIDDEN />
        /// <summary>
        /// Deletes the native VisageFeaturesDetector instance.
        /// </summary>
        unsafe private void DisposeUnmanagedResources()
        {
            // Cleared first, so Initialized reads false after disposal even when no native object
            // was held.
            m_initialized = false;
            VisageSDK.VisageFeaturesDetector* tmp = m_Impl;
            if (tmp != null)
            {
                // clear() runs before the block is freed. Nulling m_Impl makes a second Dispose or
                // the finalizer a no-op.
                m_Impl->clear();
                Marshal.FreeHGlobal((IntPtr)tmp);
                m_Impl = null;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Delayed detector initialization
        /// </summary>
        unsafe private bool Initialize()
        {
            // Stores the result of each attempt, so a failed retry turns Initialized back to
            // false. Requires m_Impl to be non-null.
            m_initialized = m_Impl->initialize();
            GC.KeepAlive(this);
            return m_initialized;
        }

        /// <HIDDEN />
        /// Dispose method
        /// <param name="disposing">bool</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches release only the native object, so finalization and an explicit
            // Dispose take the same path.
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
            GC.SuppressFinalize(this);
        }
    }
}
