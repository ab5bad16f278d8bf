/*
 * Checks that online calibration points come back as estimations with indexes counted from 0.
 * Checks that those estimations calibrate a second tracker offline and still come back after the
 * source repository is disposed. Also fills a repository by hand and checks its count, its first
 * and last index, and Clear.
 */
using DorbeTra;
using Xunit;

namespace DorbeTra.Tests
{
    public class GazeTests
    {
        /// <summary>
        /// Turns the repository into tuples so that Assert.Equal can compare whole sequences.
        /// </summary>
        static (int, float, float)[] Samples(ScreenSpaceGazeRepository repository)
        {
            var samples = new (int, float, float)[repository.GetCount()];
            for (int i = 0; i < samples.Length; i++)
            {
                ScreenSpaceGazeData data = repository.Get(i);
                samples[i] = (data.index, data.x, data.y);
            }
            return samples;
        }

        [Fact]
        public void OnlineCalibrationGivesEstimationsThatCalibrateAnotherTrackerOffline()
        {
            using VisageGazeTracker gaze = new VisageGazeTracker();
            ScreenSpaceGazeRepository repository = null;
            // The tracker is not calibrated yet, so it returns 0, but the repository is still
            // created and holds no samples.
            Assert.Equal(0f, gaze.GetGazeEstimations(ref repository));
            Assert.Equal(0, repository.GetCount());
            repository.Dispose();

            gaze.InitOnlineGazeCalibration();
            gaze.AddGazeCalibrationPoint(0.1f, 0.2f);
            gaze.AddGazeCalibrationPoint(0.5f, 0.5f);
            gaze.AddGazeCalibrationPoint(0.9f, 0.8f);
            gaze.FinalizeOnlineGazeCalibration();
            Assert.Equal(3f, gaze.GetGazeEstimations(ref repository));
            // Indexes count up from 0 in the order the points were added.
            var expected = new[] { (0, 0.1f, 0.2f), (1, 0.5f, 0.5f), (2, 0.9f, 0.8f) };
            Assert.Equal(expected, Samples(repository));
            Assert.Equal((0, 2), (repository.GetFirst(), repository.GetLast()));

            using VisageGazeTracker offline = new VisageGazeTracker();
            // The repository is disposed right after this, so the matching samples below show the
            // offline tracker keeps its own copy.
            offline.InitOfflineGazeCalibration(repository);
            repository.Dispose();
            Assert.Equal(3f, offline.GetGazeEstimations(ref repository));
            Assert.Equal(expected, Samples(repository));
            repository.Dispose();
        }

        [Fact]
        public void RepositoryFilledByHandCountsReadsAndClears()
        {
            using ScreenSpaceGazeRepository repository = new ScreenSpaceGazeRepository();
            Assert.Equal((0, -1, -1), (repository.GetCount(), repository.GetFirst(), repository.GetLast()));

            // The indexes 5 and 7 are stored as given. GetFirst and GetLast return these stored
            // indexes, not positions.
            repository.Add(5, 1f, 2f);
            repository.Add(new ScreenSpaceGazeData { index = 7, x = 3f, y = 4f });
            Assert.Equal(new[] { (5, 1f, 2f), (7, 3f, 4f) }, Samples(repository));
            Assert.Equal((5, 7), (repository.GetFirst(), repository.GetLast()));

            repository.Clear();
            Assert.Equal((0, -1, -1), (repository.GetCount(), repository.GetFirst(), repository.GetLast()));
            repository.Dispose(); // the using block disposes it a second time
        }
    }
}
