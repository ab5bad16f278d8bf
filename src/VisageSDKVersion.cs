/*
 * Reads the native SDK version pointer and copies its null-terminated bytes into a managed string.
 */
using System;
using VisageSDK;



namespace DorbeTra {
    public class VisageSDKVersion
    {
        public static String Get()
        {
            unsafe 
            {
                return new string((sbyte*)VisageSDK.VisageSDKVFVersion.get());
            }
        }
    }
}
