using DorbeTra;

namespace DorbeTra.Tests
{
    static class Frames
    {
        /// <summary>A one-channel 100x80 frame; each box (x, y, width, height, value) is painted.</summary>
        public static VSImage Make(params (int x, int y, int width, int height, byte value)[] boxes)
        {
            VSImage frame = new VSImage { width = 100, height = 80, nChannels = 1, imageData = new byte[100 * 80] };
            foreach (var b in boxes)
                for (int y = b.y; y < b.y + b.height; y++)
                    for (int x = b.x; x < b.x + b.width; x++)
                        frame.imageData[y * frame.width + x] = b.value;
            return frame;
        }

        /// <summary>A 30x40 face at (10, 10), its lower half bright (scale 0.5, hasMask 0.5), and a
        /// dark 10x10 face at (60, 20) (scale 0.125, hasMask 0).</summary>
        public static VSImage TwoFaces()
        {
            return Make((10, 10, 30, 20, 60), (10, 30, 30, 20, 200), (60, 20, 10, 10, 50));
        }
    }
}
