// Stand-in for the closed native face-tracking library: its face finder and features detector.
// A face is a connected region (4-neighbour) of non-zero pixels, a pixel's value being the largest
// of its channels. Its box is the region's bounding box and its scale the box's longer side over
// the frame's shorter side; faces outside [minScale, maxScale] are left out. Faces are reported
// row by row in the order first met, at most as many as asked. There is no refinement step.
// hasMask of a face is the share of its pixels that are bright (value >= 128).
using System;
using System.Collections.Generic;

namespace VisageSDK
{
    internal struct Face
    {
        public int x, y, width, height;
        public float hasMask;
    }

    internal static unsafe class FaceFinder
    {
        public static List<Face> Find(byte* pixels, int width, int height, int nChannels, float minScale, float maxScale, int maxFaces)
        {
            List<Face> faces = new List<Face>();
            bool[] seen = new bool[width * height];
            Stack<int> open = new Stack<int>();
            for (int start = 0; start < width * height && faces.Count < maxFaces; start++)
            {
                if (seen[start] || Value(pixels, start, nChannels) == 0)
                    continue;
                int left = width, top = height, right = -1, bottom = -1, count = 0, bright = 0;
                seen[start] = true;
                open.Push(start);
                while (open.Count > 0)
                {
                    int p = open.Pop(), px = p % width, py = p / width;
                    byte value = Value(pixels, p, nChannels);
                    count++;
                    if (value >= 128)
                        bright++;
                    left = Math.Min(left, px); right = Math.Max(right, px);
                    top = Math.Min(top, py); bottom = Math.Max(bottom, py);
                    Visit(pixels, nChannels, seen, open, px > 0, p - 1);
                    Visit(pixels, nChannels, seen, open, px < width - 1, p + 1);
                    Visit(pixels, nChannels, seen, open, py > 0, p - width);
                    Visit(pixels, nChannels, seen, open, py < height - 1, p + width);
                }
                Face face = new Face { x = left, y = top, width = right - left + 1, height = bottom - top + 1, hasMask = (float)bright / count };
                float scale = (float)Math.Max(face.width, face.height) / Math.Min(width, height);
                if (scale >= minScale && scale <= maxScale)
                    faces.Add(face);
            }
            return faces;
        }

        private static void Visit(byte* pixels, int nChannels, bool[] seen, Stack<int> open, bool inside, int p)
        {
            if (inside && !seen[p] && Value(pixels, p, nChannels) != 0)
            {
                seen[p] = true;
                open.Push(p);
            }
        }

        private static byte Value(byte* pixels, int p, int nChannels)
        {
            byte value = 0;
            for (int c = 0; c < nChannels; c++)
                value = Math.Max(value, pixels[p * nChannels + c]);
            return value;
        }
    }

    public unsafe struct VisageFeaturesDetector
    {
        private int initialized;

        public bool initialize()
        {
            initialized = 1;
            return true;
        }

        public void clear()
        {
            initialized = 0;
        }

        /// <summary>Writes x, y, width, height of each face found into boxes; returns their number.</summary>
        public int detectFaces(byte* pixels, int width, int height, int nChannels, int* boxes, int maxFaces, float minFaceScale, float maxFaceScale, bool useRefinementStep)
        {
            if (initialized == 0)
                return 0;
            List<Face> faces = FaceFinder.Find(pixels, width, height, nChannels, minFaceScale, maxFaceScale, maxFaces);
            for (int i = 0; i < faces.Count; i++)
            {
                boxes[4 * i] = faces[i].x;
                boxes[4 * i + 1] = faces[i].y;
                boxes[4 * i + 2] = faces[i].width;
                boxes[4 * i + 3] = faces[i].height;
            }
            return faces.Count;
        }
    }
}
