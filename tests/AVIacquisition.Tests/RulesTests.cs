/*
 * Checks, through xUnit facts, how the camera app behaves around streaming, camera lookup and
 * refused actions. The first two tests drive a CamObject and a CamManager directly. The others run
 * an AppWindow harness: they fill text boxes and click buttons by control name, then compare the
 * messages the app showed, in order, with app.Messages. Recordings are written under app.Folder.
 * The AviJobsTests helpers start recordings and read them back, and the tests treat the first
 * element of each read as the file's frame count.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lumenera.USB;
using Xunit;

namespace AVIacquisition.Tests
{
    /// <summary>
    /// The rules the jobs rest on: stream state, camera lookup, and the refusals that show a
    /// message.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// IsStreaming is the OR of the two flags, so it turns false only once both are cleared.
        /// </summary>
        [Fact]
        public void StreamingLastsWhileEitherStreamRuns()
        {
            api.SelectExternInterface(dll.LucamExternalInterface.USB);
            CamObject cam = new CamObject(1, dll.LucamExternalInterface.USB);
            cam.IsStreamingVideo = true;
            cam.IsStreamingAVI = true;
            cam.IsStreamingVideo = false;
            Assert.True(cam.IsStreaming);
            cam.IsStreamingAVI = false;
            Assert.False(cam.IsStreaming);
            cam.IsStreamingAVI = true;
            // Video is already false here, so clearing it again must not drop the state that AVI
            // alone keeps up.
            cam.IsStreamingVideo = false;
            Assert.True(cam.IsStreaming);
            cam.disconnect();
            Assert.False(cam.isConnected());
        }

        [Fact]
        public void CamerasAreFoundBySerialAndGigeByMacText()
        {
            CamManager cameras = new CamManager();
            // The test expects exactly two cameras to be visible when it runs.
            Assert.Equal(2, cameras.count);
            CamObject gige = cameras.findCamera("00:1A:6D:01:23:45");
            Assert.Equal(dll.LucamExternalInterface.GigEyeTM, gige.getHardwareInterface());
            // A match needs both the id and the text, so the same MAC text with another id is not
            // found.
            Assert.True(cameras.isCamInList(0x1C6, "00:1A:6D:01:23:45"));
            Assert.False(cameras.isCamInList(0x9C, "00:1A:6D:01:23:45"));
            Assert.Null(cameras.findCamera("74565"));
            // Each list entry reads as the id in hex, " - ", then the serial.
            Assert.Equal("0x9C - 30551", cameras.getCameraList()[0]);
            // After a refresh, an object obtained earlier is no longer connected, but looking up
            // the same serial again still works.
            cameras.RefreshCameraList();
            Assert.False(gige.isConnected());
            Assert.True(cameras.findCamera("30551").isColor());
        }

        [Fact]
        public void RecordingAndPreviewExcludeEachOther()
        {
            using (AppWindow app = new AppWindow())
            {
                app.Box("RawFileNameTB").Text = Path.Combine(app.Folder, "raw.lvi");
                app.Box("timeTB").Text = "-1";
                // Only two clicks in this sequence are refused with a message: Record while the
                // preview runs, and Update while recording.
                app.Click("PreviewBtn");
                app.Click("RecordBtn");
                app.Click("PreviewBtn");
                app.Click("RecordBtn");
                app.Click("RecordBtn");
                app.Click("UpdateBtn");
                Assert.True(app.Camera.IsStreamingAVI);
                app.Click("RecordBtn");
                // The Record click at 65 ends the recording, so no stream is left running.
                Assert.Equal(new[] {
                    "Camera is currently streaming, please close preview stream",
                    "You are currently recording some video, please stop this process before changing camera properties" }, app.Messages);
                Assert.False(app.Camera.IsStreaming);
            }
        }

        [Fact]
        public void PausedRecordingResumesIntoTheSameFileAndAStopStartsAfresh()
        {
            using (AppWindow app = new AppWindow())
            {
                string raw = AviJobsTests.StartRecording(app, "-1");
                VelriVex.AviPreview preview = (VelriVex.AviPreview)app.Output.SelectedTab.Controls.Find("AviPreview", true).Single();
                Assert.True(AppWindow.WaitFor(() => preview.FrameCounter >= 5));
                // Pausing freezes the counter. It is read after 100 ms and must not move during
                // the next 500 ms.
                Assert.True(preview.AviStreamPause());
                AppWindow.Pump(100);
                int paused = preview.FrameCounter;
                AppWindow.Pump(500);
                Assert.Equal(paused, preview.FrameCounter);
                Assert.Equal("Mode: Recording Pause", AppWindow.Status(preview, "ModeLabel"));
                // A start while paused resumes the paused recording. The name given is not used,
                // so no file with that name appears.
                Assert.True(preview.AviStreamStart("ignored.lvi"));
                Assert.True(AppWindow.WaitFor(() => preview.FrameCounter >= paused + 5));
                app.Click("RecordBtn");
                float rate;
                long frames = AviJobsTests.Read(raw, out rate)[0];
                // The file holds the frames from before and after the pause, so its count must
                // exceed the paused count.
                Assert.True(frames >= paused + 3);
                Assert.Equal(frames, preview.FrameCounter);
                Assert.False(File.Exists("ignored.lvi"));

                // Paused and stopped, the recorder starts a new file, counting from zero to its
                // frame limit.
                string second = Path.Combine(app.Folder, "second.lvi");
                // This run also writes to raw. Stopping it after a pause fixes raw's count, which
                // must not change while the next file records.
                Assert.True(preview.AviStreamStart(raw));
                Assert.True(AppWindow.WaitFor(() => preview.FrameCounter >= 10));
                Assert.True(preview.AviStreamPause());
                Assert.True(preview.AviStreamStop());
                frames = AviJobsTests.Read(raw, out rate)[0];
                int finishedAt = 0;
                // This start passes a callback and a limit of 5. The callback stores the counter
                // when it fires.
                Assert.True(preview.AviStreamStart(second, (MethodInvoker)delegate { finishedAt = preview.FrameCounter; }, 5));
                Assert.True(AppWindow.WaitFor(() => finishedAt > 0));
                Assert.True(preview.AviStreamStop());
                // The counter the callback reads may already be a few frames past the limit of 5.
                Assert.InRange(finishedAt, 6, 8);
                Assert.Equal(frames, AviJobsTests.Read(raw, out rate)[0]);
                Assert.Equal(preview.FrameCounter, AviJobsTests.Read(second, out rate)[0]);
            }
        }

        [Fact]
        public void LongExposureLowersTheRecordingRate()
        {
            using (AppWindow app = new AppWindow())
            {
                app.Box("ExposureTB").Text = "100";
                app.Click("UpdateBtn");
                // With exposure set to 100, a recording of "1" is stored at a rate of 10 and holds
                // 11 to 14 frames.
                string raw = AviJobsTests.RecordFor(app, "1");
                float rate;
                long frames = AviJobsTests.Read(raw, out rate)[0];
                Assert.Equal(10f, rate);
                Assert.InRange(frames, 11, 14);
            }
        }

        [Fact]
        public void MissingFilesAreRefused()
        {
            using (AppWindow app = new AppWindow())
            {
                // With no raw file name, recording is refused: the button keeps its label and no
                // output tab opens.
                app.Box("RawFileNameTB").Text = "";
                app.Click("RecordBtn");
                Assert.False(app.Camera.IsStreaming);
                app.Click("RecordBtn");
                Assert.Equal("Rec&ord", app.Find<Button>("RecordBtn").Text);
                Assert.Equal(0, app.Output.TabCount);

                app.Box("FileTB").Text = Path.Combine(app.Folder, "none.lvi");
                // A missing file cannot be played, so the button keeps "Play" and no tab is added.
                app.Click("PlayBtn");
                Assert.Equal("Play", app.Find<Button>("PlayBtn").Text);
                Assert.Equal(0, app.Output.TabCount);

                app.Box("RawFileNameTB").Text = Path.Combine(app.Folder, "none.lvi");
                app.Click("ConvertBtn");
                // Conversion reports its refusal asynchronously, so the test waits for the button
                // to read "Convert" again before checking that no ConvertingStatus form stays
                // open.
                Assert.True(AppWindow.WaitFor(() => app.Find<Button>("ConvertBtn").Text == "Convert"));
                Assert.False(Application.OpenForms.OfType<ConvertingStatus>().Any());
                Assert.Equal(new[] { "Cannot start AVI Recording stream", "Was not able to open selected file.", "The RAW file is invalid" }, app.Messages);
            }
        }

        [Fact]
        public void ADisconnectedCameraIsReported()
        {
            using (AppWindow app = new AppWindow())
            {
                // Closing the handle through the API, outside the app, leaves the app holding a
                // dead camera. Each of the three clicks below then reports that in its own
                // message.
                api.CameraClose(app.Camera.getHandle());
                app.Click("SnapshotBtn");
                app.Click("VersionBtn");
                app.Click("RefreshBtn");
                Assert.Equal(new[] { "Not connected to camera.", "Camera is no  longue valid", "Not connected to camera." }, app.Messages);
            }
        }
    }
}
