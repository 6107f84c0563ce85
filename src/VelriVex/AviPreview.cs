/*
 * Hosts an AVI recording view for a camera. It starts, pauses, resumes and stops the camera
 * library's AVI writer, either drawing into VideoPanel or streaming without display, and it counts
 * frames through a native callback. The camera must be assigned through camera before any start,
 * stop or pause. Callbacks run on the library's thread, update the counter and elapsed time, and
 * post RefreshDisplay to the UI thread with BeginInvoke. The three-argument start also posts the
 * caller's handler once the count passes the requested frame number.
 */
using System;
using System.Windows.Forms;

namespace VelriVex
{
    public partial class AviPreview : UserControl
    {
        AVIacquisition.CamObject cam;

        
        /// <summary>
        /// Written on the camera's callback thread and read on the UI thread. Each new recording
        /// counts from zero; a resume goes on from the total held at pause.
        /// </summary>
        int counterFrame;
        /// <summary>
        /// Frame target for the handler. The test is stopFrame &lt; counterFrame, so with frames =
        /// 100 the handler posts on the 101st callback.
        /// </summary>
        int stopFrame;

        /// <summary>
        /// Nothing in this class changes it, so RefreshDisplay always updates the labels.
        /// </summary>
        private bool statsEnable = true;
        /// <summary>
        /// Picks the mode at start and at stop: true registers an RGB preview callback and draws
        /// into VideoPanel, false registers a plain streaming callback. Change it only while not
        /// recording, because AviStreamStop removes the callback kind this flag names at the time
        /// of the stop.
        /// </summary>
        private bool isPreviewRecording = true;

        /// <summary>
        /// Id returned by the add call, where -1 means registration failed; AviStreamStop removes
        /// the callback by this id.
        /// </summary>
        int callbackId;

        private delegate void RefreshDisplayDelegate();
        /// <summary>
        /// Built once in the constructor and reused for every BeginInvoke from the callbacks.
        /// </summary>
        RefreshDisplayDelegate screenHandler;

        /// <summary>
        /// Delegates handed to native code are held in fields so they stay reachable, and are not
        /// collected, while the library may still call them.
        /// </summary>
        Lumenera.USB.dll.LucamRgbPreviewCallback callbackHandler;
        Lumenera.USB.dll.LucamStreamingCallback _callbackStreamOnly;

        /// <summary>
        /// When true, AviStreamStart resumes: it keeps the file name, stopwatch, stop target and
        /// callback, and skips the already-streaming checks.
        /// </summary>
        bool isVideoPause;
        /// <summary>
        /// Kept across a pause so the resume and the later stop act on the same AVI file.
        /// AviStreamStop and AviStreamPause read its Length, so they need a start to have set it.
        /// </summary>
        string openFileName;

        private string errorTitle="AVI Recording";


        /// <summary>
        /// True only from a fresh three-argument start until the first callback that passes
        /// stopFrame, which clears it so the handler posts once.
        /// </summary>
        bool UseDelegateHandler;
        /// <summary>
        /// Runs only while recording and is stopped on pause and on stop, so ts leaves out paused
        /// time.
        /// </summary>
        System.Diagnostics.Stopwatch sw;
        /// <summary>
        /// Copied from sw by each callback and read by RefreshDisplay on the UI thread.
        /// </summary>
        System.TimeSpan ts;
        /// <summary>
        /// Posted with BeginInvoke and no arguments, so the caller's delegate must take no
        /// parameters.
        /// </summary>
        Delegate delHandler;

        private delegate void finishing();

        public AviPreview()
        {
            InitializeComponent();
            counterFrame = 0;
            screenHandler = new RefreshDisplayDelegate(RefreshDisplay);
            isVideoPause = false;
            UseDelegateHandler = false;
        }

        public int FrameCounter
        {
            get { return counterFrame; }
        }
        public bool IsPreviewRecording
        {
            set { isPreviewRecording = value; }
            get { return isPreviewRecording; }
        }

        public object camera
        {
            // The cast throws InvalidCastException for anything but a CamObject, while null is
            // accepted and leaves cam null.
            set{cam=(AVIacquisition.CamObject)value;}
            get{return cam;}
        }

        /* 
        * Called from outside thread via BeginInvoke
        * into the GUI thread
        */
        private void RefreshDisplay()
        {
            // Shows counterFrame and ts as they stand when the posted call runs, which can be
            // later than the frame that posted it; a ts of 65.25 s reads "Recording Time:
            // 00:01:05.250".
            if (statsEnable)
            {
                FrameCounterLabel.Text = counterFrame.ToString();
                ElapseTimeLabel.Text = String.Format("Recording Time: {0:00}:{1:00}:{2:00}.{3:000}",
                                                        ts.Hours, ts.Minutes,ts.Seconds,ts.Milliseconds);
            }
        }

        /// <summary>
        /// Runs once per frame on the library's thread and ignores its arguments. The handler is
        /// posted before the refresh, so on the UI thread it runs ahead of that frame's display
        /// update.
        /// </summary>
        private void PreviewCallback
            (IntPtr pContext, IntPtr pData, int n, uint unused)
        {
            counterFrame += 1;
            ts = sw.Elapsed;
            if(UseDelegateHandler && stopFrame<counterFrame)
            {
                UseDelegateHandler = false;
                this.BeginInvoke(delHandler);
            }
            this.BeginInvoke(screenHandler);
        }

        /// <summary>
        /// Same counting as PreviewCallback, for the stream-only mode, whose callback type has no
        /// fourth argument.
        /// </summary>
        private void StreamCallback
            (IntPtr pContext, IntPtr pData, int n)
        {
            counterFrame +=1;
            ts = sw.Elapsed;
            if (UseDelegateHandler && stopFrame < counterFrame)
            {
                UseDelegateHandler = false;
                this.BeginInvoke(delHandler);
            }
            this.BeginInvoke(screenHandler);
        }

        private void toolStripContainer1_TopToolStripPanel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns true with nothing done when the camera isn't streaming or reports a
        /// video-preview stream. Otherwise it stops the AVI writer, then removes the callback kind
        /// chosen by isPreviewRecording. A failure at either step returns false and leaves
        /// IsStreamingAVI and the stopwatch as they were.
        /// </summary>
        public bool AviStreamStop()
        {
            if (!cam.IsStreaming)
                return true;

            if (cam.IsStreamingVideo)
                return true;

            if (openFileName.Length == 0)
            {
                MessageBox.Show("File name is not valid", errorTitle);
                return false;
            }

            if (!Lumenera.USB.dll.LucamStreamVideoControlAVI(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.STOP_STREAMING, openFileName, (int)VideoPanel.Handle))
            {
                MessageBox.Show("Cannot stop AVI Recording stream", errorTitle);
                return false;
            }

            ModeLabel.Text = "Mode: Stop";

            if (isPreviewRecording)
            {
                if (!Lumenera.USB.dll.LucamRemoveRgbPreviewCallback(cam.getHandle(), callbackId))
                {
                    MessageBox.Show("Cannot remove RGB callback", errorTitle);
                    return false;
                }
            }
            else
            {
                if (!Lumenera.USB.dll.LucamRemoveStreamingCallback(cam.getHandle(), callbackId))
                {
                    MessageBox.Show("Cannot remove Stream callback", errorTitle);
                    return false;
                }
            }

            sw.Stop();

            // Clearing this lets a later AviStreamStart get past its already-recording check.
            cam.IsStreamingAVI = false;
            // A stopped recording is over, so the next start opens a new file even after a pause.
            isVideoPause = false;

            return true;
        }

        /// <summary>
        /// A fresh start checks the camera, returns true if it is already recording and false if it
        /// is streaming otherwise, then resets the file, stopwatch, counter and handler flag. A
        /// resume skips those steps. Next it picks the pixel format, registers a callback on a
        /// fresh start only, and starts the writer; only on success does it start the stopwatch and
        /// mark the camera as recording.
        /// </summary>
        public bool AviStreamStart(string file)
        {
            if (!Lumenera.USB.api.IsCameraValid(cam.getHandle()))
            {
                MessageBox.Show("Sorry camera connection is not valid, is the camera connected?", errorTitle);
                return false;
            }
            // On a resume the file argument is ignored, and the file named at the first start goes
            // on being written.
            if (!isVideoPause)
            {
                // Already recording counts as success, and the new file name is dropped.
                if (cam.IsStreamingAVI)
                    return true;

                if (cam.IsStreaming)
                {
                    MessageBox.Show("Camera is currently streaming, please close preview stream", errorTitle);
                    return false;
                }
                

                openFileName = file;
                sw = new System.Diagnostics.Stopwatch();
                ts = new System.TimeSpan();
                counterFrame = 0;

                // A plain start disarms any frame target left over from an earlier three-argument
                // start.
                UseDelegateHandler = false;
            }

            else if (cam.IsStreamingVideo)
            {
                MessageBox.Show("Cannot re-start a video preview with this AVI specific function", errorTitle);
                return false;
            }

            ModeLabel.Text = "Mode: Recording";

            if (isPreviewRecording)
            {
                Lumenera.USB.dll.LucamPixelFormat pixelformat;

                try
                {
                    Lumenera.USB.dll.LucamFrameFormat ff =
                        Lumenera.USB.api.GetFormat(cam.getHandle());

                    // A PF_16 frame format asks for PF_32 callback data; every other format asks
                    // for PF_24.
                    pixelformat = Lumenera.USB.dll.LucamPixelFormat.PF_24;
                    if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.PF_16)
                        pixelformat = Lumenera.USB.dll.LucamPixelFormat.PF_32;

                }
                catch
                {
                    MessageBox.Show("Cannot read frame format", errorTitle);
                    return false;
                }


                // The callback is registered before the stream starts, so counting begins with the
                // first frame. A resume keeps the one registered at the first start.
                if (!isVideoPause)
                {
                    callbackHandler = new Lumenera.USB.dll.LucamRgbPreviewCallback(PreviewCallback);
                    callbackId = Lumenera.USB.dll.LucamAddRgbPreviewCallback(cam.getHandle(),
                        callbackHandler, IntPtr.Zero, pixelformat);
                    if (callbackId == -1)
                    {
                        MessageBox.Show("Cannot add RGB callback", errorTitle);
                        return false;
                    }
                }

                if (!Lumenera.USB.dll.LucamStreamVideoControlAVI(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.START_DISPLAY, openFileName, (int)VideoPanel.Handle))
                {
                    // The callback is removed only if this call added it, so a failed resume keeps
                    // the one registered at the first start.
                    if (!isVideoPause)
                        Lumenera.USB.dll.LucamRemoveRgbPreviewCallback(cam.getHandle(), callbackId);
                    MessageBox.Show("Cannot start AVI Recording stream", errorTitle);
                    return false;
                }
            }
            else
            {
                if (!isVideoPause)
                {
                    _callbackStreamOnly = new Lumenera.USB.dll.LucamStreamingCallback(StreamCallback);
                    callbackId = Lumenera.USB.dll.LucamAddStreamingCallback(cam.getHandle(),
                        _callbackStreamOnly, IntPtr.Zero);

                    if (callbackId == -1)
                    {
                        MessageBox.Show("Cannot add stream callback", errorTitle);
                        return false;
                    }
                }

                // Stream-only mode passes 0 as the window handle, so nothing is drawn into
                // VideoPanel.
                if (!Lumenera.USB.dll.LucamStreamVideoControlAVI(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.START_STREAMING, openFileName, 0))
                {
                    if (!isVideoPause)
                        Lumenera.USB.dll.LucamRemoveStreamingCallback(cam.getHandle(), callbackId);
                    MessageBox.Show("Cannot start AVI Recording stream", errorTitle);
                    return false;
                }

            }

            // Start continues from the stopwatch's paused total; a fresh start made a new
            // stopwatch above, so it begins at zero.
            sw.Start();

            cam.IsStreamingAVI = true;
            // The pause flag is cleared only on success, so a failed resume stays paused and can
            // be retried.
            isVideoPause = false;
            return true;
        }

        /// <summary>
        /// Follows the same flow as the one-argument start, but checks the connection with
        /// cam.isConnected and reads the format from cam.frameFormat. It passes VideoPanel's handle
        /// in stream-only mode too, and on a fresh start arms handler to post once the count passes
        /// frames. A resume keeps the handler and target from the first start and ignores these
        /// arguments.
        /// </summary>
        public bool AviStreamStart(string file, Delegate handler, int frames)
        {
            if (!cam.isConnected())
            {
                MessageBox.Show("Sorry camera connection is not valid, is the camera connected?", errorTitle);
                return false;
            }
            if (!isVideoPause)
            {
                if (cam.IsStreamingAVI)
                    return true;

                if (cam.IsStreaming)
                {
                    MessageBox.Show("Camera is currently streaming, please close preview stream", errorTitle);
                    return false;
                }
                

                openFileName = file;
                sw = new System.Diagnostics.Stopwatch();
                ts = new System.TimeSpan();
                counterFrame = 0;

                delHandler = handler;
                UseDelegateHandler = true;
                stopFrame = frames;
            }

            else if (cam.IsStreamingVideo)
            {
                MessageBox.Show("Cannot re-start a video preview with this AVI specific function", errorTitle);
                return false;
            }

            ModeLabel.Text = "Mode: Recording";

            if (isPreviewRecording)
            {
                Lumenera.USB.dll.LucamPixelFormat pixelformat;

                try
                {
                    Lumenera.USB.dll.LucamFrameFormat ff =
                        cam.frameFormat;

                    pixelformat = Lumenera.USB.dll.LucamPixelFormat.PF_24;
                    if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.PF_16)
                        pixelformat = Lumenera.USB.dll.LucamPixelFormat.PF_32;
                }
                catch
                {
                    MessageBox.Show("Cannot read frame format", errorTitle);
                    return false;
                }


                if (!isVideoPause)
                {
                    callbackHandler = new Lumenera.USB.dll.LucamRgbPreviewCallback(PreviewCallback);
                    callbackId = Lumenera.USB.dll.LucamAddRgbPreviewCallback(cam.getHandle(),
                        callbackHandler, IntPtr.Zero, pixelformat);
                    if (callbackId == -1)
                    {
                        MessageBox.Show("Cannot add RGB callback", errorTitle);
                        return false;
                    }
                }

                if (!Lumenera.USB.dll.LucamStreamVideoControlAVI(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.START_DISPLAY, openFileName, (int)VideoPanel.Handle))
                {
                    if (!isVideoPause)
                        Lumenera.USB.dll.LucamRemoveRgbPreviewCallback(cam.getHandle(), callbackId);
                    MessageBox.Show("Cannot start AVI Recording stream", errorTitle);
                    return false;
                }
            }
            else
            {
                if (!isVideoPause)
                {
                    _callbackStreamOnly = new Lumenera.USB.dll.LucamStreamingCallback(StreamCallback);
                    callbackId = Lumenera.USB.dll.LucamAddStreamingCallback(cam.getHandle(),
                        _callbackStreamOnly, IntPtr.Zero);

                    if (callbackId == -1)
                    {
                        MessageBox.Show("Cannot add stream callback", errorTitle);
                        return false;
                    }
                }

                if (!Lumenera.USB.dll.LucamStreamVideoControlAVI(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.START_STREAMING, openFileName, (int)VideoPanel.Handle))
                {
                    if (!isVideoPause)
                        Lumenera.USB.dll.LucamRemoveStreamingCallback(cam.getHandle(), callbackId);
                    MessageBox.Show("Cannot start AVI Recording stream", errorTitle);
                    return false;
                }

            }

            sw.Start();

            cam.IsStreamingAVI = true;
            isVideoPause = false;
            return true;
        }

        /// <summary>
        /// Returns true with nothing done when the camera isn't streaming, and refuses a
        /// video-preview stream. It pauses the writer and stops the stopwatch, leaving the callback
        /// registered and IsStreamingAVI set, so the next AviStreamStart takes its resume path.
        /// </summary>
        public bool AviStreamPause()
        {
            if(!cam.IsStreaming)
                return true;

            if(cam.IsStreamingVideo)
            {
                MessageBox.Show("The current stream is a video preview format and not in AVI recording mode", errorTitle);
                return false;
            }

            // An empty name returns false here without a message.
            if (openFileName.Length == 0)
                return false;

            if (!Lumenera.USB.dll.LucamStreamVideoControlAVI(cam.getHandle(), Lumenera.USB.dll.LucamStreamMode.PAUSE_STREAM, openFileName, (int)VideoPanel.Handle))
            {
                MessageBox.Show("Cannot Pause current AVI recording stream", errorTitle);
                return false;
            }

            ModeLabel.Text = "Mode: Recording Pause";
            sw.Stop();

            // Read by AviStreamStart to resume; a successful AviStreamStop clears it, so a stop
            // after a pause ends the recording.
            isVideoPause = true;

            return true;

        }
    }
}
