/*
 * Records, converts and plays back AVI files through the main window built by AppWindow, then
 * checks the files directly through the playback API. Read opens a file, checks that its type
 * agrees with its bit depth, and returns the frame count, width, height and bits, with the frame
 * rate in an out parameter. StartRecording fills the raw file name and time boxes and clicks
 * Record. RecordFor also waits for the Record caption to come back to "Rec&ord". Each test owns an
 * AppWindow in a using block, so its cameras are reset, its temp folder is deleted and any thread
 * exception fails the test on Dispose. Message box texts collect in app.Messages and are compared
 * exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lumenera.USB;
using Xunit;

namespace AVIacquisition.Tests
{
    /// <summary>
    /// Jobs 11 to 13: recording, converting and playing back AVI files from the main window.
    /// </summary>
    public class AviJobsTests
    {
        /// <summary>
        /// Frame count, rate, size and bit depth of an AVI file, as the playback API reads them.
        /// </summary>
        internal static long[] Read(string file, out float rate)
        {
            // A zero handle means the file could not be opened, so this assert fails before any
            // other playback call is made with it.
            IntPtr h = dll.LucamPreviewAVIOpen(file);
            Assert.NotEqual(IntPtr.Zero, h);
            int width = 0, height = 0, bits = 0;
            // Starts at zero and is filled by ref, together with width, height and bits, by
            // LucamPreviewAVIGetFormat.
            dll.LucamAviFileType type = 0;
            Assert.True(dll.LucamPreviewAVIGetFormat(h, ref width, ref height, ref type, ref bits));
            // The type must match the depth: an 8-bit raw.lvi must read AVIFILE_RAW8, and a 24-bit
            // converted rgb.avi must read AVIFILE_SAVE_AS_STD8.
            Assert.Equal(bits == 8 ? dll.LucamAviFileType.AVIFILE_RAW8 : dll.LucamAviFileType.AVIFILE_SAVE_AS_STD8, type);
            rate = api.PreviewAVIGetFrameRate(h);
            // Callers index this order: [0] is the frame count, and [1..3] is compared with {
            // width, height, bits } through Skip(1).
            long[] info = { api.PreviewAVIGetFrameCount(h), width, height, bits };
            // Each successful read closes its handle before returning, so no playback handle stays
            // open on the file.
            Assert.True(dll.LucamPreviewAVIClose(h));
            return info;
        }

        /// <summary>
        /// Starts recording into raw.lvi in the test's folder, for a time or (-1) until stopped.
        /// </summary>
        internal static string StartRecording(AppWindow app, string seconds)
        {
            // Always the same name inside the per-test folder, so each test records into a fresh
            // raw.lvi that Dispose removes.
            string raw = Path.Combine(app.Folder, "raw.lvi");
            app.Box("RawFileNameTB").Text = raw;
            // Typed unparsed, exactly as callers give it: "0.5", "1", "2" or "-1".
            app.Box("timeTB").Text = seconds;
            // Click pumps messages for 50 ms after the click, so the recording tab already exists
            // when this returns.
            app.Click("RecordBtn");
            return raw;
        }

        /// <summary>
        /// Records for a time and waits for the recording to stop by itself.
        /// </summary>
        internal static string RecordFor(AppWindow app, string seconds)
        {
            string raw = StartRecording(app, seconds);
            // The caption returning to "Rec&ord" is the only sign of completion used; WaitFor
            // gives up after 10 s and the assert fails.
            Assert.True(AppWindow.WaitFor(() => app.Find<Button>("RecordBtn").Text == "Rec&ord"));
            return raw;
        }

        [Fact]
        public void TimedRecordingShowsProgressAndStopsByItself()
        {
            using (AppWindow app = new AppWindow())
            {
                string raw = StartRecording(app, "1");
                // The recording tab is named after the serial of the first camera, which is
                // selected at start.
                Assert.Equal("AVI 30551", app.Output.SelectedTab.Text);
                Control preview = app.Output.SelectedTab.Controls.Find("AviPreview", true).Single();
                // Needs the label text to be exactly "5" at some poll; WaitFor checks it every 10
                // ms while pumping messages.
                Assert.True(AppWindow.WaitFor(() => AppWindow.Status(preview, "FrameCounterLabel") == "5"));
                Assert.Equal("Mode: Recording", AppWindow.Status(preview, "ModeLabel"));
                // Only the prefix is checked, so any elapsed time under ten seconds passes.
                Assert.StartsWith("Recording Time: 00:00:0", AppWindow.Status(preview, "ElapseTimeLabel"));
                Assert.NotNull(AppWindow.Find<PictureBox>(preview, "VideoPanel").BackgroundImage);

                // After one second the recording stops by itself, removes its tab and leaves the
                // camera not streaming.
                Assert.True(AppWindow.WaitFor(() => app.Find<Button>("RecordBtn").Text == "Rec&ord"));
                Assert.Equal(0, app.Output.TabCount);
                Assert.False(app.Camera.IsStreaming);
                float rate;
                long[] info = Read(raw, out rate);
                // A one-second take may hold anywhere from 16 to 20 frames, while size and depth
                // must be exactly the first camera's 800x600 at 8 bits.
                Assert.InRange(info[0], 16, 20);
                Assert.Equal(new long[] { 800, 600, 8 }, info.Skip(1));
                Assert.Equal(15f, rate);
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void RecordingWithoutPreviewRunsUntilStopped()
        {
            using (AppWindow app = new AppWindow())
            {
                // Index 1 selects the second camera, whose 640x480 format and 25 fps rate are
                // checked below.
                app.Find<ComboBox>("connectionCB").SelectedIndex = 1;
                // With preview unticked the recording tab still opens, but VideoPanel never gets a
                // background image.
                app.Find<CheckBox>("PreviewCB").Checked = false;
                // "-1" keeps recording until RecordBtn is clicked again; meanwhile its caption
                // reads "St&op".
                string raw = StartRecording(app, "-1");
                VelriVex.AviPreview preview = (VelriVex.AviPreview)app.Output.SelectedTab.Controls.Find("AviPreview", true).Single();
                Assert.Equal(DockStyle.Fill, preview.Dock);
                // 1.5 s at 25 fps is about 37 frames, which leaves room for the "more than 25"
                // check below.
                AppWindow.Pump(1500);
                Assert.Equal("St&op", app.Find<Button>("RecordBtn").Text);
                Assert.Null(AppWindow.Find<PictureBox>(preview, "VideoPanel").BackgroundImage);
                app.Click("RecordBtn");
                // Read straight after the stop click, so it can be compared with the frame count
                // of the closed file.
                int counted = preview.FrameCounter;
                Assert.Equal("Mode: Stop", AppWindow.Status(preview, "ModeLabel"));
                Assert.Equal(0, app.Output.TabCount);
                float rate;
                long[] info = Read(raw, out rate);
                Assert.True(counted > 25);
                // The frames counted on screen must equal the frames written, exactly.
                Assert.Equal(counted, info[0]);
                Assert.Equal(new long[] { 640, 480, 8 }, info.Skip(1));
                Assert.Equal(25f, rate);
            }
        }

        [Fact]
        public void ConvertWritesAStandardAviAfterCaptureAndOnDemand()
        {
            using (AppWindow app = new AppWindow())
            {
                // Set before recording, so the automatic conversion writes into the temp folder.
                string rgb = Path.Combine(app.Folder, "rgb.avi");
                app.Box("RgbFileNameTB").Text = rgb;
                // With ConvertCB ticked the window converts as soon as the recording stops.
                app.Find<CheckBox>("ConvertCB").Checked = true;
                string raw = RecordFor(app, "0.5");
                // Checked right after RecordFor returns, while conversion is still running; the
                // status form must be gone once the button reads "Convert" again.
                Assert.True(Application.OpenForms.OfType<ConvertingStatus>().Any());
                Assert.Equal("Converting", app.Find<Button>("ConvertBtn").Text);
                Assert.True(AppWindow.WaitFor(() => app.Find<Button>("ConvertBtn").Text == "Convert"));
                Assert.False(Application.OpenForms.OfType<ConvertingStatus>().Any());
                float rate;
                long frames = Read(raw, out rate)[0];
                // The converted file keeps the frame count, size and rate but has 24 bits, so Read
                // expects the standard type for it.
                Assert.Equal(new long[] { frames, 800, 600, 24 }, Read(rgb, out rate));
                Assert.Equal(15f, rate);

                string again = Path.Combine(app.Folder, "again.avi");
                app.Box("RgbFileNameTB").Text = again;
                // On demand, ConvertBtn converts the last raw file again, this time into the new
                // name.
                app.Click("ConvertBtn");
                Assert.True(AppWindow.WaitFor(() => app.Find<Button>("ConvertBtn").Text == "Convert"));
                Assert.Equal(new long[] { frames, 800, 600, 24 }, Read(again, out rate));
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void PlaybackPlaysPausesSeeksAndSteps()
        {
            using (AppWindow app = new AppWindow())
            {
                // Two seconds at 15 fps gives enough frames to seek to frame 16 and to play past
                // 17 below.
                string raw = RecordFor(app, "2");
                app.Box("FileTB").Text = raw;
                app.Click("PlayBtn");
                // The playback tab takes the full file path plus " Playback".
                Assert.Equal(raw + " Playback", app.Output.SelectedTab.Text);
                Assert.Equal("Stop", app.Find<Button>("PlayBtn").Text);
                // The AVI properties stay locked while playing and are enabled again once Play is
                // clicked to stop.
                Assert.False(app.Find<GroupBox>("AviPropertiesGB").Enabled);
                Control player = app.Output.SelectedTab.Controls.Find("AVIPlayBack", true).Single();
                // Reads the current frame from the player's own private handle, independently of
                // any label.
                Func<long> position = () => api.PreviewAVIGetPositionFrame((IntPtr)AppWindow.Field(player, "aviFileHandle"));
                Assert.True(AppWindow.WaitFor(() => position() >= 5));
                // Any label text other than "frame" shows that a frame status has been written.
                Assert.True(AppWindow.WaitFor(() => AppWindow.Status(player, "FrameStatusLabel") != "frame"));
                Assert.NotNull(AppWindow.Find<PictureBox>(player, "VideoPanel").BackgroundImage);

                AppWindow.Find<Button>(player, "PauseBtn").PerformClick();
                Assert.Equal("Re-Start", AppWindow.Find<Button>(player, "PauseBtn").Text);
                NumericUpDown frame = AppWindow.Find<NumericUpDown>(player, "UDFrame");
                // Setting UDFrame seeks; the status label shows the frame padded to four digits.
                frame.Value = 3;
                Assert.True(AppWindow.WaitFor(() => AppWindow.Status(player, "FrameStatusLabel") == "Current Frame:0003"));
                // A box that holds no number is reported.
                AppWindow.Find<TextBox>(player, "SecTB").Text = "";
                // The empty box is reported through a message box that AppWindow answers and
                // records.
                AppWindow.Find<Button>(player, "SetTimePosBtn").PerformClick();
                Assert.Equal(new[] { "The time position is not valid." }, app.Messages);
                AppWindow.Find<TextBox>(player, "SecTB").Text = "1";
                AppWindow.Find<TextBox>(player, "MsTB").Text = "100";
                AppWindow.Find<Button>(player, "SetTimePosBtn").PerformClick();
                // 1.1 s at 15 frames a second is frame 16, shown from 1.0666 s.
                Assert.True(AppWindow.WaitFor(() => AppWindow.Status(player, "FrameStatusLabel") == "Current Frame:0016"));
                // Milliseconds are cut, not rounded: 16/15 = 1.0666 s shows as 00:01.066, not
                // .067.
                Assert.Equal("Current Time Position: 00:01.066", AppWindow.Status(player, "TimeStatusLabel"));

                // Cleared so that Single() below sees only the info box.
                app.Messages.Clear();
                ((ToolStripMenuItem)AppWindow.Field(player, "aVIInfoToolStripMenuItem")).PerformClick();
                float rate;
                long frames = Read(raw, out rate)[0];
                Assert.Contains("800x600  8Bits type:AVIFILE_RAW8", app.Messages.Single());
                // The info text gives the rate with two decimals.
                Assert.Contains(frames + " frames at frame rate of 15.00FPS", app.Messages.Single());

                AppWindow.Find<Button>(player, "PauseBtn").PerformClick();
                Assert.Equal("Pause", AppWindow.Find<Button>(player, "PauseBtn").Text);
                // Resumed playback must run past frame 17, beyond the seek target of 16.
                Assert.True(AppWindow.WaitFor(() => position() > 17));

                // previous starts at the current frame, so the first step is not taken as a loop;
                // highest starts at 0, so the check below catches any step at all.
                decimal highest = 0, previous = frame.Value;
                bool looped = false;
                frame.ValueChanged += (s, e) =>
                {
                    // The frame number falling below the last value seen means that stepping
                    // wrapped round.
                    looped |= frame.Value < previous;
                    highest = Math.Max(highest, previous = frame.Value);
                };
                // A rate of zero, or no number, is reported and steps nothing.
                TextBox fps = AppWindow.Find<TextBox>(player, "TBFps");
                CheckBox fpsMode = AppWindow.Find<CheckBox>(player, "CBFps");
                app.Messages.Clear();
                // A rate of "0" with CBFps ticked gives one message and, 300 ms later, still no
                // step.
                fps.Text = "0";
                fpsMode.Checked = true;
                AppWindow.Pump(300);
                Assert.Equal(0, highest);
                fpsMode.Checked = false;
                fps.Text = "10";
                // CBLoop is ticked before stepping starts, so stepping wraps to the first frame
                // instead of stopping.
                AppWindow.Find<CheckBox>(player, "CBLoop").Checked = true;
                fpsMode.Checked = true;
                // The pause button is hidden while stepping at a set rate.
                Assert.False(AppWindow.Find<Button>(player, "PauseBtn").Visible);
                // Steps up to the last frames, then loops back to the first.
                Assert.True(AppWindow.WaitFor(() => looped));
                // The highest frame reached is one of the last three: for a 30-frame file, 27 to
                // 29.
                Assert.InRange(highest, frames - 3, frames - 1);
                fps.Text = "x";
                // Return is raised through the protected OnKeyUp; the two expected messages come
                // from the "0" above and from this "x".
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fps, new object[] { new KeyEventArgs(Keys.Return) });
                Assert.Equal(new[] { "The FPS value is not valid.", "The FPS value is not valid." }, app.Messages);

                app.Click("PlayBtn");
                // Clicking Play while playing stops playback: the tab closes and the caption goes
                // back to "Play".
                Assert.Equal(0, app.Output.TabCount);
                Assert.Equal("Play", app.Find<Button>("PlayBtn").Text);
                Assert.True(app.Find<GroupBox>("AviPropertiesGB").Enabled);

                // Closing the tab of a file whose path names Video and AVI closes the playback
                // alone.
                string folder = Path.Combine(app.Folder, "Video AVI");
                // The folder's name puts both Video and AVI in the file's path.
                Directory.CreateDirectory(folder);
                File.Copy(raw, Path.Combine(folder, "take.lvi"));
                app.Box("FileTB").Text = Path.Combine(folder, "take.lvi");
                app.Click("PlayBtn");
                app.CloseSelectedTab();
                Assert.Equal(0, app.Output.TabCount);
                Assert.False(app.Camera.IsStreaming);
                Assert.Equal("Play", app.Find<Button>("PlayBtn").Text);
            }
        }

        [Fact]
        public void APlayerClosesReopensAndStepsAgain()
        {
            using (AppWindow app = new AppWindow())
            using (Form host = new Form())
            {
                // The player is built outside the main window on the window's camera and hosted in
                // its own form.
                string raw = RecordFor(app, "1");
                VelriVex.AVIPlayBack player = new VelriVex.AVIPlayBack(app.Camera);
                host.Controls.Add(player);
                // Shown so that the player's controls have window handles while it plays.
                host.Show();
                // A file closed without playing, and closed again.
                Assert.True(player.AviOpenFile(raw));
                Assert.True(player.AviCloseFile());
                // A second close of an already closed file still returns true.
                Assert.True(player.AviCloseFile());

                // Paused, resumed and closed: a file opened anew plays with its status shown.
                Assert.True(player.AviOpenFile(raw));
                Assert.True(player.AviPlayBackPlay());
                Assert.True(player.AviPlayBackPause());
                Assert.True(player.AviPlayBackPlay());
                Assert.True(player.AviCloseFile());
                Assert.True(player.AviOpenFile(raw));
                Assert.True(player.AviPlayBackPlay());
                ((ToolStripItem)AppWindow.Field(player, "FrameStatusLabel")).Text = "frame";
                Assert.True(AppWindow.WaitFor(() => AppWindow.Status(player, "FrameStatusLabel") != "frame"));

                // Stopped, then stepped at a frame rate.
                Assert.True(player.AviPlayBackStop());
                // Ticking CBFps after a stop starts stepping at whatever TBFps holds; UDFrame
                // reaching 2 shows that steps happened.
                AppWindow.Find<CheckBox>(player, "CBFps").Checked = true;
                Assert.True(AppWindow.WaitFor(() => AppWindow.Find<NumericUpDown>(player, "UDFrame").Value >= 2));
                Assert.True(player.AviPlayBackStop());
                Assert.True(player.AviCloseFile());
                // Pumped so that pending messages run before Dispose checks for thread exceptions.
                AppWindow.Pump(600);
                Assert.Empty(app.Messages);
            }
        }
    }
}
