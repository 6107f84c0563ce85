using System;
using System.Windows.Forms;

namespace VelriVex
{
    public partial class VideoPreview : UserControl
    {
        /// <summary>
        /// Retains a reference to the CamObject for this camera
        /// </summary>
        private AVIacquisition.CamObject cam;

        private delegate void RefreshDisplayDelegate();

        /// <summary>
        /// number of frames captured
        /// </summary>
        private int counterFrame;

        /// <summary>
        /// Call back id for registering and unregister callback
        /// </summary>
        private int callbackId;

        /// <summary>
        /// RefreshDisplayDelegate to use for dispalying information
        /// </summary>
        private RefreshDisplayDelegate screenHandler;

        /// <summary>
        /// Callback delegate
        /// </summary>
        private Lumenera.USB.dll.LucamRgbPreviewCallback callbackHandler;

        /// <summary>
        /// A flag indication if statistics information display is desired
        /// </summary>
        private bool statsEnable = true;

        /// <summary>
        /// current pixel format
        /// </summary>
        private Lumenera.USB.dll.LucamPixelFormat currentPF = Lumenera.USB.dll.LucamPixelFormat.BGR24;

        /// <summary>
        /// this flag indicates video preview is switching to pause
        /// </summary>
        private bool isVideoPause = false;

        /// <summary>
        /// This flag indicates if stream video is streaming in video window
        /// </summary>
        private bool isUsingVideoWindow = true;




        /// <summary>
        /// The PATH change affects only this process and is appended again for every instance
        /// created.
        /// </summary>
        public VideoPreview()
        {
            // make the camera library folder reachable through PATH
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("path") + ";" + @"C:\Program Files\Common Files\Lumenera Corporation");
            InitializeComponent();
            cam = null;
            counterFrame = 0;
            // Created once so that every BeginInvoke from the preview callback reuses the same
            // delegate.
            screenHandler = new RefreshDisplayDelegate(this.RefreshDisplay);
        }
        /// <summary>
        /// A property to set camera object
        /// </summary>
        public object camera
        {
            get { return cam; }
            set
            {
                // Throws InvalidCastException if the value is not a CamObject. There is no null
                // check, so a null value fails on the next line.
                cam = (AVIacquisition.CamObject)value;

                // tie this panel to the video in......
                cam.CameraVideoPreviewWindows = VideoPanel.Handle.ToInt32();
                // Back-reference so the camera object can reach this preview control.
                cam.VideoObject = this;

                Lumenera.USB.dll.LucamFrameFormat ff;

                try
                {
                    ff = cam.frameFormat;
                    // Reset first, so a camera that is not Y16 gets BGR24 even if an earlier
                    // camera was Y16.
                    currentPF = Lumenera.USB.dll.LucamPixelFormat.BGR24;
                    // 16-bit mono frames are previewed through a 32-bit BGRA callback, and all
                    // other formats through 24-bit BGR.
                    if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y16)
                    {
                        currentPF = Lumenera.USB.dll.LucamPixelFormat.BGRA32;
                    }
                }
                catch
                {
                    // On failure currentPF keeps the BGR24 value set above, or its earlier value
                    // if the read itself threw.
                    MessageBox.Show("Cannot read frame format", "Set Callback");
                }


            }
        }

        public void ResetWindowHandle()
        {
            // Zero clears the preview window handle stored on the camera object.
            cam.CameraVideoPreviewWindows = 0;
        }

        /// <summary>
        /// Refresh frame counts
        /// </summary>
        private void RefreshDisplay()
        {
            if (statsEnable)
            {
                // Runs on the UI thread through BeginInvoke, so touching the label here is
                // allowed.
                FrameCounterLabel.Text = counterFrame.ToString();
            }
        }

        /// <summary>
        /// Called by the camera library on its own thread for every preview frame. Only the counter
        /// is updated here, and all UI work is posted to the UI thread.
        /// </summary>
        private void PreviewCallback(IntPtr pContext, IntPtr pData, int n, uint unused)
        {
            counterFrame++;
            // BeginInvoke does not wait, so the label may show a count a few frames behind.
            BeginInvoke(this.screenHandler);
        }

        /// <summary>
        /// start video streaming
        /// </summary>
        /// <param name="showVideo">if true, enable displaying video on its own or its parent window. Otherwise, disable displaying video.</param>
        /// <returns>success: Returns true. failed: returns false</returns>
        public bool VideoStreamStart(bool showVideo)
        {
            // When resuming from pause the existing RGB callback is kept and not registered a
            // second time.
            if (!isVideoPause)
            {
                // Calling start while already streaming is a no-op that reports success.
                if (cam.IsStreamingVideo)
                {
                    return true;
                }

                if (!cam.isConnected()) return false;

                // Kept in a field so the delegate stays alive while the native library holds a
                // pointer to it. A local variable could be garbage collected while frames still
                // arrive.
                callbackHandler =	new Lumenera.USB.dll.LucamRgbPreviewCallback(PreviewCallback);
                callbackId = Lumenera.USB.dll.LucamAddRgbPreviewCallback(cam.getHandle(), callbackHandler, IntPtr.Zero, currentPF);
                // -1 is the failure value checked here, and streaming is not started in that case.
                if (callbackId == -1)
                {
                    MessageBox.Show("Cannot add RGB callback", "Set Callback" );
                    return false;
                }
            }

            if (showVideo)
            {
                Lumenera.USB.dll.LucamFrameFormat ff = cam.frameFormat;

                // Integer aspect ratio rounded down. For example, 640x480 gives 1, 1600x800 gives
                // 2, and 480x640 gives 0.
                int ratio = Convert.ToInt32(Math.Floor((double)ff.Width / ff.Height));
                if (ratio == 1)
                {
                    VideoPanel.Dock = DockStyle.None;
                    // For ratio 1 the panel is made square at the control width, so for example
                    // 640x480 on a 446-wide control becomes 446x446.
                    VideoPanel.Size = new System.Drawing.Size(this.Width, this.Width);
                }

                if (ratio < 1)
                {
                    VideoPanel.Dock = DockStyle.None;
                    // Portrait frames keep the control width and scale the height. For example,
                    // 480x640 on a width of 446 gives ceil(446*640/480) = 595.
                    VideoPanel.Size = new System.Drawing.Size(this.Width, Convert.ToInt32(Math.Ceiling((double)this.Width * ff.Height / ff.Width)));
                }

                if (ratio > 1)
                {
                    VideoPanel.Dock = DockStyle.None;
                    // For ratio 2 or more the panel takes the frame's own height and width equals
                    // height times ratio. For example, 1600x800 gives 1600x800.
                    VideoPanel.Size = new System.Drawing.Size(Convert.ToInt32(Math.Ceiling((double)ff.Height * ratio)), ff.Height);
                }


                if (!Lumenera.USB.dll.LucamStreamVideoControl(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.StartDisplay, VideoPanel.Handle.ToInt32()))
                {
                    // A callback registered above is removed again, so a retry adds only one.
                    if (!isVideoPause)
                        Lumenera.USB.dll.LucamRemoveRgbPreviewCallback(cam.getHandle(), callbackId);
                    return false;
                }
            }
            else
            {
                // Start without display still streams, so the RGB callback and frame counter keep
                // running with nothing drawn.
                if (! Lumenera.USB.dll.LucamStreamVideoControl(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.Start, VideoPanel.Handle.ToInt32()))
                {
                    if (!isVideoPause)
                        Lumenera.USB.dll.LucamRemoveRgbPreviewCallback(cam.getHandle(), callbackId);
                    return false;
                }
            }
            // The flags are set only after the stream call succeeds, so a failed start leaves the
            // state unchanged; a resume ends the pause.
            isUsingVideoWindow = showVideo;
            cam.IsStreamingVideo = true;
            isVideoPause = false;
            return true;
        }

        /// <summary>
        /// stop video streaming
        /// </summary>
        /// <returns>success: return true; failed return false</returns>
        public bool VideoStreamStop()
        {
            if (!cam.IsStreamingVideo)
            {
                return true;
            }
            if (!Lumenera.USB.dll.LucamStreamVideoControl(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.Stop, VideoPanel.Handle.ToInt32()))
            {
                return false;
            }

            cam.IsStreamingVideo = false;
            // A stopped stream is not paused, so the next start registers a new callback.
            isVideoPause = false;

            // The callback is removed only after the stream has stopped. Its return value is not
            // checked.
            Lumenera.USB.dll.LucamRemoveRgbPreviewCallback(cam.getHandle(), callbackId);
            return true;
        }

        /// <summary>
        /// pause stream video
        /// </summary>
        /// <returns>success: return true; failed: return false</returns>
        public bool VideoStreamPause()
        {
            // Unlike stop, pausing when not streaming reports failure.
            if (!cam.IsStreamingVideo)
            {
                return false;
            }
            if (!Lumenera.USB.dll.LucamStreamVideoControl(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.Pause, VideoPanel.Handle.ToInt32()))
            {
                return false;
            }
            // The callback stays registered, and the next start resumes the stream.
            isVideoPause = true;
            return true;
        }

        private void VideoPanel_Click(object sender, EventArgs e)
        {

        }
    }
}
