/*
 * Checks that a face analyser opens on both an existing and a missing data folder and resets its
 * streams without throwing. Also checks that a new recognition gallery is empty, refuses to remove
 * index 0, stays empty after a reset, and survives a second Dispose.
 */
using System.IO;
using DorbeTra;
using Xunit;

namespace DorbeTra.Tests
{
    public class AnalysisTests
    {
        [Fact]
        public void AnalyserResetsStreamsOnAnyDataPath()
        {
            foreach (string path in new[] { Path.GetTempPath(), Path.Combine(Path.GetTempPath(), "no-such-folder") })
            {
                using VisageFaceAnalyser analyser = new VisageFaceAnalyser(path);
                analyser.resetStreamAnalysis();
                analyser.resetStreamAnalysis(0);
            }
        }

        [Fact]
        public void NewGalleryIsEmpty()
        {
            using VisageFaceRecognition recognition = new VisageFaceRecognition();
            Assert.True(recognition.GetDescriptorSize() > 0);
            Assert.Equal(0, recognition.GetDescriptorCount());
            // Removing from an empty gallery returns 0 rather than throwing.
            Assert.Equal(0, recognition.RemoveDescriptor(0));
            recognition.ResetGallery();
            Assert.Equal(0, recognition.GetDescriptorCount());
            recognition.Dispose(); // the using block disposes it a second time
        }
    }
}
