/*
 * Runs the features detector on the frames from Frames and checks the count, the order, the scale
 * limits and the array limit. Also checks that feature points are stored, flagged, reset and
 * bounded by group sizes.
 */
using DorbeTra;
using Xunit;

namespace DorbeTra.Tests
{
    public class DetectionTests
    {
        [Fact]
        public void DetectsFacesAndTheirBoxes()
        {
            using VisageFeaturesDetector detector = new VisageFeaturesDetector();
            // The detector reports uninitialized until its first DetectFaces call, as checked
            // further down.
            Assert.False(detector.Initialized);
            VSRect[] faces = new VSRect[4];

            // The large face is painted as two stacked 30x20 boxes that join into one 30x40
            // region. Faces come back in row order, so it comes first.
            Assert.Equal(2, detector.DetectFaces(Frames.TwoFaces(), faces));
            Assert.True(detector.Initialized);
            Assert.Equal(new VSRect { x = 10, y = 10, width = 30, height = 40 }, faces[0]);
            Assert.Equal(new VSRect { x = 60, y = 20, width = 10, height = 10 }, faces[1]);
        }

        [Fact]
        public void DetectionKeepsToTheScaleRangeAndTheArray()
        {
            using VisageFeaturesDetector detector = new VisageFeaturesDetector();
            VSRect[] faces = new VSRect[4];
            // The frame's shorter side is 80, so the small face has scale 10/80 = 0.125 and falls
            // below the 0.2 minimum. The large face has scale 40/80 = 0.5 and stays.
            Assert.Equal(1, detector.DetectFaces(Frames.TwoFaces(), faces, 0.2f));
            Assert.Equal(10, faces[0].x);
            // A 0.3 maximum drops the large face (0.5), so the small face moves to index 0.
            Assert.Equal(1, detector.DetectFaces(Frames.TwoFaces(), faces, 0.1f, 0.3f));
            Assert.Equal(60, faces[0].x);
            // A one-element array limits the result to one face.
            Assert.Equal(1, detector.DetectFaces(Frames.TwoFaces(), new VSRect[1]));
            Assert.Equal(0, detector.DetectFaces(Frames.Make(), faces));
        }

        [Fact]
        public void FeaturePointsAreSetReadAndReset()
        {
            using FeaturePoints points = new FeaturePoints();
            Assert.False(points.FPIsDefined(2, 1));
            points.SetFPPos(2, 1, 0.25f, 0.5f, 0.75f);

            Assert.Equal(new[] { 0.25f, 0.5f, 0.75f }, points.GetFPPos(2, 1));
            Assert.True(points.FPIsDefined(2, 1) && points.FPIsDetected(2, 1));
            Assert.False(points.FPIsDefined(2, 2));
            points.Reset();
            Assert.False(points.FPIsDefined(2, 1) || points.FPIsDetected(2, 1));
            // After Reset, the position reads back as zeros.
            Assert.Equal(new float[3], points.GetFPPos(2, 1));
            points.Dispose(); // the using block disposes it a second time
        }

        [Fact]
        public void FeaturePointBoundsFollowTheGroups()
        {
            for (int group = FeaturePoints.FP_START_GROUP_INDEX; group <= FeaturePoints.FP_END_GROUP_INDEX; group++)
            {
                int size = FeaturePoints.GroupSize(group);
                Assert.True(size > 0);
                // The valid point numbers of each group run from 1 to its size.
                Assert.True(FeaturePoints.FPIsValid(group, 1) && FeaturePoints.FPIsValid(group, size));
                Assert.False(FeaturePoints.FPIsValid(group, 0) || FeaturePoints.FPIsValid(group, size + 1));
            }
            Assert.False(FeaturePoints.FPIsValid(1, 1) || FeaturePoints.FPIsValid(18, 1));
        }
    }
}
