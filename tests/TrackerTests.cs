/*
 * xUnit tests for the tracker wrapper: the version query, reading and applying configurations,
 * setter validation, per-slot tracking results with Stop and Reset, and repeated Dispose calls.
 * Each test builds its own VisageTracker in a using declaration, so no state is shared between
 * tests. Configurations come from GetTrackerConfiguration, are edited, and only take effect when
 * passed to SetTrackerConfiguration.
 */
using System;
using DorbeTra;
using Xunit;

namespace DorbeTra.Tests
{
    public class TrackerTests
    {
        [Fact]
        public void VersionIsCopiedFromTheNativeString()
        {
            Assert.Equal("0.1.0-stand-in", VisageSDKVersion.Get());
        }

        [Fact]
        public void ConfigurationIsAppliedAndReadBack()
        {
            using VisageTracker tracker = new VisageTracker();
            using VisageConfiguration original = tracker.GetTrackerConfiguration();
            using VisageConfiguration config = new VisageConfiguration(original);
            config.CameraFocus = 5.5f;
            config.RecoveryTimeout = 2f;
            config.EnableSmoothing = 0;
            config.TemporallyDenoiseInput = 1;
            config.ProcessEyes = 0;
            config.RefineLandmarks = 1;
            config.RefineEars = 1;
            config.MinFaceScale = 0.3f;
            config.MaxFaceScale = 0.9f;
            config.FaceDetectorSensitivity = 0.75f;
            config.EnableAuModel = true;
            config.EnableMeshModel = false;
            tracker.SetTrackerConfiguration(config);
            tracker.InterPupillaryDistance = 6.1f;

            using VisageConfiguration read = tracker.GetTrackerConfiguration();
            // Tuples let one assertion compare seven fields; a mismatch reports both whole tuples.
            Assert.Equal((5.5f, 2f, 0, 1, 0, 1, 1), (read.CameraFocus, read.RecoveryTimeout, read.EnableSmoothing,
                read.TemporallyDenoiseInput, read.ProcessEyes, read.RefineLandmarks, read.RefineEars));
            Assert.Equal((0.3f, 0.9f, 0.75f), (read.MinFaceScale, read.MaxFaceScale, read.FaceDetectorSensitivity));
            // The earlier snapshot must still hold its old focus after the set, so
            // GetTrackerConfiguration has to return a detached snapshot rather than a live view.
            Assert.NotEqual(5.5f, original.CameraFocus);
            Assert.Equal(6.1f, tracker.InterPupillaryDistance);
        }

        [Fact]
        public void TracksFacesUntilStoppedAndAfterReset()
        {
            using VisageTracker tracker = new VisageTracker();
            // Three slots are passed for a frame expected to hold two faces, so the last slot
            // should report 0.
            FaceData[] faces = { new FaceData(), new FaceData(), new FaceData() };
            VSImage frame = Frames.TwoFaces();

            // Track returns one status per FaceData slot, in the same order as the array.
            Assert.Equal(new[] { 1, 1, 0 }, tracker.Track(frame, faces));
            Assert.Equal(0.5f, faces[0].HasMask);
            Assert.Equal(0f, faces[1].HasMask);

            using (VisageConfiguration config = tracker.GetTrackerConfiguration())
            {
                // With the minimum scale raised to 0.2, the test expects only the first face to be
                // tracked on the next call.
                config.MinFaceScale = 0.2f;
                tracker.SetTrackerConfiguration(config);
            }
            Assert.Equal(new[] { 1, 0, 0 }, tracker.Track(frame, faces));

            // After Stop, every slot is expected to report 0 until Reset is called.
            tracker.Stop();
            Assert.Equal(new[] { 0, 0, 0 }, tracker.Track(frame, faces));
            tracker.Reset();
            Assert.Equal(new[] { 1, 0, 0 }, tracker.Track(frame, faces));
            foreach (FaceData face in faces)
            {
                // Calling Dispose a second time must not throw.
                face.Dispose();
                face.Dispose();
            }
            // Disposed twice, the old native data must not be handed out again to new FaceData.
            FaceData[] fresh = { new FaceData(), new FaceData() };
            // The new objects must report correct, separate results, which would fail if they
            // shared freed native data.
            Assert.Equal(new[] { 1, 0 }, tracker.Track(frame, fresh));
            Assert.Equal((0.5f, 0f), (fresh[0].HasMask, fresh[1].HasMask));
        }

        [Fact]
        public void ConfigurationRefusesInvalidValues()
        {
            using VisageTracker tracker = new VisageTracker();
            using VisageConfiguration config = tracker.GetTrackerConfiguration();

            // Assert.Throws needs the exact type, so NaN and infinity must raise ArgumentException
            // itself, not ArgumentOutOfRangeException, which derives from it.
            ArgumentException nan = Assert.Throws<ArgumentException>(() => config.MinFaceScale = float.NaN);
            Assert.Equal("MinFaceScale", nan.ParamName);
            Assert.Equal("CameraFocus", Assert.Throws<ArgumentException>(() => config.CameraFocus = float.PositiveInfinity).ParamName);
            Assert.Equal("MinFaceScale", Assert.Throws<ArgumentOutOfRangeException>(() => config.MinFaceScale = 0f).ParamName);
            Assert.Equal("MaxFaceScale", Assert.Throws<ArgumentOutOfRangeException>(() => config.MaxFaceScale = 2f).ParamName);
            Assert.Equal("FaceDetectorSensitivity", Assert.Throws<ArgumentOutOfRangeException>(() => config.FaceDetectorSensitivity = -0.1f).ParamName);
            Assert.Equal("RecoveryTimeout", Assert.Throws<ArgumentOutOfRangeException>(() => config.RecoveryTimeout = -1f).ParamName);
            Assert.Equal("ProcessEyes", Assert.Throws<ArgumentOutOfRangeException>(() => config.ProcessEyes = 5).ParamName);
            Assert.Equal("EnableSmoothing", Assert.Throws<ArgumentOutOfRangeException>(() => config.EnableSmoothing = -1).ParamName);
            // The value is still 0.1, the value read from the tracker, because every rejected set
            // above left it unchanged.
            Assert.Equal(0.1f, config.MinFaceScale);

            // Disposed twice, the old native block must not be shared by two new configurations.
            config.Dispose();
            config.Dispose();
            using VisageConfiguration first = tracker.GetTrackerConfiguration(), second = tracker.GetTrackerConfiguration();
            first.MinFaceScale = 0.3f;
            // Changing the first configuration must not change the second, so each Get has to
            // return its own native block.
            Assert.Equal(0.1f, second.MinFaceScale);
        }
    }
}
