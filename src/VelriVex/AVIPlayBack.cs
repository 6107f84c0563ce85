using System;
using Lumenera.USB;
using AVIacquisition;

using System.Windows.Forms;

namespace VelriVex
{
    public partial class AVIPlayBack : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// AVI file handle
        /// </summary>
        private IntPtr aviFileHandle = IntPtr.Zero;
        

        /// <summary>
        /// Title for error message boxes
        /// </summary>
        private string errorTitle = "AVI Playback";

        /// <summary>
        /// Define the camera
        /// </summary>
        private CamObject cam;

        /// <summary>
        /// Name of the opened AVI file
        /// </summary>
        private string aviFileName;

        /// <summary>
        /// Define if the AVI play back ios playing
        /// </summary>
        private bool isPlaying;

        /// <summary>
        /// Count the number of frame in the AVI file
        /// </summary>
        private long frameCounter;

        /// <summary>
        /// AVI playback frame rate
        /// </summary>
        private float aviFR;

        /// <summary>
        /// Frame width / resolution
        /// </summary>
        private int aviWidth;

        /// <summary>
        /// Frame height / resolution
        /// </summary>
        private int aviHeight;

        /// <summary>
        /// Bit depth 8 / 24 RGB
        /// </summary>
        private int aviBitDepth;

        /// <summary>
        /// Type of avi file mono or RGB
        /// </summary>
        private dll.LucamAviFileType aviType;

        /// <summary>
        /// Current minutes of the playback file
        /// </summary>
        private long curMin;
        /// <summary>
        /// Current second of the playback file
        /// </summary>
        private long curSec;
        /// <summary>
        /// Current milliseconds of the playback file
        /// </summary>
        private long curMs;
        /// <summary>
        /// Current microseconds of the playback file
        /// </summary>
        private long curUs;

        /// <summary>
        /// Create a delegate to be able to generate screen refresh asynchrously
        /// </summary>
        private refreshFPS _fpsHandler;
        /// <summary>
        /// Create a delegate to be able to generate screen refresh asynchrously
        /// </summary>
        private refreshMyDisplay screenHandler;
        /// <summary>
        /// Define if the AVI play back is paused
        /// </summary>
        bool isPause;

        /// <summary>
        /// Create a timer that will refresh the frame count and time status
        /// </summary>
        private System.Threading.Timer tickerDisplay;

 
        /// <summary>
        /// AVI file time duration
        /// </summary>
        System.TimeSpan aviTimeDuration;


        /// <summary>
        /// Create a timer to re-play the file at the set FPS
        /// </summary>
        private System.Threading.Timer _rePlay;

        /// <summary>
        /// Save the re-play position while in form FPS
        /// </summary>
        private int _rePlayPos;

        /// <summary>
        /// Define the callback of the re-play timer
        /// </summary>
        private System.Threading.TimerCallback _rePlayAction;

        /// <summary>
        /// Define the AVI play back screen management and control
        /// </summary>
        /// <param name="camera">Define the camera to use</param>
        public AVIPlayBack(object camera)
        {
            InitializeComponent();
            // The cast throws InvalidCastException if the caller passes anything other than a
            // CamObject.
            cam = (CamObject)camera;
            // The delegates are built once here so the timer callbacks can hand them to
            // BeginInvoke on every tick without allocating new ones.
            screenHandler = new refreshMyDisplay(DisplayStatus);
            _rePlayAction = new System.Threading.TimerCallback(FPSTimerMethod);
            _fpsHandler = new refreshFPS(DisplayFrame);

            // The re-play timer is created idle (due time and period Infinite), so frame stepping
            // starts only when the FPS box is checked and sets a real period.
            _rePlay = new System.Threading.Timer(_rePlayAction, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Start the AVI playback at normal speed
        /// </summary>
        /// <returns>true on success</returns>
        public bool AviPlayBackPlay()
        {
            // The status ticker is only created when not resuming from a pause. A resume reuses
            // the ticker made by the first play.
            if (!isPause)
            {
                if (aviFileHandle == IntPtr.Zero)
                {
                    MessageBox.Show("Invalid AVI file", errorTitle);
                    return false;
                }
                //Update Display every 500ms, start in 100ms. A ticker left by an earlier play is
                //disposed first.
                if (tickerDisplay != null)
                    tickerDisplay.Dispose();
                tickerDisplay = new System.Threading.Timer(new System.Threading.TimerCallback(TimerMethod),null, 100, 500);
            }
            //Check if AVI file has a specific resolution
            double displayZoom = (double)aviWidth / aviHeight;

            //Calculate the panel display zoom
            double panelZoom = (double)toolStripContainer1.ContentPanel.Width / (toolStripContainer1.ContentPanel.Height - VideoPanel.Location.Y);
            
            //Reset the panel layout to none to allow specific size
            VideoPanel.Dock = DockStyle.None;
            

            //if the AVI file is in a square format
            if (displayZoom == 1)
            {
                //resize the panel according to the main panel resolution
                if (panelZoom < 1)
                    VideoPanel.Size = new System.Drawing.Size(toolStripContainer1.ContentPanel.Width, toolStripContainer1.ContentPanel.Width);
                else
                    VideoPanel.Size = new System.Drawing.Size(toolStripContainer1.ContentPanel.Height - VideoPanel.Location.Y, toolStripContainer1.ContentPanel.Height - VideoPanel.Location.Y);
               
                
            }

            //If the height is bigger than the width
            if (displayZoom < 1)
            {
                // Portrait frames are fitted to the content panel height. For example, 480x640
                // gives a ratio of 0.75, so a 424 pixel high panel yields a width of 318.
                VideoPanel.Size = new System.Drawing.Size((int)(toolStripContainer1.ContentPanel.Height * displayZoom), toolStripContainer1.ContentPanel.Height);
            }
            //If the width is bigger than the height
            if (displayZoom > 1)
            {
                // Landscape frames are fitted to the container width. For example, 640x480 gives a
                // ratio of about 1.333, so a width of 597 yields a height of 448.
                VideoPanel.Size = new System.Drawing.Size(toolStripContainer1.Width, Convert.ToInt32(toolStripContainer1.Width / displayZoom));
            }

            //Start the Play Back
            if (!dll.LucamPreviewAVIControl(aviFileHandle, dll.LucamAviStreamMode.LUCAM_AVI_STREAM_START, VideoPanel.Handle.ToInt32()))
            {
                // The preview draws into VideoPanel's window handle, so the panel must be sized
                // before the stream starts.
                MessageBox.Show("Cannot Start AVI playback", errorTitle);
                return false;
            }

            //set play back flag as true; a resume ends the pause.
            isPlaying = true;
            isPause = false;
            // isPlaying is what AviCloseFile checks to decide whether the stream must be stopped
            // before closing.
            return true;
        }

        /// <summary>
        /// Pause the AVI playback
        /// </summary>
        /// <returns>true on success</returns>
        public bool AviPlayBackPause()
        {
            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("Invalid AVI file", errorTitle);
                return false;

            }

            // The native call returns false on failure rather than throwing, so its result is
            // checked directly.
            if (!dll.LucamPreviewAVIControl(aviFileHandle, dll.LucamAviStreamMode.LUCAM_AVI_STREAM_PAUSE, VideoPanel.Handle.ToInt32()))
            {
                MessageBox.Show("Cannot Pause the AVI playback", errorTitle);
                return false;
            }
            isPause = true;
            return true;
        }

        public bool AviPlayBackStop()
        {
            // The re-play timer is parked before the handle check, so calling stop always ends
            // frame stepping, even with no file open, and FPS mode can start it again.
            _rePlay.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("Invalid AVI file", errorTitle);
                return true;

            }
            if (!dll.LucamPreviewAVIControl(aviFileHandle, dll.LucamAviStreamMode.LUCAM_AVI_STREAM_STOP, VideoPanel.Handle.ToInt32()))
            {
                MessageBox.Show("Cannot stop AVI playback", errorTitle);
                return false;
            }
            //set play back flag as false.
            isPlaying = false;
            return true;
        }
      
        /// <summary>
        /// Get the AVI file time duration / length
        /// </summary>
        /// <returns></returns>
        public bool AviDuration()
        {
            try
            {
                // The api wrappers report failure by throwing rather than by returning false,
                // which is why they sit in try/catch, unlike the dll calls.
                aviTimeDuration = api.PreviewAVIGetDuration(aviFileHandle);
                return true;
            }
            catch
            {
                MessageBox.Show("Cannot get the AVI file time duration.", errorTitle);
                return false;
            }                  

        }

        /// <summary>
        /// Retrieve AVI file information
        /// </summary>
        /// <param name="width">Frame width resolution</param>
        /// <param name="height">Frame height resoltion</param>
        /// <param name="type">Frame type: Fast8,RGB8bits, RGB16bits, RGB 24 bits</param>
        /// <param name="bitDepth">Bit Depth; 8 or 24</param>
        /// <returns>true on success</returns>
        public bool AviFormat(out int width,out int height,out dll.LucamAviFileType type, out int bitDepth)
        {
            // Out parameters must be assigned on every path, including the early returns below, so
            // they start at zero.
            width = 0;
            height = 0;
            // The enum is set to its zero value as a placeholder until the native call fills it.
            type = 0;
            bitDepth = 0;

            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("Invalid AVI file", errorTitle);
                return false;
            }

            if(!dll.LucamPreviewAVIGetFormat(aviFileHandle, ref width, ref height, ref type, ref bitDepth ))
            {
                MessageBox.Show("Cannot get the Avi file format");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Frame count from the given AVI
        /// </summary>
        /// <param name="counter">Frame number</param>
        /// <returns>true on succes</returns>
        public bool AviFrameCounter(out long counter)
        {
            // The counter is zeroed first so a failed read leaves a defined value for the caller.
            counter = 0;
            try
            {
                counter = api.PreviewAVIGetFrameCount(aviFileHandle);
            }
            catch
            {
                MessageBox.Show("Cannot get number of frame from AVI file", errorTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the frame rate of the AVI file
        /// </summary>
        /// <param name="rate">Frame rate</param>
        /// <returns>true on success</returns>
        public bool AviFrameRate(out float rate)
        {
            rate = 0;
            try
            {
                rate = api.PreviewAVIGetFrameRate(aviFileHandle);
            }
            catch
            {
                MessageBox.Show("Cannot get current frame rate", errorTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the current AVI play back time position
        /// </summary>
        /// <param name="position">frame number</param>
        /// <returns>true on success</returns>
        public bool AviGetPlayBackPosition(out long position)
        {
            position = 0;
            try
            {
                position = api.PreviewAVIGetPositionFrame(aviFileHandle);
            }
            catch
            {
                MessageBox.Show("Was not able to get current frame position", errorTitle);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Get the current AVI play back time position
        /// </summary>
        /// <param name="min">minute in the file</param>
        /// <param name="sec">second in the file</param>
        /// <param name="ms">milisecond in the file</param>
        /// <param name="us">micro second in the file</param>
        /// <returns>true on success</returns>
        public bool AviGetPlayBackPosition(out long min, out long sec, out long ms, out long us)
        {
            min = 0;
            sec = 0;
            ms = 0;
            us = 0;

            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("AVI file is invalid", errorTitle);
                return false;
            }
            if (!dll.LucamPreviewAVIGetPositionTime(aviFileHandle, ref min, ref sec, ref ms, ref us))
            {
                MessageBox.Show("Was not able to get current time position", errorTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the current AVI play back time position
        /// </summary>
        /// <returns>Time SPan format on ambiguous on failure</returns>
        public TimeSpan AviGetPlayBackPosition()
        {
            // On failure the default TimeSpan of zero is returned, which looks the same as the
            // start of the file. Callers cannot tell failure from position zero.
            TimeSpan ts = new TimeSpan();
            try
            {
                ts = api.PreviewAVIGetPositionTime(aviFileHandle);
            }
            catch
            {
                MessageBox.Show("Was not able to get current time position", errorTitle);
            }
            return ts;
        }

        /// <summary>
        /// Seek time position inside the AVI file
        /// </summary>
        /// <param name="ts">TimeSpan format</param>
        /// <returns>true on success</returns>
        public bool AviSetPlayBackPosition(TimeSpan ts)
        {
            try
            {
                api.PreviewAVISetPositionTime(aviFileHandle, ts);
            }
            catch
            {
                MessageBox.Show("Was not able to set time position.", errorTitle);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Seek time position inside the AVI file
        /// </summary>
        /// <param name="min">minutes</param>
        /// <param name="sec">seconds</param>
        /// <param name="ms">milliseconds</param>
        /// <param name="us">microseconds</param>
        /// <returns>true on success</returns>
        public bool AviSetPlayBackPosition(long min, long sec, long ms, long us)
        {
            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("Avi file is invalid", errorTitle);
                return false;
            }
            if (!dll.LucamPreviewAVISetPositionTime(aviFileHandle, min, sec, ms, us))
            {
                MessageBox.Show("Was not able to set time position.", errorTitle);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Seek frame position in the AVI file
        /// </summary>
        /// <param name="frame">Frame number</param>
        /// <returns>true on success</returns>
        public bool AviSetPlayBackPosition(long frame)
        {
            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("Avi file is invalid", errorTitle);
                return false;
            }
            if (!dll.LucamPreviewAVISetPositionFrame(aviFileHandle, frame))
            {
                MessageBox.Show("Was not able to set frame position.", errorTitle);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Open and AVI file
        /// </summary>
        /// <param name="fileName">Name of the AVI file</param>
        /// <returns>true on success</returns>
        public bool AviOpenFile(string fileName)
        {
            //Open the file
            aviFileHandle = dll.LucamPreviewAVIOpen(fileName);

            //check if the file is open
            if (aviFileHandle == IntPtr.Zero)
            {
                MessageBox.Show("Was not able to open selected file.", errorTitle);
                return false;
            }


            //Save file name
            aviFileName = fileName;
            // The return values of these queries are not checked. A failed query leaves its field
            // at the zero set by the out parameter.
            AviDuration();
            //Count the frame in the file
            AviFrameCounter(out frameCounter);
            // Frame numbers are zero based, so a 100 frame file gives a maximum of 99. If the
            // count query fails, the counter is 0 and the maximum becomes -1.
            UDFrame.Maximum = frameCounter - 1;
            //Get the frame rate of the file
            AviFrameRate(out aviFR);

            //Get the file properties
            AviFormat(out aviWidth, out aviHeight, out aviType, out aviBitDepth);


            return true;
        }

        /// <summary>
        /// Close the AVI file
        /// </summary>
        /// <returns>true one success</returns>
        public bool AviCloseFile()
        {
            if (aviFileHandle == IntPtr.Zero)
            {
                // Closing when no file is open is treated as a no-op success.
                return true;
            }
            if (isPlaying)
            {
                // The stream is stopped before the handle is closed, so the preview is not left
                // drawing from a closed file.
                AviPlayBackStop();
            }
            // The status ticker, made by the first play, is disposed before the close call so its
            // callback no longer queries this handle.
            if (tickerDisplay != null)
                tickerDisplay.Dispose();
            if (!dll.LucamPreviewAVIClose(aviFileHandle))
            {
                MessageBox.Show("Was not able to close file.", errorTitle);
                return false;
            }
            // The closed handle is forgotten, along with any pause, so a later open starts afresh.
            aviFileHandle = IntPtr.Zero;
            isPause = false;

            return true;
        }

        /// <summary>
        /// Generate the AVI File informatio
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void aVIInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = aviFileName;
            message += String.Format("\nDuration: {0}\n", aviTimeDuration.ToString());
            message += String.Format("\n{0}x{1}  {2}Bits type:{3}", aviWidth, aviHeight, aviBitDepth,aviType);
            // These values are read fresh from the file, while size, depth and type come from the
            // fields filled when the file was opened.
            message += String.Format("\n{0} frames at frame rate of {1}FPS", api.PreviewAVIGetFrameCount(aviFileHandle).ToString(), api.PreviewAVIGetFrameRate(aviFileHandle).ToString("F2"));
            MessageBox.Show(message);
        }

        /// <summary>
        /// seek to the given frame position
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void SetFramePosBtn_Click(object sender, EventArgs e)
        {
            // NumericUpDown.Value is a decimal, so it is cast to long for the frame seek.
            AviSetPlayBackPosition((long)UDFrame.Value);
        }

        /// <summary>
        /// Seek  the given time position
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void SetTimePosBtn_Click(object sender, EventArgs e)
        {
            // Microseconds are folded into milliseconds by integer division, so 1500 us adds 1 ms
            // and anything below a millisecond is lost. A box that does not hold a whole number
            // is reported and nothing is sought.
            TimeSpan ts;
            try
            {
                ts = new TimeSpan(0, 0, Convert.ToInt32(MinTB.Text), Convert.ToInt32(SecTB.Text), (Convert.ToInt32(MsTB.Text) + Convert.ToInt32(UsTB.Text) / 1000));
            }
            catch
            {
                MessageBox.Show("The time position is not valid.", errorTitle);
                return;
            }
            AviSetPlayBackPosition(ts);
        }

        /// <summary>
        /// Pause or re-start playback
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void PauseBtn_Click(object sender, EventArgs e)
        {
            // The button caption serves as the play/pause state, so changing the text "Pause"
            // changes the behaviour too.
            if (PauseBtn.Text == "Pause")
            {
                AviPlayBackPause();
                PauseBtn.Text = "Re-Start";
            }
            else
            {
                AviPlayBackPlay();
                PauseBtn.Text = "Pause";
            }
        }

        /// <summary>
        /// Update the frame number and time position while the playbakc is running
        /// </summary>
        private void DisplayStatus()
        {
            // The time label is built from the TimeSpan. The separate minute/second/ms/us read
            // only refreshes the cur fields.
            TimeSpan position = api.PreviewAVIGetPositionTime(aviFileHandle);
            AviGetPlayBackPosition(out curMin, out curSec, out curMs, out curUs);

            FrameStatusLabel.Text = String.Format("Current Frame:{0:0000}", api.PreviewAVIGetPositionFrame(aviFileHandle));
            TimeStatusLabel.Text = String.Format("Current Time Position: {0}:{1}.{2}", position.Minutes.ToString("00"), position.Seconds.ToString("00"), position.Milliseconds.ToString("000"));
        }

        private delegate void refreshMyDisplay();

        /// <summary>
        /// Timer for the screen update
        /// Generate an asynchronous event
        /// </summary>
        /// <param name="state"></param>
        private void TimerMethod(Object state)
        {
            // The threading timer fires on a thread-pool thread, so the label update is marshalled
            // to the UI thread with BeginInvoke.
            this.BeginInvoke(screenHandler);
        }

        /// <summary>
        /// Generate set the frame position
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void UDFrame_ValueChanged(object sender, EventArgs e)
        {
            // Every value change seeks, including the changes DisplayFrame makes while stepping in
            // FPS mode.
            this.SetFramePosBtn_Click(this,null);
        }

        /// <summary>
        /// Check the FPS checkbox state to enable play at the set FPS speed
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void CBFps_CheckedChanged(object sender, EventArgs e)
        {
            
            // Checking the box switches from stream playback to stepping frames on a timer.
            // Unchecking it only parks the timer and restores the controls, leaving the stream
            // paused.
            if (CBFps.Checked)
            {
                //calculate the delay in ms for the set FPS. A rate that is not a number above
                //zero gives none, and stepping waits for a valid rate entered in the box.
                double fps;
                double fpsdelay = double.TryParse(TBFps.Text, out fps) && fps > 0 ? 1 / fps * 1000 : 0;

                //Save current playback position
                _rePlayPos = (int)UDFrame.Value;
              
                    //Stop normal playback
                if (PauseBtn.Text.ToLower().Contains("pause"))
                {
                    // Normal playback is paused first so the stream and the frame stepping do not
                    // both move the position.
                    this.PauseBtn_Click(this, null);
                }
                //Disable Pause / Play button
                PauseBtn.Visible = false;
                PauseBtn.Enabled = false;
                //Enable FPS quality
                TBFps.Enabled = true;
                CBLoop.Enabled = true;

                // The FPS delay is 1000 / fps milliseconds. The default 2.5 FPS gives a 400 ms
                // period.
                _fpsHandler = new refreshFPS(DisplayFrame);

                //update the timer
                if (fpsdelay > 0)
                    _rePlay.Change(0, Convert.ToInt32(Math.Round(fpsdelay)));
                else
                    MessageBox.Show("The FPS value is not valid.", errorTitle);
            }
            else
            { 
                //Stop the playback at the set FPS
                _rePlay.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                
                //set back to normal play speed state
                PauseBtn.Enabled = true;
                // The Pause/Play button is shown again, but its caption still reads "Re-Start" if
                // FPS mode paused the stream.
                PauseBtn.Visible = true;
                TBFps.Enabled = false;
                CBLoop.Enabled = false;
                
            }
        }

        /// <summary>
        /// Handle screen update for auto play at set FPS
        /// </summary>
        /// <param name="state"></param>
        private void FPSTimerMethod(Object state)
        {
            // This runs on a thread-pool thread and reads UDFrame.Maximum there. Past the last
            // frame without looping, the timer keeps ticking but does nothing.
            if (_rePlayPos >= UDFrame.Maximum)
            {
                //for loop
                if (CBLoop.Checked)
                {
                    // Looping restarts at frame 0 and shows it on this tick.
                    _rePlayPos = 0;
                    this.BeginInvoke(_fpsHandler);

                }
            }
            else if (_rePlayPos < UDFrame.Maximum)
            {
                // The position is advanced before marshalling, so DisplayFrame shows the new
                // frame.
                _rePlayPos += 1;
                this.BeginInvoke(_fpsHandler);
            }
        }

        /// <summary>
        /// Delegate function to update the screen while playing the AVI FPS mode
        /// </summary>
        private void DisplayFrame()
        {
            // Setting UDFrame.Value below raises ValueChanged, which seeks to the same frame a
            // second time.
            AviSetPlayBackPosition(_rePlayPos);
            UDFrame.Value = _rePlayPos;
        }
    /// <summary>
        /// Delegate the refresh method
        /// </summary>
        private delegate void refreshFPS();

        /// <summary>
        /// Upadte play back speed in FPS
        /// </summary>
        /// <param name="sender">Form that generate the event</param>
        /// <param name="e">Event handler</param>
        private void TBFps_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // A rate that is not a number above zero is reported, and the stepping goes on
                // at the rate it had.
                double fps;
                if (!double.TryParse(TBFps.Text, out fps) || fps <= 0)
                {
                    MessageBox.Show("The FPS value is not valid.", errorTitle);
                    return;
                }
                _rePlay.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                double fpsdelay = 1 / fps * 1000;
                // A due time of 0 makes the first step happen at once at the new rate.
                _rePlay.Change(0, Convert.ToInt32(Math.Round(fpsdelay)));
            }
        }
        
    }
}
