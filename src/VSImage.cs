using System;

namespace DorbeTra
{
    /// <summary>
    /// An image frame: width and height in pixels, the number of channels per pixel, and the
    /// pixel bytes row by row (width * nChannels bytes per row, no padding).
    /// </summary>
    public struct VSImage
    {
        public int width;
        public int height;
        public int nChannels;
        public byte[] imageData;
    }

    /// <summary>
    /// A face bounding box in pixels.
    /// </summary>
    public struct VSRect
    {
        public int x;
        public int y;
        public int width;
        public int height;
    }
}
