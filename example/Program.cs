/*
 * Builds a 160x120 one-channel frame of two bright squares on black, prints the library version,
 * and runs face detection on the frame. It then tracks faces on the same frame and runs an online
 * gaze calibration, printing each result. The detector and the tracker are disposed by their using
 * blocks. The gaze repository and the FaceData objects are disposed by hand.
 */
using System;
using DorbeTra;

// A 160x120 grey frame with two "faces": bright boxes on a black background.
VSImage frame = new VSImage { width = 160, height = 120, nChannels = 1, imageData = new byte[160 * 120] };
// Fills a size-by-size square from its top-left corner, indexing the row-major buffer as y * width
// + x. Nothing checks bounds, so each square must lie inside the frame.
void Paint(int left, int top, int size, byte value)
{
    for (int y = top; y < top + size; y++)
        for (int x = left; x < left + size; x++)
            frame.imageData[y * frame.width + x] = value;
}
// This square covers x and y 20..79 and the next covers x 110..133, y 40..63, so both fit in
// 160x120 and never touch.
Paint(20, 20, 60, 200);
Paint(110, 40, 24, 90);

Console.WriteLine($"Version: {VisageSDKVersion.Get()}");

using (VisageFeaturesDetector detector = new VisageFeaturesDetector())
{
    // Only the first count entries hold boxes, so only those are printed.
    VSRect[] faces = new VSRect[4];
    int count = detector.DetectFaces(frame, faces);
    Console.WriteLine($"Detected {count} faces");
    for (int i = 0; i < count; i++)
        Console.WriteLine($"  face {i}: x={faces[i].x} y={faces[i].y} {faces[i].width}x{faces[i].height}");
}

using (VisageGazeTracker tracker = new VisageGazeTracker())
{
    FaceData[] faceData = { new FaceData(), new FaceData() };
    int[] statuses = tracker.Track(frame, faceData);
    for (int i = 0; i < statuses.Length; i++)
        Console.WriteLine($"Track face {i}: status {statuses[i]}, HasMask {faceData[i].HasMask}");

    // Calibration goes in this order: init, then the points, then finalize.
    tracker.InitOnlineGazeCalibration();
    tracker.AddGazeCalibrationPoint(0.1f, 0.1f);
    tracker.AddGazeCalibrationPoint(0.9f, 0.1f);
    tracker.AddGazeCalibrationPoint(0.5f, 0.9f);
    tracker.FinalizeOnlineGazeCalibration();
    // Starts as null and is filled by the ref call, which is why it can be read and disposed
    // afterwards.
    ScreenSpaceGazeRepository repository = null;
    Console.WriteLine($"Gaze estimations: {tracker.GetGazeEstimations(ref repository)}");
    for (int i = 0; i < repository.GetCount(); i++)
    {
        ScreenSpaceGazeData sample = repository.Get(i);
        Console.WriteLine($"  sample {sample.index}: ({sample.x}, {sample.y})");
    }
    repository.Dispose();
    foreach (FaceData data in faceData)
        data.Dispose();
}
