using System;

namespace DorbeTra
{
    /// <summary>
    /// One screen-space gaze sample: its index and the x, y screen position.
    /// </summary>
    public class ScreenSpaceGazeData
    {
        public int index;
        public float x;
        public float y;

        /// <summary>
        /// Copies a native sample into a new managed one.
        /// </summary>
        unsafe public static ScreenSpaceGazeData unmanagedToManagedScreenSpaceGazeData(VisageSDK.ScreenSpaceGazeData* data_sdk)
        {
            ScreenSpaceGazeData data_wrap = new ScreenSpaceGazeData();
            data_wrap.index = data_sdk->index;
            data_wrap.x = data_sdk->x;
            data_wrap.y = data_sdk->y;
            return data_wrap;
        }

        /// <summary>
        /// Copies a managed sample into a native value, as the native repository takes it.
        /// </summary>
        public static VisageSDK.ScreenSpaceGazeData managedToUnmanagedScreenSpaceGazeData(ScreenSpaceGazeData data_wrap)
        {
            VisageSDK.ScreenSpaceGazeData data_sdk;
            data_sdk.index = data_wrap.index;
            data_sdk.x = data_wrap.x;
            data_sdk.y = data_wrap.y;
            return data_sdk;
        }
    }
}
