/*
 * Wraps a native VisageSDK face analyser in a managed disposable object. The constructor reserves
 * an unmanaged block, builds the native analyser in it and passes the data path to Init. The reset
 * methods then forward to the native object through m_Impl. Dispose and the finalizer both go
 * through DisposeUnmanagedResources. Each method ends with GC.KeepAlive(this), so the finalizer
 * cannot run while a native call is still using m_Impl.
 */
using System;
using System.Runtime.InteropServices;

namespace DorbeTra
{
    /// <summary>
    /// Face analyser.
    /// </summary>
    public partial class VisageFaceAnalyser : IDisposable
    {
        /// <summary>
        /// Owned unmanaged block holding the native analyser, null after disposal;
        /// resetStreamAnalysis dereferences it directly, so it must not be called after Dispose.
        /// </summary>
        unsafe private VisageSDK.VisageFaceAnalyser* m_Impl;

        /// <summary>
        /// Creates a VisageFaceAnalyser to perform analysis on a video sequence.
        /// </summary>
        /// <param name="dataPath">Path to the data used for analysis.</param>
        unsafe public VisageFaceAnalyser(string dataPath)
        {
            VisageSDK.VisageFaceAnalyser* impl = (VisageSDK.VisageFaceAnalyser*)Marshal.AllocHGlobal(1096);
            bool constructed = false;
            try
            {
                if (impl != null)
                {
                    *impl = new VisageSDK.VisageFaceAnalyser();
                }
                constructed = true;
            }
            finally
            {
                // Frees the block only when the native constructor threw; on success, ownership
                // passes to m_Impl.
                if (!constructed)
                {
                    Marshal.FreeHGlobal((IntPtr)impl);
                }
            }
            m_Impl = impl;
            // Init runs only when the allocation returned a non-null block.
            if (m_Impl != null)
            {
                Init(dataPath);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hands the data path to the native analyser as a zero-terminated 8-bit string.
        /// </summary>
        unsafe private void Init(string dataPath)
        {
            // The path is copied into an unmanaged ANSI buffer, which the finally block frees even
            // if the native init throws.
            IntPtr path = Marshal.StringToHGlobalAnsi(dataPath);
            try
            {
                m_Impl->init((sbyte*)path);
            }
            finally
            {
                Marshal.FreeHGlobal(path);
            }
            GC.KeepAlive(this);
        }

        ~VisageFaceAnalyser()
        {
            Dispose(false);
        }

        unsafe public void resetStreamAnalysis()
        {
            // Passes -1 as the face index to the same native call the other overload uses.
            m_Impl->resetStreamAnalysis(-1);
            GC.KeepAlive(this);
        }

        unsafe public void resetStreamAnalysis(int faceIndex)
        {
            m_Impl->resetStreamAnalysis(faceIndex);
            GC.KeepAlive(this);
        }

        /// <HIDDEN />
        /// <summary>
        /// Deletes the native VisageFaceAnalyser instance.
        /// </summary>
        unsafe private void DisposeUnmanagedResources()
        {
            VisageSDK.VisageFaceAnalyser* tmp = m_Impl;
            if (tmp != null)
            {
                // The native object is cleared before its block is freed, and nulling m_Impl makes
                // a repeat call do nothing.
                m_Impl->clear();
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
            // Both branches do the same work, so Dispose and the finalizer release the analyser
            // identically.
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
