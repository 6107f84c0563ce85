/*
 * Drives the camera controls of the main window: listing and selecting cameras, frame format,
 * preview, snapshots and captures, white balance, colour matrices, versions, closing tabs,
 * browsing for files and folding groups. Each test builds an AppWindow, sets boxes or clicks
 * buttons, then checks the text boxes and output tabs against the camera's state, which it reads
 * straight back through api and dll with the handle from app.Camera. Message boxes are answered OK
 * and their texts collected in Messages, so many tests assert the exact list of messages. File and
 * about dialogs are answered through OnDialog, usually with ChooseFile. Picture takes the bitmap
 * out of a tab, and AppWindow.Mean averages its colours so that brightness and balance can be
 * compared.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lumenera.USB;
using Xunit;

namespace AVIacquisition.Tests
{
    /// <summary>
    /// Jobs 1 to 10 and 14 to 17, clicked in the main window.
    /// </summary>
    public class CameraJobsTests
    {
        /// <summary>
        /// The combo text of each camera; the part after " - " is what getSerialNumber returns and
        /// what names that camera's tabs.
        /// </summary>
        const string ColorName = "0x9C - 30551";
        const string MonoName = "0x1C6 - 00:1A:6D:01:23:45";

        [Fact]
        public void StartListsEveryCameraAndSelectsTheFirst()
        {
            using (AppWindow app = new AppWindow())
            {
                ComboBox combo = app.Find<ComboBox>("connectionCB");
                // Both cameras are listed, colour camera first, and index 0 is selected.
                Assert.Equal(new[] { ColorName, MonoName }, combo.Items.Cast<string>());
                Assert.Equal(0, combo.SelectedIndex);
                // The CameraControl tab follows the selected camera.
                Assert.Equal(ColorName, app.Find<TabControl>("CameraControl").SelectedTab.Text);
                Assert.Equal("800", app.Box("WidthTB").Text);
                Assert.Equal("600", app.Box("HeightTB").Text);
                // These are the values the window reads after ResetCameras: exposure 20, gain 1.
                Assert.Equal("20", app.Box("ExposureTB").Text);
                Assert.Equal("1", app.Box("GainTB").Text);
                Assert.True(app.Find<GroupBox>("CameraPropertiesGB").Enabled);
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void SearchEnumeratesAgainAndReselectsTheFirst()
        {
            using (AppWindow app = new AppWindow())
            {
                ComboBox combo = app.Find<ComboBox>("connectionCB");
                // The second camera is selected first, so that the search's return to index 0
                // shows.
                combo.SelectedIndex = 1;
                // Kept so the search can be shown to close this handle and open a new one.
                IntPtr before = app.Camera.getHandle();
                // The list is filled anew: an emptied combo gets every camera back.
                combo.Items.Clear();
                app.Messages.Clear();
                // Messages are cleared just before, so the assert below sees only what the search
                // reports.
                app.Click("ConnectionBtn");
                Assert.Equal(new[] { ColorName, MonoName }, combo.Items.Cast<string>());
                Assert.Empty(app.Messages);
                Assert.Equal(0, combo.SelectedIndex);
                Assert.Equal("30551", app.Camera.getSerialNumber());
                // A different handle, with the old one no longer valid, shows that the camera was
                // closed and opened again.
                Assert.NotEqual(before, app.Camera.getHandle());
                Assert.False(api.IsCameraValid(before));
                // The first camera's properties are read again, so the width is back to 800.
                Assert.Equal("800", app.Box("WidthTB").Text);
            }
        }

        [Fact]
        public void SelectingACameraFindsItBySerialAndReadsItsProperties()
        {
            using (AppWindow app = new AppWindow())
            {
                // Changing the selection alone, with no button, opens the camera whose serial
                // matches the item.
                app.Find<ComboBox>("connectionCB").SelectedIndex = 1;
                Assert.Equal("00:1A:6D:01:23:45", app.Camera.getSerialNumber());
                Assert.Equal(MonoName, app.Find<TabControl>("CameraControl").SelectedTab.Text);
                Assert.Equal("640", app.Box("WidthTB").Text);
                Assert.Equal("480", app.Box("HeightTB").Text);
                // The matrix group is enabled for the second camera too.
                Assert.True(app.Find<GroupBox>("CCMGB").Enabled);
            }
        }

        [Fact]
        public void RefreshReadsThePropertiesBack()
        {
            using (AppWindow app = new AppWindow())
            {
                // The gain is changed directly on the camera and the width box gets a stray value;
                // Refresh must overwrite both from the camera.
                api.SetProperty(app.Camera.getHandle(), dll.LucamProperty.GAIN, 2.5f);
                app.Box("WidthTB").Text = "12";
                app.Click("RefreshBtn");
                Assert.Equal("800", app.Box("WidthTB").Text);
                // A gain of 2.5f is shown as "2.5".
                Assert.Equal("2.5", app.Box("GainTB").Text);
            }
        }

        [Fact]
        public void UpdateWritesFormatExposureAndGain()
        {
            using (AppWindow app = new AppWindow())
            {
                app.Box("WidthTB").Text = "400";
                app.Box("HeightTB").Text = "300";
                app.Box("XTB").Text = "16";
                app.Box("YTB").Text = "8";
                // A factor of 2 sets subsampling on both axes, as SubSampleX and SubSampleY show
                // below.
                app.Box("FactorTB").Text = "2";
                app.Box("ExposureTB").Text = "10";
                app.Box("GainTB").Text = "2";
                // Ticked, the X flags must read BINNING; unticked below, they must read zero.
                app.Find<CheckBox>("BinnedCB").Checked = true;
                app.Click("UpdateBtn");
                Assert.Empty(app.Messages);
                dll.LucamFrameFormat f = api.GetFormat(app.Camera.getHandle());
                // Compared in this order: width, height, X, Y, SubSampleX, SubSampleY.
                Assert.Equal(new[] { 400, 300, 16, 8, 2, 2 }, new[] { f.Width, f.Height, f.X, f.Y, f.SubSampleX, f.SubSampleY });
                Assert.Equal(dll.LucamFrameFormatFlag.BINNING, f.FlagsX);
                Assert.Equal(10f, api.GetProperty(app.Camera.getHandle(), dll.LucamProperty.EXPOSURE));
                // After the update the boxes still match what was written and read back.
                Assert.Equal("2", app.Box("FactorTB").Text);
                Assert.True(app.Find<CheckBox>("BinnedCB").Checked);

                app.Find<CheckBox>("BinnedCB").Checked = false;
                app.Click("UpdateBtn");
                Assert.Equal((dll.LucamFrameFormatFlag)0, api.GetFormat(app.Camera.getHandle()).FlagsX);
                Assert.False(app.Find<CheckBox>("BinnedCB").Checked);
            }
        }

        [Fact]
        public void UpdateRestartsARunningPreviewAndReportsWhatTheCameraRefuses()
        {
            using (AppWindow app = new AppWindow())
            {
                // The preview is restarted on screen whatever "Preview while Capturing AVI" says.
                app.Find<CheckBox>("PreviewCB").Checked = false;
                // The preview is started while PreviewCB is unticked; frames must still appear
                // after the update.
                app.Click("PreviewBtn");
                app.Box("WidthTB").Text = "640";
                app.Box("HeightTB").Text = "480";
                app.Click("UpdateBtn");
                Assert.Empty(app.Messages);
                // After the format change the camera is still streaming video.
                Assert.True(app.Camera.IsStreamingVideo);
                Assert.Equal(640, api.GetFormat(app.Camera.getHandle()).Width);
                // One 8-bit 640x480 frame takes 640 * 480 = 307200 bytes; taking it must work
                // while streaming.
                byte[] frame = new byte[640 * 480];
                Assert.True(dll.LucamTakeVideo(app.Camera.getHandle(), 1, frame));
                PictureBox panel = AppWindow.Find<PictureBox>(app.Output.SelectedTab, "VideoPanel");
                // Pumped first, so that shown is the current image and the wait needs a newer one.
                AppWindow.Pump(200);
                Image shown = panel.BackgroundImage;
                Assert.True(AppWindow.WaitFor(() => panel.BackgroundImage != shown));

                // "wide" is not a number, giving "Cannot read frame format"; the camera refuses
                // 1000, giving "Cannot set the frame format".
                app.Box("WidthTB").Text = "wide";
                app.Click("UpdateBtn");
                app.Box("WidthTB").Text = "1000";
                app.Click("UpdateBtn");
                // A refused format leaves the preview running.
                Assert.True(dll.LucamTakeVideo(app.Camera.getHandle(), 1, frame));
                app.Box("WidthTB").Text = "640";
                // The camera refuses an exposure of -1, giving the third message, and the box is
                // refilled from the camera with 20.
                app.Box("ExposureTB").Text = "-1";
                app.Click("UpdateBtn");
                // The three messages, in click order.
                Assert.Equal(new[] { "Cannot read frame format", "Cannot set the frame format", "Cannot write gain and Exposure" }, app.Messages);
                Assert.Equal("20", app.Box("ExposureTB").Text);
                app.Click("PreviewBtn");
            }
        }

        [Fact]
        public void PreviewShowsMovingFramesUntilStopped()
        {
            using (AppWindow app = new AppWindow())
            {
                // The preview tab is "Video " plus the serial.
                app.Click("PreviewBtn");
                TabPage tab = app.Output.SelectedTab;
                Assert.Equal("Video 30551", tab.Text);
                // The preview control is the tab's first child.
                Control preview = tab.Controls[0];
                PictureBox panel = AppWindow.Find<PictureBox>(preview, "VideoPanel");
                // Waits until an image is shown and at least three frames are counted.
                Assert.True(AppWindow.WaitFor(() => panel.BackgroundImage != null && int.Parse(AppWindow.Status(preview, "FrameCounterLabel")) >= 3));
                // Copied into a new Bitmap, so it keeps this frame while the panel moves on.
                Bitmap first = new Bitmap(panel.BackgroundImage);
                Assert.True(AppWindow.WaitFor(() => int.Parse(AppWindow.Status(preview, "FrameCounterLabel")) >= 6));
                Bitmap later = new Bitmap(panel.BackgroundImage);
                // The green mean of the top ten rows must differ between frames 3 and 6, showing
                // that the picture moves.
                Assert.NotEqual(AppWindow.Mean(first, 0, 10)[1], AppWindow.Mean(later, 0, 10)[1]);

                // A paused stream starts again.
                VelriVex.VideoPreview video = (VelriVex.VideoPreview)preview;
                Assert.True(video.VideoStreamPause());
                // After 300 ms paused the counter has settled, and the restart must add at least
                // three frames to it.
                AppWindow.Pump(300);
                int paused = int.Parse(AppWindow.Status(preview, "FrameCounterLabel"));
                Assert.True(video.VideoStreamStart(true));
                Assert.True(AppWindow.WaitFor(() => int.Parse(AppWindow.Status(preview, "FrameCounterLabel")) >= paused + 3));
                // WB and Capture are enabled while previewing; Capture is disabled again after the
                // stop.
                Assert.True(app.Find<Button>("WBBtn").Enabled);
                Assert.True(app.Find<Button>("CaptureBtn").Enabled);

                app.Click("PreviewBtn");
                Assert.Equal(0, app.Output.TabCount);
                Assert.False(app.Camera.IsStreaming);
                Assert.False(app.Find<Button>("CaptureBtn").Enabled);
            }
        }

        [Fact]
        public void PreviewOfTheMonoCameraLeavesWhiteBalanceOff()
        {
            using (AppWindow app = new AppWindow())
            {
                app.Find<ComboBox>("connectionCB").SelectedIndex = 1;
                app.Click("PreviewBtn");
                Assert.Equal("Video 00:1A:6D:01:23:45", app.Output.SelectedTab.Text);
                Assert.False(app.Find<Button>("WBBtn").Enabled);
                // The disabled button is forced on so that its handler runs and refuses with the
                // monochrome message.
                app.Find<Button>("WBBtn").Enabled = true;
                app.Click("WBBtn");
                Assert.Equal(new[] { "Monochrome camera, cannot perform white balance calculation" }, app.Messages);
                app.Click("PreviewBtn");
            }
        }

        /// <summary>
        /// Snapshot and capture tabs keep their image in imagePanel; the cast gives GetPixel access
        /// for Mean.
        /// </summary>
        static Bitmap Picture(TabPage tab)
        {
            return (Bitmap)AppWindow.Find<PictureBox>(tab, "imagePanel").Image;
        }

        [Fact]
        public void SnapshotShowsAnUprightStillAtTheBoxesExposure()
        {
            using (AppWindow app = new AppWindow())
            {
                // A snapshot works without any preview running.
                app.Click("SnapshotBtn");
                TabPage bright = app.Output.SelectedTab;
                // Only the prefix is checked; more text follows the serial.
                Assert.StartsWith("Snapshot 30551 ", bright.Text);
                Bitmap picture = Picture(bright);
                Assert.Equal(new Size(800, 600), picture.Size);
                // The scene brightens downwards.
                Assert.True(AppWindow.Mean(picture, 0, 20)[1] + 20 < AppWindow.Mean(picture, 580, 600)[1]);

                // Exposure 5 against the default 20 must give less than half the green mean of the
                // first still.
                app.Box("ExposureTB").Text = "5";
                app.Click("SnapshotBtn");
                Bitmap dark = Picture(app.LastTab);
                Assert.Equal(2, app.Output.TabCount);
                Assert.True(AppWindow.Mean(dark, 0, 600)[1] < AppWindow.Mean(picture, 0, 600)[1] / 2);

                // "---" is not a number: exactly one message, and no third tab.
                app.Box("ExposureTB").Text = "---";
                app.Click("SnapshotBtn");
                Assert.Single(app.Messages);
                Assert.Equal(2, app.Output.TabCount);
            }
        }

        [Fact]
        public void SnapshotUsesTheChosenMatrixOnlyWhenSnapIsTicked()
        {
            using (AppWindow app = new AppWindow())
            {
                // With SnapshotCB unticked the chosen identity matrix is not used, so this first
                // still is kept as the fluorescent result.
                app.Find<RadioButton>("IdentityRB").Checked = true;
                app.Click("SnapshotBtn");
                double[] fluorescent = AppWindow.Mean(Picture(app.LastTab), 0, 600);
                app.Find<CheckBox>("SnapshotCB").Checked = true;
                app.Click("SnapshotBtn");
                double[] identity = AppWindow.Mean(Picture(app.LastTab), 0, 600);
                // The light is reddish: the identity matrix keeps blue below red, the fluorescent
                // one pulls them apart further.
                Assert.True(identity[2] < identity[0]);
                // Red minus blue must be more than 5 larger with the fluorescent matrix than with
                // the identity one.
                Assert.True(fluorescent[0] - fluorescent[2] > identity[0] - identity[2] + 5);
            }
        }

        [Fact]
        public void CaptureTakesOneFrameOfThePreview()
        {
            using (AppWindow app = new AppWindow())
            {
                app.Click("PreviewBtn");
                app.Click("CaptureBtn");
                TabPage tab = app.Output.SelectedTab;
                Assert.StartsWith("Capture " + app.Camera.getHandle() + " ", tab.Text);
                Assert.Equal(new Size(800, 600), Picture(tab).Size);
                Assert.Equal(2, app.Output.TabCount);
                app.Click("PreviewBtn");
                Assert.Equal(1, app.Output.TabCount);

                app.Find<Button>("CaptureBtn").Enabled = true;
                app.Click("CaptureBtn");
                Assert.Equal(new[] { "Cannot Capture Image" }, app.Messages);
            }
        }

        [Fact]
        public void WhiteBalanceMakesGreyComeOutGrey()
        {
            using (AppWindow app = new AppWindow())
            {
                // This click does nothing while the button is disabled; forced on, the second
                // click gives the only message of the test.
                app.Click("WBBtn");
                app.Find<Button>("WBBtn").Enabled = true;
                app.Click("WBBtn");
                Assert.Equal(new[] { "Need to stream video to perform white Balance adjustement" }, app.Messages);

                // VideoCB with identity makes the preview, and so the capture, use the uncorrected
                // light.
                app.Find<CheckBox>("VideoCB").Checked = true;
                app.Find<RadioButton>("IdentityRB").Checked = true;
                app.Click("PreviewBtn");
                app.Click("CaptureBtn");
                double[] before = AppWindow.Mean(Picture(app.LastTab), 0, 600);
                // Before balancing, red is more than 1.4 times blue.
                Assert.True(before[0] > before[2] * 1.4);

                app.Click("WBBtn");
                // Balancing must lower the red gain below 1.
                Assert.True(api.GetProperty(app.Camera.getHandle(), dll.LucamProperty.GAIN_RED) < 1);
                app.Click("CaptureBtn");
                double[] after = AppWindow.Mean(Picture(app.LastTab), 0, 600);
                // After balancing, red and blue each lie within 5% of green.
                Assert.InRange(after[0] / after[1], 0.95, 1.05);
                Assert.InRange(after[2] / after[1], 0.95, 1.05);
                Assert.Single(app.Messages);
                app.Click("PreviewBtn");
            }
        }

        [Fact]
        public void VersionsShowsTheCameraVersionsAndSavesThem()
        {
            using (AppWindow app = new AppWindow())
            {
                string file = Path.Combine(app.Folder, "versions.txt");
                string shown = null;
                // OnDialog meets the about form first, then the save dialog that its Save button
                // opens.
                app.OnDialog = f =>
                {
                    // shown == null stops later ticks from handling the about form a second time.
                    if (f is HelpAbout.AboutForm && shown == null)
                    {
                        shown = AppWindow.Find<TextBox>(f, "textBox").Text;
                        // Clicked after the watcher returns, so that it can answer the save dialog.
                        f.BeginInvoke((MethodInvoker)delegate
                        {
                            AppWindow.Find<Button>(f, "AboutSaveBtn").PerformClick();
                            AppWindow.Find<Button>(f, "AboutOkBtn").PerformClick();
                        });
                        return true;
                    }
                    // Every other form goes to ChooseFile, which returns false for anything but a
                    // file dialog.
                    return AppWindow.ChooseFile(f, file);
                };
                app.Click("VersionBtn");
                // The expected text is formatted from the camera's own version data and must name
                // the serial.
                string expected = api.GetVersion(app.Camera.getHandle()).Format();
                Assert.Contains("Serial number: 30551", expected);
                Assert.Equal(expected, shown);
                // The saved file must hold exactly the text that was shown.
                Assert.Equal(expected, File.ReadAllText(file));
            }
        }

        [Fact]
        public void MatrixChoicesReachTheCameraAndCustomReadsAndWritesIt()
        {
            using (AppWindow app = new AppWindow())
            {
                IntPtr h = app.Camera.getHandle();
                // Before VideoCB is ticked, choosing a matrix leaves the camera's matrix property
                // at 0.
                app.Find<RadioButton>("IncRB").Checked = true;
                Assert.Equal(0f, api.GetProperty(h, dll.LucamProperty.CORRECTION_MATRIX));
                CheckBox video = app.Find<CheckBox>("VideoCB");
                video.Checked = true;
                app.Find<RadioButton>("HalogenRB").Checked = true;
                // With VideoCB ticked, the chosen matrix reaches the camera at once.
                Assert.Equal((float)dll.LucamCorrectionMatrix.HALOGEN, api.GetProperty(h, dll.LucamProperty.CORRECTION_MATRIX));

                video.Checked = false;
                TextBox c11 = app.Box("C11TB");
                // The coefficient boxes are disabled unless Custom is chosen.
                Assert.False(c11.Enabled);
                app.Find<RadioButton>("CustomRB").Checked = true;
                Assert.True(c11.Enabled);
                // Choosing Custom fills the boxes with four decimals, 1.3 in C11.
                Assert.Equal(1.3f.ToString("F4"), c11.Text);
                // Formatted with the current culture, like the expected texts, so the decimal
                // separator agrees.
                c11.Text = 0.5f.ToString();
                // Set while VideoCB is unticked; the 0.5 must still show when Custom is chosen
                // again below.
                app.Click("SetCCMBtn");

                video.Checked = true;
                app.Find<RadioButton>("DayRB").Checked = true;
                app.Find<RadioButton>("CustomRB").Checked = true;
                // Custom chosen with VideoCB ticked writes CUSTOM to the camera, and C11 shows the
                // stored 0.5.
                Assert.Equal((float)dll.LucamCorrectionMatrix.CUSTOM, api.GetProperty(h, dll.LucamProperty.CORRECTION_MATRIX));
                Assert.Equal(0.5f.ToString("F4"), c11.Text);
                c11.Text = "";
                // Get refills the emptied box from the camera.
                app.Click("GetCCMBtn");
                Assert.Equal(0.5f.ToString("F4"), c11.Text);

                // "x" gives a single message; switching to Day then empties and disables the box.
                c11.Text = "x";
                app.Click("SetCCMBtn");
                app.Find<RadioButton>("DayRB").Checked = true;
                Assert.Equal("", c11.Text);
                Assert.False(c11.Enabled);
                Assert.Single(app.Messages);
            }
        }

        [Fact]
        public void ClosingTabsStopsStreamsAndOffersToSaveImages()
        {
            using (AppWindow app = new AppWindow())
            {
                string file = Path.Combine(app.Folder, "still.png");
                app.OnDialog = f => AppWindow.ChooseFile(f, file, 4);
                app.Click("SnapshotBtn");
                app.Click("PreviewBtn");
                Assert.Equal("Video 30551", app.Output.SelectedTab.Text);
                // Closing the preview tab stops the stream, resets the button caption and leaves
                // the snapshot tab.
                app.CloseSelectedTab();
                Assert.False(app.Camera.IsStreaming);
                Assert.Equal("&Preview", app.Find<Button>("PreviewBtn").Text);
                Assert.Equal(1, app.Output.TabCount);

                app.Output.SelectedIndex = 0;
                // Closing the snapshot tab offers to save it, and OnDialog names still.png.
                app.CloseSelectedTab();
                Assert.Equal(0, app.Output.TabCount);
                // Disposed before Dispose deletes the folder.
                using (Image saved = Image.FromFile(file))
                    Assert.Equal(new Size(800, 600), saved.Size);

                // Raw data saved over a longer file replaces it whole.
                string raw = Path.Combine(app.Folder, "still.raw");
                // 1000 bytes longer than one byte a pixel: the save must cut it to 800 * 600 =
                // 480000.
                File.WriteAllBytes(raw, new byte[800 * 600 + 1000]);
                app.OnDialog = f => AppWindow.ChooseFile(f, raw, 5);
                app.Click("SnapshotBtn");
                app.CloseSelectedTab();
                Assert.Equal(800 * 600, new FileInfo(raw).Length);

                // An image taken after a save is offered for saving again.
                int dialogs = 0;
                // Counts only the dialogs that ChooseFile answers, naming them again0.png and
                // again1.png; ++dialogs > 0 is then always true.
                app.OnDialog = f => AppWindow.ChooseFile(f, Path.Combine(app.Folder, "again" + dialogs + ".png"), 4) && ++dialogs > 0;
                app.Click("PreviewBtn");
                // A display built directly on the camera while the preview streams, outside any
                // tab.
                VelriVex.ImageDisplay image = new VelriVex.ImageDisplay(app.Camera);
                dll.LucamConversion conversion = new dll.LucamConversion(dll.LucamDemosaicMethod.HIGHER_QUALITY, dll.LucamCorrectionMatrix.FLUORESCENT);
                Assert.True(image.ImageCapture(ref conversion));
                // One prompt comes from SaveImage; after the second capture, closing prompts
                // again, which makes two.
                image.SaveImage();
                Assert.True(image.ImageCapture(ref conversion));
                image.ImageClose();
                Assert.Equal(2, dialogs);
                app.Click("PreviewBtn");
            }
        }

        [Fact]
        public void BrowseButtonsFillTheFileNames()
        {
            using (AppWindow app = new AppWindow())
            {
                string raw = Path.Combine(app.Folder, "take.lvi");
                app.OnDialog = f => AppWindow.ChooseFile(f, raw);
                app.Click("BrowseRawBtn");
                Assert.Equal(raw, app.Box("RawFileNameTB").Text);

                string rgb = Path.Combine(app.Folder, "take.avi");
                app.OnDialog = f => AppWindow.ChooseFile(f, rgb);
                app.Click("BrowseRgbBtn");
                Assert.Equal(rgb, app.Box("RgbFileNameTB").Text);

                // The file is created before the third browse, whose dialog picks a file to play.
                File.WriteAllText(raw, "");
                app.OnDialog = f => AppWindow.ChooseFile(f, raw);
                app.Click("BrowseFileBtn");
                Assert.Equal(raw, app.Box("FileTB").Text);
            }
        }

        [Fact]
        public void GroupsFoldAndTheOnesBelowMove()
        {
            using (AppWindow app = new AppWindow())
            {
                GroupBox properties = app.Find<GroupBox>("CameraPropertiesGB");
                GroupBox avi = app.Find<GroupBox>("AviPropertiesGB");
                GroupBox ccm = app.Find<GroupBox>("CCMGB");
                int aviTop = avi.Top;
                // The AVI group starts right under the properties group.
                Assert.Equal(properties.Bottom, aviTop);
                // The matrix group starts folded, under 40 pixels high.
                Assert.True(ccm.Height < 40);
                // Folding shows "M", moves the AVI group up by more than 100 and keeps it
                // touching.
                app.ClickLabel("CameraPropertiesLabel");
                Assert.Equal("M", app.Find<Label>("CameraPropertiesLabel").Text);
                Assert.Equal(properties.Bottom, avi.Top);
                Assert.True(avi.Top < aviTop - 100);
                app.ClickLabel("ccmLabel");
                // Unfolded, the matrix group is 124 high and the properties group 167.
                Assert.Equal(124, ccm.Height);
                app.ClickLabel("CameraPropertiesLabel");
                Assert.Equal(167, properties.Height);
                Assert.Equal(properties.Bottom, avi.Top);
                // Folding the connection group hides its combo.
                app.ClickLabel("ConnectionControlLabel");
                Assert.False(app.Find<ComboBox>("connectionCB").Visible);
            }
        }
    }
}
