/*
 * A Windows Forms window that drives one camera through the Lucam API. It lists the connected
 * cameras, shows and edits the frame format, exposure and gain, and opens output tabs for live
 * preview, snapshot or capture, AVI recording with optional conversion, and file playback. Camera
 * actions first check that the camera tab exists and that a connected camera is selected, then
 * work through the shared camera field and its handle. Output goes to OutputControl, a tab strip
 * built in the constructor: the window widens when output tabs open and returns to 500 x 626 when
 * the last one closes. Preview, recording, conversion and playback are toggles keyed on their
 * button's text, and each stop path finds its tab again by a name rebuilt from the serial number
 * or file name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Lumenera.USB;
using LucamConversion = Lumenera.USB.dll.LucamConversion;
using LucamSnapshot = Lumenera.USB.dll.LucamSnapshot;
using LucamFrameFormat = Lumenera.USB.dll.LucamFrameFormat;
using LucamProperty = Lumenera.USB.dll.LucamProperty;
using LucamShutterType = Lumenera.USB.dll.LucamShutterType;
using LucamCorrectionMatrix = Lumenera.USB.dll.LucamCorrectionMatrix;
using LucamDemosaicMethod = Lumenera.USB.dll.LucamDemosaicMethod;
using LucamPixelFormat = Lumenera.USB.dll.LucamPixelFormat;
using LucamFrameFormatFlag = Lumenera.USB.dll.LucamFrameFormatFlag;

namespace AVIacquisition {
    public class AVIAcquisition : Form {
        /// <summary>
        /// Camera list that fills the connection combo and finds a camera by serial;
        /// ConnectionBtn_Click rescans the hardware into it before the combo is refilled.
        /// </summary>
        private readonly CamManager camListing = new CamManager();

        private readonly ArrayList listing;
        /// <summary>
        /// Conversion settings for the latest snapshot, rebuilt on every Snapshot click and passed
        /// by reference to the image display.
        /// </summary>
        private LucamConversion conversionSnapshot;
        /// <summary>
        /// Conversion settings for the latest capture from the video stream, rebuilt on every
        /// Capture click.
        /// </summary>
        private LucamConversion conversionVideo;

        /// <summary>
        /// Status window opened by the first Convert click; the next pass through ConvertBtn_Click,
        /// from the button or from the finishconvert callback, closes it.
        /// </summary>
        private ConvertingStatus convertBox;
        /// <summary>
        /// The camera chosen in the combo, or null while none is selected or after a failed lookup;
        /// camera actions run checkIfCamera before using it.
        /// </summary>
        private CamObject camera;
        private IContainer components;
        private TabControl CameraControl;
        private TabPage Cam1TP;
        private GroupBox CameraPropertiesGB;
        private Label CameraPropertiesLabel;
        private GroupBox FrameFormatGB;
        private CheckBox BinnedCB;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox XTB;
        private TextBox HeightTB;
        private TextBox YTB;
        private TextBox FactorTB;
        private TextBox WidthTB;
        private GroupBox PropertiesGB;
        private Button WBBtn;
        private Label label8;
        private Label label7;
        private TextBox GainTB;
        private TextBox ExposureTB;
        private Button CaptureBtn;
        private Button SnapshotBtn;
        private Button PreviewBtn;
        private Button UpdateBtn;
        private Button VersionBtn;
        private Button RefreshBtn;
        private GroupBox AviPropertiesGB;
        private Label label11;
        private TextBox timeTB;
        private Button ConvertBtn;
        private Button RecordBtn;
        private Label label10;
        private Button BrowseRgbBtn;
        private Button BrowseRawBtn;
        private TextBox RawFileNameTB;
        private TextBox RgbFileNameTB;
        private Label label9;
        private CheckBox ConvertCB;
        private CheckBox PreviewCB;
        private Label AviCaptureGroupControlLabel;
        private GroupBox PlaybackGB;
        private Label label12;
        private TextBox FileTB;
        private Button PlayBtn;
        private Button BrowseFileBtn;
        private Label AviPlayBackLabel;
        private GroupBox CCMGB;
        private Label ccmLabel;
        private CheckBox SnapshotCB;
        private CheckBox AviCB;
        private CheckBox VideoCB;
        private Label label14;
        private TextBox C12TB;
        private TextBox C13TB;
        private TextBox C21TB;
        private TextBox C23TB;
        private TextBox C31TB;
        private TextBox C33TB;
        private TextBox C32TB;
        private TextBox C22TB;
        private TextBox C11TB;
        private RadioButton HalogenRB;
        private RadioButton FluoRB;
        private RadioButton IncRB;
        private RadioButton DayRB;
        private RadioButton XenonRB;
        private RadioButton IdentityRB;
        private RadioButton CustomRB;
        private RadioButton NoneRB;
        private GroupBox ConnectionGB;
        private Label ConnectionControlLabel;
        private Button ConnectionBtn;
        private ComboBox connectionCB;
        private ContextMenuStrip PictureTabCM;
        /// <summary>
        /// Output tab strip created in the constructor, not by the designer; its tab count decides
        /// when the window is widened or shrunk back.
        /// </summary>
        private TabControl OutputControl;
        private ToolStripMenuItem closeTabTSMI;
        private Button SetCCMBtn;
        private Button GetCCMBtn;
        /// <summary>
        /// These fields keep the completion delegates handed to the converter and the recorder
        /// referenced by the form.
        /// </summary>
        private finishing finishConverting;
        private finishing finishHandler;
        private ToolTip toolTip1;
        private ImageList dropbutton;

        /// <summary>
        /// Appends a fixed folder to this process's PATH before any control is built, so later
        /// native library loads that search PATH also look there.
        /// </summary>
        public AVIAcquisition() {
            string strPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", strPath + ";C:\\Program Files\\Common Files\\Lumenera Corporation");

            InitializeComponent();

            listing = new ArrayList();
            // OutputControl starts hidden at x 496, right of the camera tab; opening output widens
            // the window to 496 + 12 + 731 = 1239 pixels.
            OutputControl = new TabControl();
            OutputControl.Visible = false;
            OutputControl.Location = new System.Drawing.Point(496, 2);
            OutputControl.Size = new System.Drawing.Size(731, 587);
            // Output tabs share this context menu, whose only item closes the selected tab.
            OutputControl.ContextMenuStrip = PictureTabCM;
            Controls.Add(OutputControl);
            // The CCM label starts as "X", so this call runs the collapse branch: the
            // colour-matrix group shrinks and RefreshPage restacks all groups.
            ccmLabel_Click(this, null);
            // The camera groups stay disabled until connectionCB_SelectedIndexChanged finds a
            // camera for the selected entry.
            CCMGB.Enabled = false;
            PlaybackGB.Enabled = false;
            AviPropertiesGB.Enabled = false;
            CameraPropertiesGB.Enabled = false;
        }

        private void button1_Click(object sender, EventArgs e) {

        }

        private void AVIAcquisition_Load(object sender, EventArgs e) {
            connectionCB.Items.Clear();
            fillComboWithCameraList(ref connectionCB);
            // Filling the combo selects index 0, which can already raise SelectedIndexChanged; the
            // explicit call also runs the selection logic when the list is empty and no index was
            // set.
            connectionCB_SelectedIndexChanged(this, new EventArgs());
        }

        private void connection1_Load(object sender, EventArgs e) {
        }

        private void CameraPropertiesGB_Enter(object sender, EventArgs e) {
        }

        private void VersionBtn_Click(object sender, EventArgs e) {
            // With no camera tab nothing happens; a missing or disconnected camera is reported
            // before the dialog is built.
            if (CameraControl.TabCount == 0)
                return;
            if (camera == null) {
                MessageBox.Show("No Camera connected", "WhiteBalance");
                return;
            }
            if (!camera.isConnected()) {
                MessageBox.Show("Camera is no  longue valid", "WhiteBalance");
                return;
            }
            // The dialog is shown modally and receives only the raw camera handle.
            HelpAbout.AboutForm adialog = new HelpAbout.AboutForm();
            adialog.cameraHandle = camera.getHandle();
            adialog.ShowDialog();
        }

        private void Cam1TP_Click(object sender, EventArgs e) {
        }

        // Snapshoot 
        private void SnapshotBtn_Click(object sender, EventArgs e) {
            // Takes one frame with the camera's current frame format but with the exposure and
            // gain typed in the boxes. Values not yet applied with Update are used for this
            // snapshot only. The image opens in a new output tab.
            try {
                if (CameraControl.TabCount == 0)
                    return;
                checkIfCamera();

                LucamSnapshot mysnapshot;
                mysnapshot = new LucamSnapshot();
                LucamFrameFormat lastFormat;

                // Every format field is copied from the camera's current format, so the snapshot
                // has the same size, offset, binning, flags and pixel format as the stream.
                lastFormat = camera.getFrameFormat();

                mysnapshot.BufferLastFrame = false;
                // Text that is not a number, such as the "---" left by a failed refresh, makes
                // Convert.ToSingle throw here, and the catch at the end shows the message before
                // anything is captured.
                mysnapshot.Exposure = Convert.ToSingle(ExposureTB.Text);
                mysnapshot.ExposureDelay = 0;
                mysnapshot.Format.BinningX = lastFormat.BinningX;
                mysnapshot.Format.BinningY = lastFormat.BinningY;
                mysnapshot.Format.FlagsX = lastFormat.FlagsX;
                mysnapshot.Format.FlagsY = lastFormat.FlagsY;
                mysnapshot.Format.Height = lastFormat.Height;
                mysnapshot.Format.PixelFormat = lastFormat.PixelFormat;
                mysnapshot.Format.Width = lastFormat.Width;
                mysnapshot.Format.X = lastFormat.X;
                mysnapshot.Format.Y = lastFormat.Y;
                mysnapshot.Gain = Convert.ToSingle(GainTB.Text);

                // Colour cameras also pass their current per-channel gains. If a read throws, the
                // empty catch lets the snapshot go ahead with whichever of the four gains were
                // already assigned.
                if (camera.isColor()) {
                    try {
                        mysnapshot.GainRed = api.GetProperty(camera.getHandle(), LucamProperty.GAIN_RED);
                        mysnapshot.GainBlue = api.GetProperty(camera.getHandle(), LucamProperty.GAIN_BLUE);
                        mysnapshot.GainGrn1 = api.GetProperty(camera.getHandle(), LucamProperty.GAIN_GREEN1);
                        mysnapshot.GainGrn2 = api.GetProperty(camera.getHandle(), LucamProperty.GAIN_GREEN2);
                    }
                    catch {
                        // do nothing
                    }
                }
                mysnapshot.ShutterType = LucamShutterType.GlobalShutter;
                mysnapshot.StrobeDelay = 0;
                mysnapshot.StrobeFlags = 0;
                mysnapshot.Timeout = 5000;
                mysnapshot.UseHwTrigger = false;

                // The display is created from the camera; ImageSnapshot below takes the frame into
                // it and reports whether that worked.
                VelriVex.ImageDisplay image = new VelriVex.ImageDisplay(camera);
               
                // Demosaicing uses the higher-quality method; the fluorescent matrix stays unless
                // the Snap box in the colour-matrix group is ticked.
                conversionSnapshot = new LucamConversion(LucamDemosaicMethod.HIGHER_QUALITY, LucamCorrectionMatrix.FLUORESCENT);

                LucamCorrectionMatrix ccm;
                // The radios form one group, so at most one is checked, and with none checked the
                // matrix stays NONE. With the designer's default Daylight selection, for example,
                // the conversion gets DAYLIGHT.
                if (SnapshotCB.Checked) {
                    ccm = LucamCorrectionMatrix.NONE;
                    if (NoneRB.Checked)
                        ccm = LucamCorrectionMatrix.NONE;
                    if (FluoRB.Checked)
                        ccm = LucamCorrectionMatrix.FLUORESCENT;
                    if (IncRB.Checked)
                        ccm = LucamCorrectionMatrix.INCANDESCENT;
                    if (DayRB.Checked)
                        ccm = LucamCorrectionMatrix.DAYLIGHT;
                    if (HalogenRB.Checked)
                        ccm = LucamCorrectionMatrix.HALOGEN;
                    if (XenonRB.Checked)
                        ccm = LucamCorrectionMatrix.XENON_FLASH;
                    if (IdentityRB.Checked)
                        ccm = LucamCorrectionMatrix.IDENTITY;
                    if (CustomRB.Checked)
                        ccm = LucamCorrectionMatrix.CUSTOM;

                    conversionSnapshot.CorrectionMatrix = ccm;
			    }

                // A false return becomes an exception so it reaches the same message box as
                // library errors.
                if (!image.ImageSnapshot(ref mysnapshot, ref conversionSnapshot))
                    throw new Exception("Cannot Capture Image");
                image.Location = new System.Drawing.Point(0, 0);
                image.Dock = DockStyle.Fill;
                // closeTabTSMI_Click searches for the name "Image" to reach this display and call
                // ImageClose.
                image.Name = "Image";


			    TabPage mytab = new TabPage();
                mytab.Size = new System.Drawing.Size(723, 554);
                // The title joins the serial number and the image timing. It is also the tab's
                // Name, which SelectTab below looks up.
                mytab.Text = "Snapshot " + api.GetSerialNumber(camera.getHandle())+ " " + image.ImageTiming.ToString();
                mytab.Name = mytab.Text;
                mytab.Controls.Add(image);
                // The ImageDisplay it holds is what lets closeTabTSMI_Click route this tab to
                // ImageClose.
                mytab.ContextMenuStrip = PictureTabCM;
                // The window is widened only for the first output tab; later tabs use the space
                // already there.
                if (OutputControl.TabCount == 0) {
                    OutputControl.Visible = true;
                    Size = new System.Drawing.Size(OutputControl.Location.X + 12 + OutputControl.Width, Height);
                }
                OutputControl.TabPages.Add(mytab);
                OutputControl.SelectTab(mytab.Text);
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Taking snapshot");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Taking snapshot");
            }
        }

        // connect to camera and set default properties
        private void ConnectionBtn_Click(object sender, EventArgs e) {
            try {
                // The finally block puts the arrow cursor back on every exit, including after an
                // error message. The camera is cleared first, so the selection handler below
                // starts with no camera.
                Cursor = Cursors.WaitCursor;
                camera = null;
                camListing.RefreshCameraList();
                // The combo is refilled from the new list, as at start, so a camera plugged in
                // since then appears; an empty list is reported there.
                fillComboWithCameraList(ref connectionCB);
                connectionCB_SelectedIndexChanged(this, new EventArgs());
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Refreshing camera listing");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Refreshing camera listing");
            }
                finally {
                        Cursor = Cursors.Arrow;
                }
        }

        /// <summary>
        /// Stacks the five groups top to bottom with no gap, each starting where the one above
        /// ends, so collapsing one moves every group below it. With heights 49, 167, 133 and 84 the
        /// groups start at 0, 49, 216, 349 and 433.
        /// </summary>
        private void RefreshPage() {
            ConnectionGB.Location = new System.Drawing.Point(0, 0);
            CameraPropertiesGB.Location = new System.Drawing.Point(0, ConnectionGB.Location.Y + ConnectionGB.Height);
            AviPropertiesGB.Location = new System.Drawing.Point(0, CameraPropertiesGB.Location.Y + CameraPropertiesGB.Height);
            PlaybackGB.Location = new System.Drawing.Point(0, AviPropertiesGB.Location.Y + AviPropertiesGB.Height);
            CCMGB.Location = new System.Drawing.Point(0, PlaybackGB.Location.Y + PlaybackGB.Height);
        }

        private void ConnectionControlLabel_Click(object sender, EventArgs e) {
            // The label text holds the state. "X" means expanded: a click hides the combo and
            // button and shrinks the group to the label height plus 5, 17 + 5 = 22. "M" means
            // collapsed: a click restores the height of 49.
            if (ConnectionControlLabel.Text == "X") {
                connectionCB.Visible = false;
                ConnectionBtn.Visible = false;
                ConnectionControlLabel.Text = "M";
                ConnectionGB.Size = new System.Drawing.Size(ConnectionGB.Width, ConnectionControlLabel.Height + 5);
            }
            else {
                ConnectionGB.Size = new System.Drawing.Size(ConnectionGB.Width, 49);
                connectionCB.Visible = true;
                ConnectionBtn.Visible = true;
                ConnectionControlLabel.Text = "X";
            }
            RefreshPage();
        }

        private void CameraPropertiesLabel_Click(object sender, EventArgs e) {
            // Same toggle for the properties group, which returns to 167. Its inner controls are
            // not hidden; the shorter group clips them.
            if (CameraPropertiesLabel.Text == "X") {
                CameraPropertiesLabel.Text = "M";
                CameraPropertiesGB.Size = new System.Drawing.Size(CameraPropertiesGB.Width, CameraPropertiesLabel.Height + 5);
            }
            else {
                CameraPropertiesGB.Size = new System.Drawing.Size(CameraPropertiesGB.Width, 167);
                CameraPropertiesLabel.Text = "X";
            }
            RefreshPage();
        }

        //Refreshing
        private void RefreshProperties() {
            // Copies the camera's frame format, exposure and gain into the text boxes. On a
            // failure it puts "---" in the affected boxes and throws, so the caller shows the
            // message.
            if (CameraControl.TabCount == 0)
                return;
            checkIfCamera();

            LucamFrameFormat format;
            try {
                format = camera.frameFormat;
                WidthTB.Text = format.Width.ToString();
                HeightTB.Text = format.Height.ToString();
                XTB.Text = format.X.ToString();
                YTB.Text = format.Y.ToString();
                // The factor box shows only the horizontal binning value; UpdateProperties writes
                // it back to both subsample axes.
                FactorTB.Text = format.BinningX.ToString();
                format.PixelFormat = LucamPixelFormat.PF_8;
                BinnedCB.Checked = false;
                // The box is ticked only when the horizontal flags equal the binning flag exactly;
                // the vertical flags are not read.
                if (format.FlagsX == LucamFrameFormatFlag.BINNING)
                    BinnedCB.Checked = true;
            }
            catch {
                // The placeholders are not numbers, so an Update or Snapshot before the next
                // successful refresh fails when it parses them.
                WidthTB.Text = "---";
                HeightTB.Text = "---";
                XTB.Text = "---";
                YTB.Text = "---";
                FactorTB.Text = "---";
                BinnedCB.Checked = false;
                ExposureTB.Text = "---";
                GainTB.Text = "---";
                throw new Exception("Cannot read the frame format");
            }

            try {
                // Reaching this block means the format was read, so this second failure resets
                // only exposure and gain.
                ExposureTB.Text = api.GetProperty(camera.getHandle(), LucamProperty.EXPOSURE).ToString();
                GainTB.Text = api.GetProperty(camera.getHandle(), LucamProperty.GAIN).ToString();
            }
            catch {
                ExposureTB.Text = "---";
                GainTB.Text = "---";
                throw new Exception("Cannot read exposure or gain");
            }
        }

        private void RefreshBtn_Click(object sender, EventArgs e) {
            try {
                RefreshProperties();
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Refreshing properties");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Refreshing properties");
            }
        }

        private void UpdateProperties() {
            // Writes the edited format, exposure and gain to the camera. The steps run in order:
            // parse, refuse while recording, stop a running preview, set the format, restart the
            // preview, set exposure and gain, then read everything back.
            var isAviRecord = false;
            var isStreaming = false;
            try {
                if (CameraControl.TabCount == 0) return;
                checkIfCamera();
                LucamFrameFormat format;
                // Both states are read before any change, so the stream is stopped and restarted
                // only if it was running.
                isAviRecord = camera.IsStreamingAVI;
                isStreaming = camera.IsStreamingVideo;
                try {
                    // The camera's current format is the base, so fields not edited here keep
                    // their current values.
                    format = camera.frameFormat;
                    format.Width = Convert.ToInt32(WidthTB.Text);
                    format.Height = Convert.ToInt32(HeightTB.Text);
                    format.X = Convert.ToInt32(XTB.Text);
                    format.Y = Convert.ToInt32(YTB.Text);
                    // The factor goes to both axes; 2 in the box sets SubSampleX and SubSampleY to
                    // 2. The cast to short keeps only the low 16 bits of a larger number.
                    format.SubSampleX = (short) Convert.ToInt32(FactorTB.Text);
                    format.SubSampleY = format.SubSampleX;
                    // The pixel format is forced to PF_8 on every update, whatever the camera had.
                    format.PixelFormat = LucamPixelFormat.PF_8;
                    // Binned sets the binning flag on both axes; unticked sets both flags to 0,
                    // which the refresh then shows as not binned.
                    if (BinnedCB.Checked) {
                        format.FlagsX = LucamFrameFormatFlag.BINNING;
                        format.FlagsY = LucamFrameFormatFlag.BINNING;
                    }
                    else {
                        format.FlagsX = 0;
                        format.FlagsY = 0;
                    }
                }
                catch {
                    // Any parse or read failure ends the update here, before the camera is
                    // touched.
                    MessageBox.Show("Cannot read frame format", "Error: Reading format");
                    return;
                }

                // The recording check comes after parsing, so a bad value is reported first even
                // while recording.
                if (isAviRecord) {
                    MessageBox.Show("You are currently recording some video, please stop this process before changing camera properties", "Updating properties");
                    return;
                }
                if (isStreaming && !camera.VideoObject.VideoStreamStop()) {
                    MessageBox.Show("Cannot stop Stream", "Updating properties");
                    return;
                }

                // The format is applied at the camera's current frame rate. A refused format
                // leaves the running preview as it was.
                if (!dll.LucamSetFormat(camera.getHandle(), ref format, api.GetFrameRate(camera.getHandle())))
                {
                    MessageBox.Show("Cannot set the frame format", "Updating properties");
                    if (isStreaming)
                        camera.VideoObject.VideoStreamStart(true);
                    return;
                }
                // The preview is restarted on screen, as the Preview button starts it.
                if (isStreaming && !camera.VideoObject.VideoStreamStart(true)) {
                    MessageBox.Show("Cannot restart video stream", "Updating properties");
                    return;
                }

                try {
                    // A failure here does not undo the format already set; the message is shown
                    // and the refresh below still runs.
                    api.SetProperty(camera.getHandle(), LucamProperty.EXPOSURE, Convert.ToSingle(ExposureTB.Text));
                    api.SetProperty(camera.getHandle(), LucamProperty.GAIN, Convert.ToSingle(GainTB.Text));
                }
                catch {
                    MessageBox.Show("Cannot write gain and Exposure", "Updating properties");
                }
                // Reads the values back so the boxes show the camera's values rather than the
                // typed ones.
                RefreshProperties();
            }
            catch {
                throw;
            }
        }

        private void UpdateBtn_Click(object sender, EventArgs e) {
            try {
                // UpdateBtn is the form's AcceptButton, so pressing Enter in a text box also runs
                // this update.
                UpdateProperties();
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Updating properties");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Updating properties");
            }
        }

        private void PreviewBtn_Click(object sender, EventArgs e) {
            // Toggles a live preview on the button text. "&Preview" opens a Video tab and starts
            // the stream; "Sto&p" stops it and removes that tab, which it finds by the name "Video
            // " plus the serial number.
            try {
                if (CameraControl.TabCount == 0)
                    return;
                checkIfCamera();
                LucamFrameFormat format;
                format = camera.frameFormat;
                // Width over height as a double; a 640 x 480 frame gives about 1.333.
                var formatratio = format.Width/(double) format.Height;

                if (PreviewBtn.Text == "&Preview") {
                    
                    var mytab = new TabPage();
                    mytab.Size = new System.Drawing.Size(723, 554);
                    mytab.Text = "Video " + camera.getSerialNumber();
                    mytab.Name = mytab.Text;
                    var preview = new VelriVex.VideoPreview();
                    preview.Location = new System.Drawing.Point(0, 0);
				    preview.Dock = DockStyle.None;
				    
                    Padding myPadding = mytab.Padding;
				    // A square frame takes the tab's shorter side minus padding on both axes; with
				    // the fixed 723 x 554 size set above, the height side is the one used.
				    if (formatratio == 1) {
                        if(mytab.Width<mytab.Height)
                            preview.Size = new System.Drawing.Size(mytab.Width - myPadding.Horizontal, mytab.Width - myPadding.Vertical);
					    else
                            preview.Size = new System.Drawing.Size(mytab.Height - myPadding.Horizontal, mytab.Height - myPadding.Vertical);
				    }

				    // For a portrait frame the preview keeps the tab height and narrows.
				    // For example, 480 x 640 gives a ratio of 0.75, so with a 554 px tab the
				    // width is ceil(554 * 0.75) = 416.
				    if (formatratio < 1)
                        preview.Size = new System.Drawing.Size((int)Math.Ceiling(mytab.Height*formatratio), mytab.Height);
				    // A landscape frame also keeps the tab height and widens: 640 x 480 gives
				    // ceil(554 * 1.333...) = 739, wider than the 723 set on the tab.
				    if (formatratio > 1)
                        preview.Size = new System.Drawing.Size((int)Math.Ceiling(mytab.Height*formatratio), mytab.Height);
				    preview.camera = camera;
                    mytab.Controls.Add(preview);

                    OutputControl.TabPages.Add(mytab);
                    OutputControl.Visible = true;
                    // The window width is set on every preview start, not only for the first
                    // output tab; the value is the same either way.
                    Size = new System.Drawing.Size(OutputControl.Location.X + 12 + OutputControl.Width, Height);
                    OutputControl.SelectTab(mytab.Text);

                    PreviewBtn.Text = "Sto&p";

                    // With the Video box ticked, the chosen matrix is written as a float to the
                    // camera's correction-matrix property before the stream starts.
                    if (VideoCB.Checked) {
                        var ccm = LucamCorrectionMatrix.NONE;
                        if (NoneRB.Checked)
                            ccm = LucamCorrectionMatrix.NONE;
                        if (FluoRB.Checked)
                            ccm = LucamCorrectionMatrix.FLUORESCENT;
                        if (IncRB.Checked)
                            ccm = LucamCorrectionMatrix.INCANDESCENT;
                        if (DayRB.Checked)
                            ccm = LucamCorrectionMatrix.DAYLIGHT;
                        if (HalogenRB.Checked)
                            ccm = LucamCorrectionMatrix.HALOGEN;
                        if (XenonRB.Checked)
                            ccm = LucamCorrectionMatrix.XENON_FLASH;
                        if (IdentityRB.Checked)
                            ccm = LucamCorrectionMatrix.IDENTITY;
                        if (CustomRB.Checked)
                            ccm = LucamCorrectionMatrix.CUSTOM;

                        try {
                            api.SetProperty(camera.getHandle(), LucamProperty.CORRECTION_MATRIX, (float) ccm);
                        }
                        catch {
                            throw new Exception("Cannot set the selected Color Correction Matrix ");
                        }

                    }
				    // The button has already switched to "Sto&p": a stream that does not start
				    // runs the stop branch, which removes the tab again.
				    if (!camera.VideoObject.VideoStreamStart(true)) {
				        PreviewBtn_Click(this, null);
				        throw new Exception("Cannot start video stream");
				    }
                    // White balance is offered only for a colour camera while the preview runs,
                    // and Capture only once there is a stream to take a frame from.
                    WBBtn.Enabled = camera.isColor();
                    CaptureBtn.Enabled = true;
                }
                else {
                    // The stream is stopped before the tab is looked up; the tab name is rebuilt
                    // from the serial of the camera still held in the camera field.
                    camera.VideoObject.VideoStreamStop();
                    PreviewBtn.Text = "&Preview";
                    string wantedTabName = "Video " + camera.getSerialNumber();
                    OutputControl.SelectTab(wantedTabName);
                    TabPage currentTab = OutputControl.SelectedTab;
                    OutputControl.TabPages.Remove(currentTab);
                    if (OutputControl.TabCount == 0) {
                        OutputControl.Visible = false;
                        // With no output tabs left, the window goes back to its narrow fixed size.
                        Size = new System.Drawing.Size(500, 626);
                    }
                    WBBtn.Enabled = false;
                    CaptureBtn.Enabled = false;
                }
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Previewing");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Previewing");
            }
        }

        private void CaptureBtn_Click(object sender, EventArgs e) {
            // Takes one frame from the running video stream, since this button is enabled only
            // after a preview starts. The frame is converted with conversionVideo and shown in a
            // new output tab.
            try {
                if (CameraControl.TabCount == 0)
                    return;
                checkIfCamera();
                VelriVex.ImageDisplay image = new VelriVex.ImageDisplay(camera);
                // Starts from higher-quality demosaicing and the fluorescent matrix. The Video
                // box, not the Snap box, decides whether the selected radio replaces that matrix.
                conversionVideo = new LucamConversion(LucamDemosaicMethod.HIGHER_QUALITY, LucamCorrectionMatrix.FLUORESCENT);

                if (VideoCB.Checked) {
                    LucamCorrectionMatrix ccm = LucamCorrectionMatrix.NONE;
                    if (NoneRB.Checked)
                        ccm = LucamCorrectionMatrix.NONE;
                    if (FluoRB.Checked)
                        ccm = LucamCorrectionMatrix.FLUORESCENT;
                    if (IncRB.Checked)
                        ccm = LucamCorrectionMatrix.INCANDESCENT;
                    if (DayRB.Checked)
                        ccm = LucamCorrectionMatrix.DAYLIGHT;
                    if (HalogenRB.Checked)
                        ccm = LucamCorrectionMatrix.HALOGEN;
                    if (XenonRB.Checked)
                        ccm = LucamCorrectionMatrix.XENON_FLASH;
                    if (IdentityRB.Checked)
                        ccm = LucamCorrectionMatrix.IDENTITY;
                    if (CustomRB.Checked)
                        ccm = LucamCorrectionMatrix.CUSTOM;

                    conversionVideo.CorrectionMatrix = ccm;

                }


                // A failed capture is reported here and returns, without throwing as the snapshot
                // path does.
                if (!image.ImageCapture(ref conversionVideo)) {
                    MessageBox.Show("Cannot Capture Image", "Capturing Image");
                    return;
                }
                image.Location = new System.Drawing.Point(0, 0);
                image.Dock = DockStyle.Fill;
                image.Name = "Image";

                TabPage mytab = new TabPage();
                mytab.Size = new System.Drawing.Size(723, 554);
                // This tab title uses the camera handle, not the serial number.
                mytab.Text = "Capture " + camera.getHandle() + " " + image.ImageTiming.ToString();// use time to send as string
                mytab.Name = mytab.Text;
                mytab.Controls.Add(image);
                if (OutputControl.TabCount == 0) {
                    OutputControl.Visible = true;
                    Size = new System.Drawing.Size(OutputControl.Location.X + 12 + OutputControl.Width, Height);
                }
                OutputControl.TabPages.Add(mytab);
                OutputControl.SelectTab(mytab.Text);
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Capture");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Capture");
            }
        }

        private void WBBtn_Click(object sender, EventArgs e) {
            try {
                if (CameraControl.TabCount == 0) return;
                checkIfCamera();
                // White balance needs a colour camera with a running stream; a missing condition
                // becomes an exception that the catch below shows.
                if (!camera.isColor()) throw new Exception("Monochrome camera, cannot perform white balance calculation");
                if (!camera.IsStreaming) throw new Exception("Need to stream video to perform white Balance adjustement");
                camera.CameraWhiteBalance();
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "color balancing");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "color balancing");
            }
        }

        /// <summary>
        /// Shows a save dialog that starts in the user's Videos folder, with the current name or
        /// "*.lvi" when it is empty. On OK the chosen path comes back through FileName with true;
        /// on cancel FileName becomes empty and the result is false.
        /// </summary>
        private bool getFilename(ref string FileName, string DefaultFileName) {
            bool success = false;
            SaveFileDialog myFileDlg = new SaveFileDialog();
            myFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            myFileDlg.SupportMultiDottedExtensions = true;
            myFileDlg.FileName = DefaultFileName;
            if (string.IsNullOrEmpty(DefaultFileName))
                myFileDlg.FileName = "*.lvi";
            myFileDlg.DefaultExt = ".lvi";
            myFileDlg.AddExtension = true;
            // Filter index 1 is the .lvi type and index 2 is .avi; AddExtension appends an
            // extension when the typed name has none.
            myFileDlg.Filter = "Lumenera Movie Files(*.lvi)|*.lvi|Windows Movie Files(*.avi)|*.avi";
            if (myFileDlg.ShowDialog() == DialogResult.OK) {
                FileName = myFileDlg.FileName;
                success = true;
            }
            else
                FileName = "";
            return success;
        }

        /// <summary>
        /// Works like getFilename but for opening: the dialog accepts only a path and file that
        /// already exist.
        /// </summary>
        private bool getOpenFilename(ref string FileName, string DefaultFileName) {
            bool success = false;
            OpenFileDialog myFileDlg = new OpenFileDialog();
            myFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            myFileDlg.SupportMultiDottedExtensions = true;
            myFileDlg.FileName = DefaultFileName;
            if (string.IsNullOrEmpty(DefaultFileName))
                myFileDlg.FileName = "*.lvi";
            myFileDlg.DefaultExt = ".lvi";
            myFileDlg.AddExtension = true;
            myFileDlg.Filter = "Lumenera Movie Files (*.lvi)|*.lvi |Windows Movie Files(*.avi)|*.avi";
            myFileDlg.AutoUpgradeEnabled = true;
            myFileDlg.CheckFileExists = true;
            myFileDlg.CheckPathExists = true;
            if (myFileDlg.ShowDialog() == DialogResult.OK) {
                FileName = myFileDlg.FileName;
                success = true;
            }
            else
                FileName = "";


            return success;
        }

        /// <summary>
        /// The dialog result is written back even on cancel, so cancelling empties the raw file
        /// box.
        /// </summary>
        private void BrowseRawBtn_Click(object sender, EventArgs e) {
            string mystr = "";
            getFilename(ref mystr, RawFileNameTB.Text);
            RawFileNameTB.Text = mystr;
        }

        /// <summary>
        /// As for the raw file, a cancelled dialog empties the RGB file box.
        /// </summary>
        private void BrowseRgbBtn_Click(object sender, EventArgs e) {
            string mystr = "";
            getFilename(ref mystr, RgbFileNameTB.Text);
            RgbFileNameTB.Text = mystr;
        }

        /// <summary>
        /// A cancelled dialog empties the playback file box, whose text later also names the
        /// playback tab.
        /// </summary>
        private void BrowseFileBtn_Click(object sender, EventArgs e) {
            string mystr = "";
            getOpenFilename(ref mystr, FileTB.Text);
            FileTB.Text = mystr;
        }

        // raw recording
        private void RecordFinish() {
            // Completion callback for a timed recording. With the button showing "St&op", this
            // runs the stop branch, which removes the AVI tab and may start conversion.
            RecordBtn_Click(this, null);

        }

        private void RecordBtn_Click(object sender, EventArgs e) {
            // Toggles AVI recording on the button text. "Rec&ord" opens an AVI tab and starts
            // writing to the raw file name; "St&op" stops the recorder, removes the tab and, if
            // Convert After Capture is ticked, starts conversion.
            try {
                if (CameraControl.TabCount == 0)
                    return;
                checkIfCamera();
                var myframecount = 0;
                // The frame rate and exposure are read on start and on stop alike, before the
                // branch on the button text.
                var framerate = api.GetFrameRate(camera.getHandle());
                var exposure = api.GetProperty(camera.getHandle(), LucamProperty.EXPOSURE);
                // For example, an exposure of 50 becomes 0.05, and 1 / 0.05 = 20 is below a rate
                // of 30, so 20 frames per second is used.
                exposure = exposure / 1000;
                // La camra ne peut pas acquerir a 30fps si l'exposition est superieur a 33ms
                // Il faut donc diminuer le framerate pour un affichage correcte
                if (1/exposure < framerate)
                    framerate = 1/exposure;

                if (RecordBtn.Text == "Rec&ord") {
                    // A capture time of -1 means record until stopped. Text that is not a number
                    // throws before any recording starts; stopping does not read it.
                    var time = Convert.ToSingle(timeTB.Text);
                    // With preview ticked, the recorder is sized to the frame ratio like the video
                    // preview and set as the camera's AVI object. Without it, the recorder fills
                    // the tab and has preview recording turned off.
                    if (PreviewCB.Checked) {
                        TabPage mytab = new TabPage();
                        mytab.Size = new System.Drawing.Size(723, 554);
                        mytab.Text = "AVI " + camera.getSerialNumber();
                        mytab.Name = mytab.Text;


                        var format = camera.frameFormat;
                        var formatratio = format.Width/(double) format.Height;


                        camera.IsUsingPreview = true;

                        var preview = new VelriVex.AviPreview();
                        preview.Location = new System.Drawing.Point(0, 0);
                        preview.Dock = DockStyle.None;
                        preview.camera = camera;

                        var myPadding = mytab.Padding;
                        if (formatratio == 1) {
                            if (mytab.Width < mytab.Height)
                                preview.Size = new System.Drawing.Size(mytab.Width - myPadding.Horizontal, mytab.Width - myPadding.Vertical);
                            else
                                preview.Size = new System.Drawing.Size(mytab.Height - myPadding.Horizontal, mytab.Height - myPadding.Vertical);
                        }

                        if (formatratio < 1)
                            preview.Size = new System.Drawing.Size((int) Math.Ceiling(mytab.Height*formatratio), mytab.Height);
                        if (formatratio > 1)
                            preview.Size = new System.Drawing.Size((int) Math.Ceiling(mytab.Height*formatratio), mytab.Height);
                        // Only this branch hands the recorder to the camera through AviObject.
                        camera.AviObject = preview;
                        mytab.Controls.Add(preview);


                        OutputControl.TabPages.Add(mytab);
                        OutputControl.Visible = true;
                        Size = new System.Drawing.Size(OutputControl.Location.X + 12 + OutputControl.Width, Height);

                        OutputControl.SelectTab(mytab.Text);

                        WBBtn.Enabled = true;
                        RecordBtn.Text = "St&op";

                        // Only a positive time sets a frame limit; -1, 0 and other negatives
                        // record until stopped. For example, 5 seconds at 20 frames per second
                        // gives ceil(100) = 100 frames, and RecordFinish goes in as the completion
                        // callback.
                        if ((time != -1) && (time > 0)) {
                            myframecount = (int) Math.Ceiling((framerate*time));
                            finishHandler = RecordFinish;
                            preview.AviStreamStart(RawFileNameTB.Text, finishHandler, myframecount);
                        }
                        else
                            preview.AviStreamStart(RawFileNameTB.Text);
                    }
                    else {
                        var mytab = new TabPage();

                        mytab.Size = new System.Drawing.Size(723, 554);
                        mytab.Text = "AVI " + camera.getSerialNumber();
                        mytab.Name = mytab.Text;

                        camera.IsUsingPreview = false;

                        var preview = new VelriVex.AviPreview();
                        preview.Location = new System.Drawing.Point(0, 0);
                        preview.Dock = DockStyle.Fill;
                        preview.camera = camera;
                        preview.IsPreviewRecording = false;
                        mytab.Controls.Add(preview);


                        OutputControl.TabPages.Add(mytab);
                        OutputControl.Visible = true;
                        Size = new System.Drawing.Size(OutputControl.Location.X + 12 + OutputControl.Width, Height);

                        OutputControl.SelectTab(mytab.Text);

                        WBBtn.Enabled = true;
                        RecordBtn.Text = "St&op";
                        if ((time != -1) && (time > 0)) {
                            myframecount = (int) Math.Ceiling((framerate*time));
                            finishHandler = RecordFinish;
                            preview.AviStreamStart(RawFileNameTB.Text, finishHandler, myframecount);
                        }
                        else
                            preview.AviStreamStart(RawFileNameTB.Text);
                    }
                }
                else {
                    // On stop with the AVI box ticked, the selected matrix is written to the
                    // camera property before the recorder is stopped.
                    if (AviCB.Checked) {
                        LucamCorrectionMatrix ccm = LucamCorrectionMatrix.NONE;
                        if (NoneRB.Checked)
                            ccm = LucamCorrectionMatrix.NONE;
                        if (FluoRB.Checked)
                            ccm = LucamCorrectionMatrix.FLUORESCENT;
                        if (IncRB.Checked)
                            ccm = LucamCorrectionMatrix.INCANDESCENT;
                        if (DayRB.Checked)
                            ccm = LucamCorrectionMatrix.DAYLIGHT;
                        if (HalogenRB.Checked)
                            ccm = LucamCorrectionMatrix.HALOGEN;
                        if (XenonRB.Checked)
                            ccm = LucamCorrectionMatrix.XENON_FLASH;
                        if (IdentityRB.Checked)
                            ccm = LucamCorrectionMatrix.IDENTITY;
                        if (CustomRB.Checked)
                            ccm = LucamCorrectionMatrix.CUSTOM;

                        try {
                            api.SetProperty(camera.getHandle(), LucamProperty.CORRECTION_MATRIX, (float) ccm);
                        }
                        catch {
                            throw new Exception("Cannot set the selected Color Correction Matrix ");
                        }
                    }
                    string wantedTabName = "AVI " + camera.getSerialNumber();
                    OutputControl.SelectTab(wantedTabName);

                    TabPage currentTab = OutputControl.SelectedTab;

                    // The recorder is found by the Name "AviPreview", searching nested controls.
                    // If no control has that name, control[0] throws and the catch shows the error
                    // with the tab still open.
                    Control[] control = currentTab.Controls.Find("AviPreview", true);
                    VelriVex.AviPreview recorder = (VelriVex.AviPreview) control[0];
                    recorder.AviStreamStop();

                    RecordBtn.Text = "Rec&ord";

                    WBBtn.Enabled = false;

                    OutputControl.TabPages.Remove(currentTab);
                    if (OutputControl.TabCount == 0) {
                        OutputControl.Visible = false;
                        Size = new System.Drawing.Size(500, 626);
                    }
                    // Conversion starts only after the recorder is stopped and its tab removed,
                    // using the raw and RGB names from the boxes.
                    if (ConvertCB.Checked)
                        ConvertBtn_Click(this, null);
                }
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "AVI Recording");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "AVI Recording");
            }
        }

        private void finishconvert() {
            // Completion callback given to the converter. With the button showing "Converting", it
            // runs the close branch of ConvertBtn_Click.
            ConvertBtn_Click(this, null);

        }

        private void ConvertBtn_Click(object sender, EventArgs e) {
            // Toggles on the button text. "Convert" opens a ConvertingStatus window for the raw
            // and RGB file pair and starts it with finishconvert as the callback; any other text
            // closes that window and restores "Convert".
            try {
                // The early return below still passes through finally, so the arrow cursor always
                // comes back.
                Cursor = Cursors.WaitCursor;
                if (ConvertBtn.Text == "Convert") {
                    if (CameraControl.TabCount == 0)
                        return;
                    checkIfCamera();
                    // The camera goes into an object local because the status window takes it by
                    // reference as an object.
                    object cam = camera;

                    finishConverting = finishconvert;
                    convertBox = new ConvertingStatus(ref cam, RgbFileNameTB.Text, RawFileNameTB.Text);
                    convertBox.Show();
                    convertBox.AVIConvert(finishConverting);
                    // The text changes only after AVIConvert returns, so a throw from it leaves
                    // the button on "Convert".
                    ConvertBtn.Text = "Converting";
                }
                else {
                    convertBox.Close();
                    ConvertBtn.Text = "Convert";
                }
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Converting");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Converting");
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void AviCaptureGroupControlLabel_Click(object sender, EventArgs e) {
            // Collapsed, the AVI group hides its four buttons and shrinks to the label height plus
            // 5; expanded, it returns to 133.
            if (AviCaptureGroupControlLabel.Text == "X") {
                AviCaptureGroupControlLabel.Text = "M";
                BrowseRgbBtn.Visible = false;
                BrowseRawBtn.Visible = false;
                ConvertBtn.Visible = false;
                RecordBtn.Visible = false;
                AviPropertiesGB.Size = new System.Drawing.Size(AviPropertiesGB.Width, AviCaptureGroupControlLabel.Height + 5);
            }
            else {
                AviPropertiesGB.Size = new System.Drawing.Size(AviPropertiesGB.Width, 133);
                BrowseRgbBtn.Visible = true;
                BrowseRawBtn.Visible = true;
                ConvertBtn.Visible = true;
                RecordBtn.Visible = true;
                AviCaptureGroupControlLabel.Text = "X";
            }
            RefreshPage();
        }

        private void PlayBtn_Click(object sender, EventArgs e) {
            // Toggles playback on the button text. "Play" opens a tab named from the file box plus
            // " Playback" and plays the file; "Stop" finds that tab by the same name, stops
            // playback, closes the file and removes the tab.
            try {
                if (CameraControl.TabCount == 0) return;
                checkIfCamera();

                if (PlayBtn.Text == "Play") {
                    TabPage mytab = new TabPage();

                    mytab.Size = new System.Drawing.Size(723, 554);
                    mytab.Text = FileTB.Text + " Playback";
                    mytab.Name = mytab.Text;


                    // The player is created from the camera, so playback also needs a selected,
                    // connected camera.
                    VelriVex.AVIPlayBack playback = new VelriVex.AVIPlayBack(camera);
                    playback.Location = new System.Drawing.Point(0, 0);
                    playback.Dock = DockStyle.None;

                    // The control is sized from the camera's current frame ratio, not from the
                    // file being played, using the same rules as the preview.
                    var format = camera.frameFormat;
                    var formatratio= format.Width/(double) format.Height;

                    var myPadding = mytab.Padding;
                    if (formatratio == 1) {
                        if (mytab.Width < mytab.Height)
                            playback.Size = new System.Drawing.Size(mytab.Width - myPadding.Horizontal, mytab.Width - myPadding.Vertical);
                        else
                            playback.Size = new System.Drawing.Size(mytab.Height - myPadding.Horizontal, mytab.Height - myPadding.Vertical);
                    }

                    if (formatratio < 1)
                        playback.Size = new System.Drawing.Size((int)Math.Ceiling(mytab.Height * formatratio), mytab.Height);
                    if (formatratio > 1)
                        playback.Size = new System.Drawing.Size((int)Math.Ceiling(mytab.Height * formatratio), mytab.Height);
                    mytab.Controls.Add(playback);

                    OutputControl.TabPages.Add(mytab);
                    OutputControl.Visible = true;
                    Size = new System.Drawing.Size(OutputControl.Location.X + 12 + OutputControl.Width, Height);
                    OutputControl.SelectTab(mytab.Text);
                    // If opening or playing fails, the tab is removed again and the button stays
                    // on "Play".
                    if (!playback.AviOpenFile(FileTB.Text) || !playback.AviPlayBackPlay()) {
                        playback.AviCloseFile();
                        OutputControl.TabPages.Remove(mytab);
                        if (OutputControl.TabCount == 0) {
                            OutputControl.Visible = false;
                            Size = new System.Drawing.Size(500, 626);
                        }
                        return;
                    }
                    // The file box is locked while playing because its text names the tab the Stop
                    // branch looks for. The connection and AVI groups are locked too, so the
                    // camera cannot change or start recording meanwhile.
                    BrowseFileBtn.Enabled = false;
                    FileTB.Enabled = false;
                    ConnectionGB.Enabled = false;
                    AviPropertiesGB.Enabled = false;
                    PlayBtn.Text = "Stop";
                }
                else {
                    string tabname = FileTB.Text + " Playback";
                    OutputControl.SelectTab(tabname);
                    TabPage currentTab = OutputControl.SelectedTab;
                    // The player is found by the Name "AVIPlayBack"; it is stopped and its file
                    // closed before the tab is removed.
                    Control[] control = currentTab.Controls.Find("AVIPlayBack", true);
                    VelriVex.AVIPlayBack playback = (VelriVex.AVIPlayBack) control[0];
                    playback.AviPlayBackStop();
                    playback.AviCloseFile();
                    OutputControl.TabPages.Remove(currentTab);

                    if (OutputControl.TabCount == 0) {
                        OutputControl.Visible = false;
                        Size = new System.Drawing.Size(500, 626);
                    }

                    // Unlocks the controls that the Play branch locked.
                    PlayBtn.Text = "Play";
                    BrowseFileBtn.Enabled = true;
                    FileTB.Enabled = true;
                    ConnectionGB.Enabled = true;
                    AviPropertiesGB.Enabled = true;
                }
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "AVI Recording");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "AVI Recording");
            }
        }

        private void AviPlayBackLabel_Click(object sender, EventArgs e) {
            // Collapsed, the group shrinks to the label height plus 5 and hides the file box and
            // its two buttons; expanded, it returns to 77, shorter than the 84 the designer gives
            // it.
            if (AviPlayBackLabel.Text == "X") {
                AviPlayBackLabel.Text = "M";
                FileTB.Visible = false;
                BrowseFileBtn.Visible = false;
                PlayBtn.Visible = false;
                PlaybackGB.Size = new System.Drawing.Size(PlaybackGB.Width, AviPlayBackLabel.Height + 5);
            }
            else {
                PlaybackGB.Size = new System.Drawing.Size(PlaybackGB.Width, 77);
                FileTB.Visible = true;
                BrowseFileBtn.Visible = true;
                PlayBtn.Visible = true;
                AviPlayBackLabel.Text = "X";
            }
            RefreshPage();
        }

        private void ccmLabel_Click(object sender, EventArgs e) {
            // Toggles the colour-matrix group between the label height plus 5 and 124; the
            // constructor's call takes the collapse branch.
            if (ccmLabel.Text == "X") {
                ccmLabel.Text = "M";
                CCMGB.Size = new System.Drawing.Size(CCMGB.Width, ccmLabel.Height + 5);
            }
            else {
                CCMGB.Size = new System.Drawing.Size(CCMGB.Width, 124);
                ccmLabel.Text = "X";
            }
            RefreshPage();
        }

        /// <summary>
        /// Routes the selected tab by the control it holds, since a playback title holds a file
        /// path. Video, AVI and playback tabs call the matching toggle handler, which removes the
        /// tab itself. Capture and snapshot tabs are closed here.
        /// </summary>
        private void closeTabTSMI_Click(object sender, EventArgs e) {
            if (OutputControl.TabCount == 0) return;
            TabPage currentTab = OutputControl.SelectedTab;
            // After a toggle handler removes the tab, currentTab still refers to it, so the later
            // type checks still run on its first control; each output tab holds one control, so
            // only one check matches.
            if (currentTab.Controls[0] is VelriVex.VideoPreview)
                PreviewBtn_Click(this, null);
            if (currentTab.Controls[0] is VelriVex.AviPreview)
                RecordBtn_Click(this, null);
            if (currentTab.Controls[0] is VelriVex.AVIPlayBack)
                PlayBtn_Click(this, null);
            if (currentTab.Controls[0] is VelriVex.ImageDisplay) {
                Control[] control = currentTab.Controls.Find("Image", true);
                // Controls[0] is already known to be an ImageDisplay; the search by the name
                // "Image", set when the tab was built, finds that same control.
                VelriVex.ImageDisplay image = (VelriVex.ImageDisplay) control[0];
                image.ImageClose();

                OutputControl.TabPages.Remove(currentTab);
                if (OutputControl.TabCount == 0) {
                    OutputControl.Visible = false;
                    Size = new System.Drawing.Size(500, 626);
                }
            }
        }

        private void savePictureTSMI_Click(object sender, EventArgs e) {
        }

        private void CustomRB_CheckedChanged(object sender, EventArgs e) {
            // Wired to all eight matrix radios, so it runs for the radio that gains the check and
            // again for the one that loses it. Custom unlocks the nine boxes and loads the
            // camera's matrix; any other choice clears and locks them. The designer ticks Daylight
            // before attaching this handler, so it does not run at start.
            if (CustomRB.Checked) {
                C11TB.Enabled = true;
                C12TB.Enabled = true;
                C13TB.Enabled = true;
                C21TB.Enabled = true;
                C22TB.Enabled = true;
                C23TB.Enabled = true;
                C31TB.Enabled = true;
                C32TB.Enabled = true;
                C33TB.Enabled = true;
                GetCCMBtn.Enabled = true;
                SetCCMBtn.Enabled = true;
                // Fills the boxes from the camera at once, so Set CCM starts from the camera's
                // values rather than empty text.
                GetCCMBtn_Click(this, null);
            }
            else {
                C11TB.Text = "";
                C12TB.Text = "";
                C13TB.Text = "";
                C21TB.Text = "";
                C22TB.Text = "";
                C23TB.Text = "";
                C31TB.Text = "";
                C32TB.Text = "";
                C33TB.Text = "";
                C11TB.Enabled = false;
                C12TB.Enabled = false;
                C13TB.Enabled = false;
                C21TB.Enabled = false;
                C22TB.Enabled = false;
                C23TB.Enabled = false;
                C31TB.Enabled = false;
                C32TB.Enabled = false;
                C33TB.Enabled = false;
                GetCCMBtn.Enabled = false;
                SetCCMBtn.Enabled = false;
            }
            // Runs on every radio change; setCCM writes to the camera only when the AVI or Video
            // box is ticked.
            setCCM();
        }

        private void GetCCMBtn_Click(object sender, EventArgs e) {
            try {
                if (CameraControl.TabCount == 0)
                    return;
                checkIfCamera();
                // The buffer holds 12 floats, and only the first nine are shown, row by row, in
                // C11 to C33. Each gets four decimals, so 1.5 shows as "1.5000".
                float[] currentMatrix = new float[12];
                // A false return becomes an exception so it reaches the message box below; the
                // boxes keep their old text.
                if (!dll.LucamGetCurrentMatrix(camera.getHandle(), currentMatrix)) {
                    throw new Exception("Could get Custom Matrix from camera");
                }
                C11TB.Text = currentMatrix[0].ToString("F4");
                C12TB.Text = currentMatrix[1].ToString("F4");
                C13TB.Text = currentMatrix[2].ToString("F4");
                C21TB.Text = currentMatrix[3].ToString("F4");
                C22TB.Text = currentMatrix[4].ToString("F4");
                C23TB.Text = currentMatrix[5].ToString("F4");
                C31TB.Text = currentMatrix[6].ToString("F4");
                C32TB.Text = currentMatrix[7].ToString("F4");
                C33TB.Text = currentMatrix[8].ToString("F4");
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Get custom color correction matrix");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Get custom color correction matrix");
            }
        }

        private void SetCCMBtn_Click(object sender, EventArgs e) {
            try {
                if (CameraControl.TabCount == 0)
                    return;
                checkIfCamera();
                // The nine boxes are read row by row into a 9-element array, in the order
                // GetCCMBtn_Click fills them. Any box that is not a number throws before the
                // camera is called.
                float[] myccm = new float[9];
                myccm[0] = Convert.ToSingle(C11TB.Text);
                myccm[1] = Convert.ToSingle(C12TB.Text);
                myccm[2] = Convert.ToSingle(C13TB.Text);
                myccm[3] = Convert.ToSingle(C21TB.Text);
                myccm[4] = Convert.ToSingle(C22TB.Text);
                myccm[5] = Convert.ToSingle(C23TB.Text);
                myccm[6] = Convert.ToSingle(C31TB.Text);
                myccm[7] = Convert.ToSingle(C32TB.Text);
                myccm[8] = Convert.ToSingle(C33TB.Text);

                if (!dll.LucamSetupCustomMatrix(camera.getHandle(), myccm)) {
                    throw new Exception("Could set Custom Matrix to camera");
                }
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Set Color correction matrix");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Set color correction matrix");
            }
        }

        /// <summary>
        /// Writes the selected matrix to the camera's correction-matrix property when the AVI or
        /// Video box is ticked; snapshots and captures set theirs per shot instead. Errors are
        /// shown here, not thrown to the caller.
        /// </summary>
        public void setCCM() {
            if (CameraControl.TabCount == 0)
                return;
            try {
                checkIfCamera();
                if (AviCB.Checked | VideoCB.Checked) {
                    var ccm = LucamCorrectionMatrix.NONE;
                    if (NoneRB.Checked)
                        ccm = LucamCorrectionMatrix.NONE;
                    if (FluoRB.Checked)
                        ccm = LucamCorrectionMatrix.FLUORESCENT;
                    if (IncRB.Checked)
                        ccm = LucamCorrectionMatrix.INCANDESCENT;
                    if (DayRB.Checked)
                        ccm = LucamCorrectionMatrix.DAYLIGHT;
                    if (HalogenRB.Checked)
                        ccm = LucamCorrectionMatrix.HALOGEN;
                    if (XenonRB.Checked)
                        ccm = LucamCorrectionMatrix.XENON_FLASH;
                    if (IdentityRB.Checked)
                        ccm = LucamCorrectionMatrix.IDENTITY;
                    if (CustomRB.Checked)
                        ccm = LucamCorrectionMatrix.CUSTOM;

                    try {
                        api.SetProperty(camera.getHandle(), LucamProperty.CORRECTION_MATRIX, (float) ccm);
                    }
                    catch {
                        throw new Exception("Cannot set the selected Color Correction Matrix ");
                    }
                }
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "AVI Recording");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "AVI Recording");
            }
        }

        private void PictureTabCM_Opening(object sender, CancelEventArgs e) {
        }

        private void connectionCB_SelectedIndexChanged(object sender, EventArgs e) {
            // Makes the combo entry the current camera. It stops any running preview and playback,
            // locks the camera groups and looks the serial up; on success it unlocks the groups,
            // renames the camera tab and reads the properties.
            try {
                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                string[] arrResources = currentAssembly.GetManifestResourceNames();
                string resourceNames = string.Empty;
                foreach (string resourceName in arrResources)
                {
                    resourceNames += resourceName + "\r\n";
                }


                // Preview and playback are stopped while camera still holds the old camera,
                // because their stop branches build tab names from it and use its video object.
                if (PreviewBtn.Text.Contains("Sto&p"))
                    PreviewBtn_Click(this, EventArgs.Empty);
                if (PlayBtn.Text.Contains("Stop"))
                    PlayBtn_Click(this, EventArgs.Empty);
                // From here until the lookup succeeds, camera is null and the groups are disabled,
                // so a failed lookup leaves the form in this locked state.
                camera = null;
                connectionCB.Enabled = true;
                CameraPropertiesGB.Enabled = false;
                AviPropertiesGB.Enabled = false;
                PlaybackGB.Enabled = false;
                CCMGB.Enabled = false;
                WBBtn.Enabled = false;
                CaptureBtn.Enabled = false;
                C11TB.Enabled = false;
                C12TB.Enabled = false;
                C13TB.Enabled = false;
                C21TB.Enabled = false;
                C22TB.Enabled = false;
                C23TB.Enabled = false;
                C31TB.Enabled = false;
                C32TB.Enabled = false;
                C33TB.Enabled = false;
                GetCCMBtn.Enabled = false;
                SetCCMBtn.Enabled = false;
                // The serial is the last dash-separated part of the entry, trimmed; for example,
                // "Model-X - 1234" splits into three parts and gives "1234".
                var strCmb = connectionCB.Text.Split('-');
                string serialnum = strCmb[strCmb.Length - 1];
                serialnum = serialnum.Trim();
                if (!camListing.isCamInList(serialnum))
                    throw new Exception(string.Format("Camera sn:{0} as not been found in list", serialnum));
                camera = camListing.findCamera(serialnum);
                TabPage currentTab = CameraControl.SelectedTab;
                // The camera tab's title changes from the designer's "Not Connected" to the
                // camera's full name.
                currentTab.Text = camera.getFullName();
                connectionCB.Enabled = true;
                CameraPropertiesGB.Enabled = true;
                AviPropertiesGB.Enabled = true;
                PlaybackGB.Enabled = true;
                CCMGB.Enabled = true;
                // WB and Capture stay off until a preview starts, and the matrix boxes stay off
                // until Custom is picked.
                WBBtn.Enabled = false;
                CaptureBtn.Enabled = false;
                C11TB.Enabled = false;
                C12TB.Enabled = false;
                C13TB.Enabled = false;
                C21TB.Enabled = false;
                C22TB.Enabled = false;
                C23TB.Enabled = false;
                C31TB.Enabled = false;
                C32TB.Enabled = false;
                C33TB.Enabled = false;
                GetCCMBtn.Enabled = false;
                SetCCMBtn.Enabled = false;
                // A failure here is caught below and shown, but the groups stay enabled because
                // the camera was found.
                RefreshProperties();
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "Camera Selection");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "Camera Selection");
            }
        }

        /// <summary>
        /// Replaces the combo's items with the camera list and selects the first. With an empty
        /// list it shows a message and returns false, leaving the combo empty.
        /// </summary>
        public bool fillComboWithCameraList(ref ComboBox myCombo) {
            try {
                myCombo.Items.Clear();
                if (camListing.count < 1)
                    throw new Exception("No camera connected");
                var list = camListing.getCameraList();
                foreach (string cam in list)
                    myCombo.Items.Add(cam);
                // Moving the selection to index 0 raises SelectedIndexChanged, which runs the
                // camera lookup.
                myCombo.SelectedIndex = 0;
                return true;
            }
            catch (LucamException ex) {
                MessageBox.Show(ex.Message, "fill camera combo");
            }
            catch (Exception ex2) {
                MessageBox.Show(ex2.Message, "fill camera combo");
            }
            return false;
        }

        /// <summary>
        /// Throws with a readable message when no camera is selected or the selected one is no
        /// longer connected; each caller's own catch shows it.
        /// </summary>
        private void checkIfCamera() {
            try {
                if (camera == null)
                    throw new Exception("No camera connected.");
                if (!camera.isConnected())
                    throw new Exception("Not connected to camera.");
            }
            catch {
                throw;
            }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes the designer's component container, which holds the context menu, the
            // tooltip and the image list.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AVIAcquisition));
            this.CameraControl = new System.Windows.Forms.TabControl();
            this.Cam1TP = new System.Windows.Forms.TabPage();
            this.ConnectionGB = new System.Windows.Forms.GroupBox();
            this.connectionCB = new System.Windows.Forms.ComboBox();
            this.ConnectionBtn = new System.Windows.Forms.Button();
            this.ConnectionControlLabel = new System.Windows.Forms.Label();
            this.CCMGB = new System.Windows.Forms.GroupBox();
            this.SetCCMBtn = new System.Windows.Forms.Button();
            this.GetCCMBtn = new System.Windows.Forms.Button();
            this.ccmLabel = new System.Windows.Forms.Label();
            this.SnapshotCB = new System.Windows.Forms.CheckBox();
            this.AviCB = new System.Windows.Forms.CheckBox();
            this.VideoCB = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.C12TB = new System.Windows.Forms.TextBox();
            this.C13TB = new System.Windows.Forms.TextBox();
            this.C21TB = new System.Windows.Forms.TextBox();
            this.C23TB = new System.Windows.Forms.TextBox();
            this.C31TB = new System.Windows.Forms.TextBox();
            this.C33TB = new System.Windows.Forms.TextBox();
            this.C32TB = new System.Windows.Forms.TextBox();
            this.C22TB = new System.Windows.Forms.TextBox();
            this.C11TB = new System.Windows.Forms.TextBox();
            this.HalogenRB = new System.Windows.Forms.RadioButton();
            this.FluoRB = new System.Windows.Forms.RadioButton();
            this.IncRB = new System.Windows.Forms.RadioButton();
            this.DayRB = new System.Windows.Forms.RadioButton();
            this.XenonRB = new System.Windows.Forms.RadioButton();
            this.IdentityRB = new System.Windows.Forms.RadioButton();
            this.CustomRB = new System.Windows.Forms.RadioButton();
            this.NoneRB = new System.Windows.Forms.RadioButton();
            this.PlaybackGB = new System.Windows.Forms.GroupBox();
            this.AviPlayBackLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.FileTB = new System.Windows.Forms.TextBox();
            this.PlayBtn = new System.Windows.Forms.Button();
            this.BrowseFileBtn = new System.Windows.Forms.Button();
            this.AviPropertiesGB = new System.Windows.Forms.GroupBox();
            this.AviCaptureGroupControlLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.timeTB = new System.Windows.Forms.TextBox();
            this.ConvertBtn = new System.Windows.Forms.Button();
            this.RecordBtn = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.BrowseRgbBtn = new System.Windows.Forms.Button();
            this.BrowseRawBtn = new System.Windows.Forms.Button();
            this.RawFileNameTB = new System.Windows.Forms.TextBox();
            this.RgbFileNameTB = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ConvertCB = new System.Windows.Forms.CheckBox();
            this.PreviewCB = new System.Windows.Forms.CheckBox();
            this.CameraPropertiesGB = new System.Windows.Forms.GroupBox();
            this.CaptureBtn = new System.Windows.Forms.Button();
            this.SnapshotBtn = new System.Windows.Forms.Button();
            this.PreviewBtn = new System.Windows.Forms.Button();
            this.UpdateBtn = new System.Windows.Forms.Button();
            this.RefreshBtn = new System.Windows.Forms.Button();
            this.PropertiesGB = new System.Windows.Forms.GroupBox();
            this.WBBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.GainTB = new System.Windows.Forms.TextBox();
            this.VersionBtn = new System.Windows.Forms.Button();
            this.ExposureTB = new System.Windows.Forms.TextBox();
            this.FrameFormatGB = new System.Windows.Forms.GroupBox();
            this.BinnedCB = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.XTB = new System.Windows.Forms.TextBox();
            this.HeightTB = new System.Windows.Forms.TextBox();
            this.YTB = new System.Windows.Forms.TextBox();
            this.FactorTB = new System.Windows.Forms.TextBox();
            this.WidthTB = new System.Windows.Forms.TextBox();
            this.CameraPropertiesLabel = new System.Windows.Forms.Label();
            this.PictureTabCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeTabTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dropbutton = new System.Windows.Forms.ImageList(this.components);
            this.CameraControl.SuspendLayout();
            this.Cam1TP.SuspendLayout();
            this.ConnectionGB.SuspendLayout();
            this.CCMGB.SuspendLayout();
            this.PlaybackGB.SuspendLayout();
            this.AviPropertiesGB.SuspendLayout();
            this.CameraPropertiesGB.SuspendLayout();
            this.PropertiesGB.SuspendLayout();
            this.FrameFormatGB.SuspendLayout();
            this.PictureTabCM.SuspendLayout();
            this.SuspendLayout();
            // 
            // CameraControl
            // 
            this.CameraControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.CameraControl.Controls.Add(this.Cam1TP);
            this.CameraControl.Location = new System.Drawing.Point(3, 3);
            this.CameraControl.MinimumSize = new System.Drawing.Size(484, 587);
            this.CameraControl.Name = "CameraControl";
            this.CameraControl.SelectedIndex = 0;
            this.CameraControl.Size = new System.Drawing.Size(484, 614);
            this.CameraControl.TabIndex = 1;
            // 
            // Cam1TP
            // 
            this.Cam1TP.Controls.Add(this.ConnectionGB);
            this.Cam1TP.Controls.Add(this.CCMGB);
            this.Cam1TP.Controls.Add(this.PlaybackGB);
            this.Cam1TP.Controls.Add(this.AviPropertiesGB);
            this.Cam1TP.Controls.Add(this.CameraPropertiesGB);
            this.Cam1TP.Location = new System.Drawing.Point(4, 22);
            this.Cam1TP.Name = "Cam1TP";
            this.Cam1TP.Padding = new System.Windows.Forms.Padding(3);
            this.Cam1TP.Size = new System.Drawing.Size(476, 588);
            this.Cam1TP.TabIndex = 1;
            this.Cam1TP.Text = "Not Connected";
            this.Cam1TP.UseVisualStyleBackColor = true;
            this.Cam1TP.Click += new System.EventHandler(this.Cam1TP_Click);
            // 
            // ConnectionGB
            // 
            this.ConnectionGB.Controls.Add(this.connectionCB);
            this.ConnectionGB.Controls.Add(this.ConnectionBtn);
            this.ConnectionGB.Controls.Add(this.ConnectionControlLabel);
            this.ConnectionGB.Location = new System.Drawing.Point(0, 0);
            this.ConnectionGB.Name = "ConnectionGB";
            this.ConnectionGB.Size = new System.Drawing.Size(467, 49);
            this.ConnectionGB.TabIndex = 5;
            this.ConnectionGB.TabStop = false;
            this.ConnectionGB.Text = "Camera Connection";
            // 
            // connectionCB
            // 
            this.connectionCB.FormattingEnabled = true;
            this.connectionCB.Location = new System.Drawing.Point(3, 20);
            this.connectionCB.Name = "connectionCB";
            this.connectionCB.Size = new System.Drawing.Size(377, 21);
            this.connectionCB.TabIndex = 3;
            this.connectionCB.SelectedIndexChanged += new System.EventHandler(this.connectionCB_SelectedIndexChanged);
            // 
            // ConnectionBtn
            // 
            this.ConnectionBtn.Location = new System.Drawing.Point(386, 16);
            this.ConnectionBtn.Name = "ConnectionBtn";
            this.ConnectionBtn.Size = new System.Drawing.Size(75, 23);
            this.ConnectionBtn.TabIndex = 2;
            this.ConnectionBtn.Text = "Sear&ch";
            this.ConnectionBtn.UseVisualStyleBackColor = true;
            this.ConnectionBtn.Click += new System.EventHandler(this.ConnectionBtn_Click);
            // 
            // ConnectionControlLabel
            // 
            this.ConnectionControlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectionControlLabel.AutoSize = true;
            this.ConnectionControlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionControlLabel.Location = new System.Drawing.Point(449, 3);
            this.ConnectionControlLabel.Name = "ConnectionControlLabel";
            this.ConnectionControlLabel.Size = new System.Drawing.Size(18, 17);
            this.ConnectionControlLabel.TabIndex = 1;
            this.ConnectionControlLabel.Text = "X";
            this.ConnectionControlLabel.Click += new System.EventHandler(this.ConnectionControlLabel_Click);
            // 
            // CCMGB
            // 
            this.CCMGB.Controls.Add(this.SetCCMBtn);
            this.CCMGB.Controls.Add(this.GetCCMBtn);
            this.CCMGB.Controls.Add(this.ccmLabel);
            this.CCMGB.Controls.Add(this.SnapshotCB);
            this.CCMGB.Controls.Add(this.AviCB);
            this.CCMGB.Controls.Add(this.VideoCB);
            this.CCMGB.Controls.Add(this.label14);
            this.CCMGB.Controls.Add(this.C12TB);
            this.CCMGB.Controls.Add(this.C13TB);
            this.CCMGB.Controls.Add(this.C21TB);
            this.CCMGB.Controls.Add(this.C23TB);
            this.CCMGB.Controls.Add(this.C31TB);
            this.CCMGB.Controls.Add(this.C33TB);
            this.CCMGB.Controls.Add(this.C32TB);
            this.CCMGB.Controls.Add(this.C22TB);
            this.CCMGB.Controls.Add(this.C11TB);
            this.CCMGB.Controls.Add(this.HalogenRB);
            this.CCMGB.Controls.Add(this.FluoRB);
            this.CCMGB.Controls.Add(this.IncRB);
            this.CCMGB.Controls.Add(this.DayRB);
            this.CCMGB.Controls.Add(this.XenonRB);
            this.CCMGB.Controls.Add(this.IdentityRB);
            this.CCMGB.Controls.Add(this.CustomRB);
            this.CCMGB.Controls.Add(this.NoneRB);
            this.CCMGB.Location = new System.Drawing.Point(0, 460);
            this.CCMGB.Name = "CCMGB";
            this.CCMGB.Size = new System.Drawing.Size(467, 128);
            this.CCMGB.TabIndex = 4;
            this.CCMGB.TabStop = false;
            this.CCMGB.Text = "Color Matrix Properties";
            // 
            // SetCCMBtn
            // 
            this.SetCCMBtn.Enabled = false;
            this.SetCCMBtn.Location = new System.Drawing.Point(275, 97);
            this.SetCCMBtn.Name = "SetCCMBtn";
            this.SetCCMBtn.Size = new System.Drawing.Size(75, 23);
            this.SetCCMBtn.TabIndex = 34;
            this.SetCCMBtn.Text = "Set CCM";
            this.SetCCMBtn.UseVisualStyleBackColor = true;
            this.SetCCMBtn.Click += new System.EventHandler(this.SetCCMBtn_Click);
            // 
            // GetCCMBtn
            // 
            this.GetCCMBtn.Enabled = false;
            this.GetCCMBtn.Location = new System.Drawing.Point(188, 97);
            this.GetCCMBtn.Name = "GetCCMBtn";
            this.GetCCMBtn.Size = new System.Drawing.Size(75, 23);
            this.GetCCMBtn.TabIndex = 33;
            this.GetCCMBtn.Text = "Get CCM";
            this.GetCCMBtn.UseVisualStyleBackColor = true;
            this.GetCCMBtn.Click += new System.EventHandler(this.GetCCMBtn_Click);
            // 
            // ccmLabel
            // 
            this.ccmLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ccmLabel.AutoSize = true;
            this.ccmLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccmLabel.Location = new System.Drawing.Point(449, 0);
            this.ccmLabel.Name = "ccmLabel";
            this.ccmLabel.Size = new System.Drawing.Size(18, 17);
            this.ccmLabel.TabIndex = 32;
            this.ccmLabel.Text = "X";
            this.ccmLabel.Click += new System.EventHandler(this.ccmLabel_Click);
            // 
            // SnapshotCB
            // 
            this.SnapshotCB.AutoSize = true;
            this.SnapshotCB.Location = new System.Drawing.Point(408, 78);
            this.SnapshotCB.Name = "SnapshotCB";
            this.SnapshotCB.Size = new System.Drawing.Size(51, 17);
            this.SnapshotCB.TabIndex = 25;
            this.SnapshotCB.Text = "Snap";
            this.SnapshotCB.UseVisualStyleBackColor = true;
            // 
            // AviCB
            // 
            this.AviCB.AutoSize = true;
            this.AviCB.Location = new System.Drawing.Point(408, 55);
            this.AviCB.Name = "AviCB";
            this.AviCB.Size = new System.Drawing.Size(43, 17);
            this.AviCB.TabIndex = 24;
            this.AviCB.Text = "AVI";
            this.AviCB.UseVisualStyleBackColor = true;
            // 
            // VideoCB
            // 
            this.VideoCB.AutoSize = true;
            this.VideoCB.Location = new System.Drawing.Point(408, 32);
            this.VideoCB.Name = "VideoCB";
            this.VideoCB.Size = new System.Drawing.Size(53, 17);
            this.VideoCB.TabIndex = 23;
            this.VideoCB.Text = "Video";
            this.VideoCB.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(383, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(51, 13);
            this.label14.TabIndex = 22;
            this.label14.Text = "Apply to :";
            // 
            // C12TB
            // 
            this.C12TB.Enabled = false;
            this.C12TB.Location = new System.Drawing.Point(244, 19);
            this.C12TB.Name = "C12TB";
            this.C12TB.Size = new System.Drawing.Size(50, 20);
            this.C12TB.TabIndex = 21;
            // 
            // C13TB
            // 
            this.C13TB.Enabled = false;
            this.C13TB.Location = new System.Drawing.Point(300, 19);
            this.C13TB.Name = "C13TB";
            this.C13TB.Size = new System.Drawing.Size(50, 20);
            this.C13TB.TabIndex = 20;
            // 
            // C21TB
            // 
            this.C21TB.Enabled = false;
            this.C21TB.Location = new System.Drawing.Point(188, 45);
            this.C21TB.Name = "C21TB";
            this.C21TB.Size = new System.Drawing.Size(50, 20);
            this.C21TB.TabIndex = 19;
            // 
            // C23TB
            // 
            this.C23TB.Enabled = false;
            this.C23TB.Location = new System.Drawing.Point(300, 45);
            this.C23TB.Name = "C23TB";
            this.C23TB.Size = new System.Drawing.Size(50, 20);
            this.C23TB.TabIndex = 18;
            // 
            // C31TB
            // 
            this.C31TB.Enabled = false;
            this.C31TB.Location = new System.Drawing.Point(188, 71);
            this.C31TB.Name = "C31TB";
            this.C31TB.Size = new System.Drawing.Size(50, 20);
            this.C31TB.TabIndex = 17;
            // 
            // C33TB
            // 
            this.C33TB.Enabled = false;
            this.C33TB.Location = new System.Drawing.Point(300, 71);
            this.C33TB.Name = "C33TB";
            this.C33TB.Size = new System.Drawing.Size(50, 20);
            this.C33TB.TabIndex = 16;
            // 
            // C32TB
            // 
            this.C32TB.Enabled = false;
            this.C32TB.Location = new System.Drawing.Point(244, 71);
            this.C32TB.Name = "C32TB";
            this.C32TB.Size = new System.Drawing.Size(50, 20);
            this.C32TB.TabIndex = 15;
            // 
            // C22TB
            // 
            this.C22TB.Enabled = false;
            this.C22TB.Location = new System.Drawing.Point(244, 45);
            this.C22TB.Name = "C22TB";
            this.C22TB.Size = new System.Drawing.Size(50, 20);
            this.C22TB.TabIndex = 14;
            // 
            // C11TB
            // 
            this.C11TB.Enabled = false;
            this.C11TB.Location = new System.Drawing.Point(188, 19);
            this.C11TB.Name = "C11TB";
            this.C11TB.Size = new System.Drawing.Size(50, 20);
            this.C11TB.TabIndex = 13;
            // 
            // HalogenRB
            // 
            this.HalogenRB.AutoSize = true;
            this.HalogenRB.Location = new System.Drawing.Point(103, 19);
            this.HalogenRB.Name = "HalogenRB";
            this.HalogenRB.Size = new System.Drawing.Size(65, 17);
            this.HalogenRB.TabIndex = 7;
            this.HalogenRB.TabStop = true;
            this.HalogenRB.Text = "Halogen";
            this.HalogenRB.UseVisualStyleBackColor = true;
            this.HalogenRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // FluoRB
            // 
            this.FluoRB.AutoSize = true;
            this.FluoRB.Location = new System.Drawing.Point(6, 42);
            this.FluoRB.Name = "FluoRB";
            this.FluoRB.Size = new System.Drawing.Size(80, 17);
            this.FluoRB.TabIndex = 6;
            this.FluoRB.TabStop = true;
            this.FluoRB.Text = "Fluorescent";
            this.FluoRB.UseVisualStyleBackColor = true;
            this.FluoRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // IncRB
            // 
            this.IncRB.AutoSize = true;
            this.IncRB.Location = new System.Drawing.Point(6, 65);
            this.IncRB.Name = "IncRB";
            this.IncRB.Size = new System.Drawing.Size(90, 17);
            this.IncRB.TabIndex = 5;
            this.IncRB.TabStop = true;
            this.IncRB.Text = "Incandescent";
            this.IncRB.UseVisualStyleBackColor = true;
            this.IncRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // DayRB
            // 
            this.DayRB.AutoSize = true;
            this.DayRB.Checked = true;
            this.DayRB.Location = new System.Drawing.Point(6, 88);
            this.DayRB.Name = "DayRB";
            this.DayRB.Size = new System.Drawing.Size(63, 17);
            this.DayRB.TabIndex = 4;
            this.DayRB.TabStop = true;
            this.DayRB.Text = "Daylight";
            this.DayRB.UseVisualStyleBackColor = true;
            this.DayRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // XenonRB
            // 
            this.XenonRB.AutoSize = true;
            this.XenonRB.Location = new System.Drawing.Point(103, 42);
            this.XenonRB.Name = "XenonRB";
            this.XenonRB.Size = new System.Drawing.Size(56, 17);
            this.XenonRB.TabIndex = 3;
            this.XenonRB.TabStop = true;
            this.XenonRB.Text = "Xenon";
            this.XenonRB.UseVisualStyleBackColor = true;
            this.XenonRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // IdentityRB
            // 
            this.IdentityRB.AutoSize = true;
            this.IdentityRB.Location = new System.Drawing.Point(103, 65);
            this.IdentityRB.Name = "IdentityRB";
            this.IdentityRB.Size = new System.Drawing.Size(59, 17);
            this.IdentityRB.TabIndex = 2;
            this.IdentityRB.TabStop = true;
            this.IdentityRB.Text = "Identity";
            this.IdentityRB.UseVisualStyleBackColor = true;
            this.IdentityRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // CustomRB
            // 
            this.CustomRB.AutoSize = true;
            this.CustomRB.Location = new System.Drawing.Point(103, 88);
            this.CustomRB.Name = "CustomRB";
            this.CustomRB.Size = new System.Drawing.Size(60, 17);
            this.CustomRB.TabIndex = 1;
            this.CustomRB.TabStop = true;
            this.CustomRB.Text = "Custom";
            this.CustomRB.UseVisualStyleBackColor = true;
            this.CustomRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // NoneRB
            // 
            this.NoneRB.AutoSize = true;
            this.NoneRB.Location = new System.Drawing.Point(6, 19);
            this.NoneRB.Name = "NoneRB";
            this.NoneRB.Size = new System.Drawing.Size(51, 17);
            this.NoneRB.TabIndex = 0;
            this.NoneRB.TabStop = true;
            this.NoneRB.Text = "None";
            this.NoneRB.UseVisualStyleBackColor = true;
            this.NoneRB.CheckedChanged += new System.EventHandler(this.CustomRB_CheckedChanged);
            // 
            // PlaybackGB
            // 
            this.PlaybackGB.Controls.Add(this.AviPlayBackLabel);
            this.PlaybackGB.Controls.Add(this.label12);
            this.PlaybackGB.Controls.Add(this.FileTB);
            this.PlaybackGB.Controls.Add(this.PlayBtn);
            this.PlaybackGB.Controls.Add(this.BrowseFileBtn);
            this.PlaybackGB.Location = new System.Drawing.Point(0, 355);
            this.PlaybackGB.Name = "PlaybackGB";
            this.PlaybackGB.Size = new System.Drawing.Size(467, 84);
            this.PlaybackGB.TabIndex = 3;
            this.PlaybackGB.TabStop = false;
            this.PlaybackGB.Text = "AVI Playback";
            // 
            // AviPlayBackLabel
            // 
            this.AviPlayBackLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AviPlayBackLabel.AutoSize = true;
            this.AviPlayBackLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AviPlayBackLabel.Location = new System.Drawing.Point(449, 6);
            this.AviPlayBackLabel.Name = "AviPlayBackLabel";
            this.AviPlayBackLabel.Size = new System.Drawing.Size(18, 17);
            this.AviPlayBackLabel.TabIndex = 31;
            this.AviPlayBackLabel.Text = "X";
            this.AviPlayBackLabel.Click += new System.EventHandler(this.AviPlayBackLabel_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 31);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "AVI File";
            // 
            // FileTB
            // 
            this.FileTB.Location = new System.Drawing.Point(90, 28);
            this.FileTB.Name = "FileTB";
            this.FileTB.Size = new System.Drawing.Size(296, 20);
            this.FileTB.TabIndex = 26;
            this.FileTB.Text = "*.lvi";
            // 
            // PlayBtn
            // 
            this.PlayBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PlayBtn.Location = new System.Drawing.Point(392, 55);
            this.PlayBtn.Name = "PlayBtn";
            this.PlayBtn.Size = new System.Drawing.Size(75, 23);
            this.PlayBtn.TabIndex = 27;
            this.PlayBtn.Text = "Play";
            this.PlayBtn.UseVisualStyleBackColor = true;
            this.PlayBtn.Click += new System.EventHandler(this.PlayBtn_Click);
            // 
            // BrowseFileBtn
            // 
            this.BrowseFileBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseFileBtn.Location = new System.Drawing.Point(392, 26);
            this.BrowseFileBtn.Name = "BrowseFileBtn";
            this.BrowseFileBtn.Size = new System.Drawing.Size(75, 23);
            this.BrowseFileBtn.TabIndex = 26;
            this.BrowseFileBtn.Text = "Browse...";
            this.BrowseFileBtn.UseVisualStyleBackColor = true;
            this.BrowseFileBtn.Click += new System.EventHandler(this.BrowseFileBtn_Click);
            // 
            // AviPropertiesGB
            // 
            this.AviPropertiesGB.Controls.Add(this.AviCaptureGroupControlLabel);
            this.AviPropertiesGB.Controls.Add(this.label11);
            this.AviPropertiesGB.Controls.Add(this.timeTB);
            this.AviPropertiesGB.Controls.Add(this.ConvertBtn);
            this.AviPropertiesGB.Controls.Add(this.RecordBtn);
            this.AviPropertiesGB.Controls.Add(this.label10);
            this.AviPropertiesGB.Controls.Add(this.BrowseRgbBtn);
            this.AviPropertiesGB.Controls.Add(this.BrowseRawBtn);
            this.AviPropertiesGB.Controls.Add(this.RawFileNameTB);
            this.AviPropertiesGB.Controls.Add(this.RgbFileNameTB);
            this.AviPropertiesGB.Controls.Add(this.label9);
            this.AviPropertiesGB.Controls.Add(this.ConvertCB);
            this.AviPropertiesGB.Controls.Add(this.PreviewCB);
            this.AviPropertiesGB.Location = new System.Drawing.Point(0, 220);
            this.AviPropertiesGB.Name = "AviPropertiesGB";
            this.AviPropertiesGB.Size = new System.Drawing.Size(467, 133);
            this.AviPropertiesGB.TabIndex = 2;
            this.AviPropertiesGB.TabStop = false;
            this.AviPropertiesGB.Text = "AVI Capture Properties";
            // 
            // AviCaptureGroupControlLabel
            // 
            this.AviCaptureGroupControlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AviCaptureGroupControlLabel.AutoSize = true;
            this.AviCaptureGroupControlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AviCaptureGroupControlLabel.Location = new System.Drawing.Point(449, 0);
            this.AviCaptureGroupControlLabel.Name = "AviCaptureGroupControlLabel";
            this.AviCaptureGroupControlLabel.Size = new System.Drawing.Size(18, 17);
            this.AviCaptureGroupControlLabel.TabIndex = 16;
            this.AviCaptureGroupControlLabel.Text = "X";
            this.AviCaptureGroupControlLabel.Click += new System.EventHandler(this.AviCaptureGroupControlLabel_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 109);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(99, 13);
            this.label11.TabIndex = 25;
            this.label11.Text = "Capture Time (sec):";
            // 
            // timeTB
            // 
            this.timeTB.Location = new System.Drawing.Point(114, 107);
            this.timeTB.Name = "timeTB";
            this.timeTB.Size = new System.Drawing.Size(80, 20);
            this.timeTB.TabIndex = 13;
            this.timeTB.Text = "5";
            this.toolTip1.SetToolTip(this.timeTB, "for infinite capture set this value at -1");
            // 
            // ConvertBtn
            // 
            this.ConvertBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ConvertBtn.Location = new System.Drawing.Point(386, 104);
            this.ConvertBtn.Name = "ConvertBtn";
            this.ConvertBtn.Size = new System.Drawing.Size(75, 23);
            this.ConvertBtn.TabIndex = 24;
            this.ConvertBtn.Text = "Convert";
            this.ConvertBtn.UseVisualStyleBackColor = true;
            this.ConvertBtn.Click += new System.EventHandler(this.ConvertBtn_Click);
            // 
            // RecordBtn
            // 
            this.RecordBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RecordBtn.Location = new System.Drawing.Point(307, 104);
            this.RecordBtn.Name = "RecordBtn";
            this.RecordBtn.Size = new System.Drawing.Size(75, 23);
            this.RecordBtn.TabIndex = 22;
            this.RecordBtn.Text = "Rec&ord";
            this.RecordBtn.UseVisualStyleBackColor = true;
            this.RecordBtn.Click += new System.EventHandler(this.RecordBtn_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 13);
            this.label10.TabIndex = 21;
            this.label10.Text = "RGB AVI File:";
            // 
            // BrowseRgbBtn
            // 
            this.BrowseRgbBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseRgbBtn.Location = new System.Drawing.Point(386, 75);
            this.BrowseRgbBtn.Name = "BrowseRgbBtn";
            this.BrowseRgbBtn.Size = new System.Drawing.Size(75, 23);
            this.BrowseRgbBtn.TabIndex = 20;
            this.BrowseRgbBtn.Text = "Browse...";
            this.BrowseRgbBtn.UseVisualStyleBackColor = true;
            this.BrowseRgbBtn.Click += new System.EventHandler(this.BrowseRgbBtn_Click);
            // 
            // BrowseRawBtn
            // 
            this.BrowseRawBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseRawBtn.Location = new System.Drawing.Point(386, 46);
            this.BrowseRawBtn.Name = "BrowseRawBtn";
            this.BrowseRawBtn.Size = new System.Drawing.Size(75, 23);
            this.BrowseRawBtn.TabIndex = 17;
            this.BrowseRawBtn.Text = "Browse...";
            this.BrowseRawBtn.UseVisualStyleBackColor = true;
            this.BrowseRawBtn.Click += new System.EventHandler(this.BrowseRawBtn_Click);
            // 
            // RawFileNameTB
            // 
            this.RawFileNameTB.Location = new System.Drawing.Point(84, 48);
            this.RawFileNameTB.Name = "RawFileNameTB";
            this.RawFileNameTB.Size = new System.Drawing.Size(296, 20);
            this.RawFileNameTB.TabIndex = 19;
            this.RawFileNameTB.Text = "raw.lvi";
            // 
            // RgbFileNameTB
            // 
            this.RgbFileNameTB.Location = new System.Drawing.Point(84, 77);
            this.RgbFileNameTB.Name = "RgbFileNameTB";
            this.RgbFileNameTB.Size = new System.Drawing.Size(296, 20);
            this.RgbFileNameTB.TabIndex = 18;
            this.RgbFileNameTB.Text = "rgb.avi";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 51);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "Raw AVI File:";
            // 
            // ConvertCB
            // 
            this.ConvertCB.AutoSize = true;
            this.ConvertCB.Location = new System.Drawing.Point(172, 19);
            this.ConvertCB.Name = "ConvertCB";
            this.ConvertCB.Size = new System.Drawing.Size(128, 17);
            this.ConvertCB.TabIndex = 2;
            this.ConvertCB.Text = "Convert After Capture";
            this.ConvertCB.UseVisualStyleBackColor = true;
            // 
            // PreviewCB
            // 
            this.PreviewCB.AutoSize = true;
            this.PreviewCB.Checked = true;
            this.PreviewCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PreviewCB.Location = new System.Drawing.Point(9, 19);
            this.PreviewCB.Name = "PreviewCB";
            this.PreviewCB.Size = new System.Drawing.Size(159, 17);
            this.PreviewCB.TabIndex = 1;
            this.PreviewCB.Text = "Preview while Capturing AVI";
            this.PreviewCB.UseVisualStyleBackColor = true;
            // 
            // CameraPropertiesGB
            // 
            this.CameraPropertiesGB.Controls.Add(this.CaptureBtn);
            this.CameraPropertiesGB.Controls.Add(this.SnapshotBtn);
            this.CameraPropertiesGB.Controls.Add(this.PreviewBtn);
            this.CameraPropertiesGB.Controls.Add(this.UpdateBtn);
            this.CameraPropertiesGB.Controls.Add(this.RefreshBtn);
            this.CameraPropertiesGB.Controls.Add(this.PropertiesGB);
            this.CameraPropertiesGB.Controls.Add(this.FrameFormatGB);
            this.CameraPropertiesGB.Controls.Add(this.CameraPropertiesLabel);
            this.CameraPropertiesGB.Location = new System.Drawing.Point(0, 47);
            this.CameraPropertiesGB.Name = "CameraPropertiesGB";
            this.CameraPropertiesGB.Size = new System.Drawing.Size(467, 167);
            this.CameraPropertiesGB.TabIndex = 1;
            this.CameraPropertiesGB.TabStop = false;
            this.CameraPropertiesGB.Text = "Camera Properties";
            this.CameraPropertiesGB.Enter += new System.EventHandler(this.CameraPropertiesGB_Enter);
            // 
            // CaptureBtn
            // 
            this.CaptureBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CaptureBtn.Location = new System.Drawing.Point(386, 106);
            this.CaptureBtn.Name = "CaptureBtn";
            this.CaptureBtn.Size = new System.Drawing.Size(75, 23);
            this.CaptureBtn.TabIndex = 15;
            this.CaptureBtn.Text = "Cap&ture";
            this.CaptureBtn.UseVisualStyleBackColor = true;
            this.CaptureBtn.Click += new System.EventHandler(this.CaptureBtn_Click);
            // 
            // SnapshotBtn
            // 
            this.SnapshotBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SnapshotBtn.Location = new System.Drawing.Point(386, 135);
            this.SnapshotBtn.Name = "SnapshotBtn";
            this.SnapshotBtn.Size = new System.Drawing.Size(75, 23);
            this.SnapshotBtn.TabIndex = 14;
            this.SnapshotBtn.Text = "Snap&shot";
            this.SnapshotBtn.UseVisualStyleBackColor = true;
            this.SnapshotBtn.Click += new System.EventHandler(this.SnapshotBtn_Click);
            // 
            // PreviewBtn
            // 
            this.PreviewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviewBtn.Location = new System.Drawing.Point(386, 77);
            this.PreviewBtn.Name = "PreviewBtn";
            this.PreviewBtn.Size = new System.Drawing.Size(75, 23);
            this.PreviewBtn.TabIndex = 13;
            this.PreviewBtn.Text = "&Preview";
            this.PreviewBtn.UseVisualStyleBackColor = true;
            this.PreviewBtn.Click += new System.EventHandler(this.PreviewBtn_Click);
            // 
            // UpdateBtn
            // 
            this.UpdateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UpdateBtn.Location = new System.Drawing.Point(386, 48);
            this.UpdateBtn.Name = "UpdateBtn";
            this.UpdateBtn.Size = new System.Drawing.Size(75, 23);
            this.UpdateBtn.TabIndex = 12;
            this.UpdateBtn.Text = "&Update";
            this.UpdateBtn.UseVisualStyleBackColor = true;
            this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
            // 
            // RefreshBtn
            // 
            this.RefreshBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RefreshBtn.Location = new System.Drawing.Point(386, 19);
            this.RefreshBtn.Name = "RefreshBtn";
            this.RefreshBtn.Size = new System.Drawing.Size(75, 23);
            this.RefreshBtn.TabIndex = 10;
            this.RefreshBtn.Text = "&Refresh";
            this.RefreshBtn.UseVisualStyleBackColor = true;
            this.RefreshBtn.Click += new System.EventHandler(this.RefreshBtn_Click);
            // 
            // PropertiesGB
            // 
            this.PropertiesGB.Controls.Add(this.WBBtn);
            this.PropertiesGB.Controls.Add(this.label8);
            this.PropertiesGB.Controls.Add(this.label7);
            this.PropertiesGB.Controls.Add(this.GainTB);
            this.PropertiesGB.Controls.Add(this.VersionBtn);
            this.PropertiesGB.Controls.Add(this.ExposureTB);
            this.PropertiesGB.Location = new System.Drawing.Point(244, 19);
            this.PropertiesGB.Name = "PropertiesGB";
            this.PropertiesGB.Size = new System.Drawing.Size(136, 132);
            this.PropertiesGB.TabIndex = 8;
            this.PropertiesGB.TabStop = false;
            this.PropertiesGB.Text = "Properties";
            // 
            // WBBtn
            // 
            this.WBBtn.Location = new System.Drawing.Point(61, 71);
            this.WBBtn.Name = "WBBtn";
            this.WBBtn.Size = new System.Drawing.Size(75, 23);
            this.WBBtn.TabIndex = 16;
            this.WBBtn.Text = "WB";
            this.WBBtn.UseVisualStyleBackColor = true;
            this.WBBtn.Click += new System.EventHandler(this.WBBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Gain";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Exposure";
            // 
            // GainTB
            // 
            this.GainTB.Location = new System.Drawing.Point(63, 45);
            this.GainTB.Name = "GainTB";
            this.GainTB.Size = new System.Drawing.Size(50, 20);
            this.GainTB.TabIndex = 14;
            // 
            // VersionBtn
            // 
            this.VersionBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.VersionBtn.Location = new System.Drawing.Point(61, 100);
            this.VersionBtn.Name = "VersionBtn";
            this.VersionBtn.Size = new System.Drawing.Size(75, 23);
            this.VersionBtn.TabIndex = 11;
            this.VersionBtn.Text = "&Versions...";
            this.VersionBtn.UseVisualStyleBackColor = true;
            this.VersionBtn.Click += new System.EventHandler(this.VersionBtn_Click);
            // 
            // ExposureTB
            // 
            this.ExposureTB.Location = new System.Drawing.Point(63, 19);
            this.ExposureTB.Name = "ExposureTB";
            this.ExposureTB.Size = new System.Drawing.Size(50, 20);
            this.ExposureTB.TabIndex = 13;
            // 
            // FrameFormatGB
            // 
            this.FrameFormatGB.Controls.Add(this.BinnedCB);
            this.FrameFormatGB.Controls.Add(this.label6);
            this.FrameFormatGB.Controls.Add(this.label5);
            this.FrameFormatGB.Controls.Add(this.label4);
            this.FrameFormatGB.Controls.Add(this.label3);
            this.FrameFormatGB.Controls.Add(this.label2);
            this.FrameFormatGB.Controls.Add(this.XTB);
            this.FrameFormatGB.Controls.Add(this.HeightTB);
            this.FrameFormatGB.Controls.Add(this.YTB);
            this.FrameFormatGB.Controls.Add(this.FactorTB);
            this.FrameFormatGB.Controls.Add(this.WidthTB);
            this.FrameFormatGB.Location = new System.Drawing.Point(6, 19);
            this.FrameFormatGB.Name = "FrameFormatGB";
            this.FrameFormatGB.Size = new System.Drawing.Size(232, 132);
            this.FrameFormatGB.TabIndex = 7;
            this.FrameFormatGB.TabStop = false;
            this.FrameFormatGB.Text = "Frame Format";
            // 
            // BinnedCB
            // 
            this.BinnedCB.AutoSize = true;
            this.BinnedCB.Location = new System.Drawing.Point(157, 100);
            this.BinnedCB.Name = "BinnedCB";
            this.BinnedCB.Size = new System.Drawing.Size(59, 17);
            this.BinnedCB.TabIndex = 10;
            this.BinnedCB.Text = "Binned";
            this.BinnedCB.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "X";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(122, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Height";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(122, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Y";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Sub sampling/Binning Factor";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Width";
            // 
            // XTB
            // 
            this.XTB.Location = new System.Drawing.Point(57, 45);
            this.XTB.Name = "XTB";
            this.XTB.Size = new System.Drawing.Size(50, 20);
            this.XTB.TabIndex = 4;
            // 
            // HeightTB
            // 
            this.HeightTB.Location = new System.Drawing.Point(166, 19);
            this.HeightTB.Name = "HeightTB";
            this.HeightTB.Size = new System.Drawing.Size(50, 20);
            this.HeightTB.TabIndex = 3;
            // 
            // YTB
            // 
            this.YTB.Location = new System.Drawing.Point(166, 45);
            this.YTB.Name = "YTB";
            this.YTB.Size = new System.Drawing.Size(50, 20);
            this.YTB.TabIndex = 2;
            // 
            // FactorTB
            // 
            this.FactorTB.Location = new System.Drawing.Point(166, 71);
            this.FactorTB.Name = "FactorTB";
            this.FactorTB.Size = new System.Drawing.Size(50, 20);
            this.FactorTB.TabIndex = 1;
            // 
            // WidthTB
            // 
            this.WidthTB.Location = new System.Drawing.Point(57, 19);
            this.WidthTB.Name = "WidthTB";
            this.WidthTB.Size = new System.Drawing.Size(50, 20);
            this.WidthTB.TabIndex = 0;
            // 
            // CameraPropertiesLabel
            // 
            this.CameraPropertiesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CameraPropertiesLabel.AutoSize = true;
            this.CameraPropertiesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CameraPropertiesLabel.Location = new System.Drawing.Point(449, 5);
            this.CameraPropertiesLabel.Name = "CameraPropertiesLabel";
            this.CameraPropertiesLabel.Size = new System.Drawing.Size(18, 17);
            this.CameraPropertiesLabel.TabIndex = 0;
            this.CameraPropertiesLabel.Text = "X";
            this.CameraPropertiesLabel.Click += new System.EventHandler(this.CameraPropertiesLabel_Click);
            // 
            // PictureTabCM
            // 
            this.PictureTabCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeTabTSMI});
            this.PictureTabCM.Name = "PictureTabCM";
            this.PictureTabCM.Size = new System.Drawing.Size(127, 26);
            this.PictureTabCM.Opening += new System.ComponentModel.CancelEventHandler(this.PictureTabCM_Opening);
            // 
            // closeTabTSMI
            // 
            this.closeTabTSMI.Name = "closeTabTSMI";
            this.closeTabTSMI.Size = new System.Drawing.Size(126, 22);
            this.closeTabTSMI.Text = "Close Tab";
            this.closeTabTSMI.Click += new System.EventHandler(this.closeTabTSMI_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // dropbutton
            // 
            this.dropbutton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dropbutton.ImageStream")));
            this.dropbutton.TransparentColor = System.Drawing.Color.Transparent;
            this.dropbutton.Images.SetKeyName(0, "iconsd3.png");
            this.dropbutton.Images.SetKeyName(1, "iconsd1.png");
            this.dropbutton.Images.SetKeyName(2, "iconsd2.png");
            // 
            // AVIAcquisition
            // 
            this.AcceptButton = this.UpdateBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 619);
            this.Controls.Add(this.CameraControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AVIAcquisition";
            this.Text = "AVI Acquisition";
            this.Load += new System.EventHandler(this.AVIAcquisition_Load);
            this.CameraControl.ResumeLayout(false);
            this.Cam1TP.ResumeLayout(false);
            this.ConnectionGB.ResumeLayout(false);
            this.ConnectionGB.PerformLayout();
            this.CCMGB.ResumeLayout(false);
            this.CCMGB.PerformLayout();
            this.PlaybackGB.ResumeLayout(false);
            this.PlaybackGB.PerformLayout();
            this.AviPropertiesGB.ResumeLayout(false);
            this.AviPropertiesGB.PerformLayout();
            this.CameraPropertiesGB.ResumeLayout(false);
            this.CameraPropertiesGB.PerformLayout();
            this.PropertiesGB.ResumeLayout(false);
            this.PropertiesGB.PerformLayout();
            this.FrameFormatGB.ResumeLayout(false);
            this.FrameFormatGB.PerformLayout();
            this.PictureTabCM.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Signature of the completion callbacks handed to the recorder and the converter: no
        /// arguments and no result.
        /// </summary>
        private delegate void finishing();
    }
}
