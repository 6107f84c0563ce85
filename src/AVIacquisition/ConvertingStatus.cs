using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using Lumenera.USB;

namespace AVIacquisition
{
    public partial class ConvertingStatus : Form
    {
        private string fileRGB;
        private string fileRaw;

        delegate void StepProgressCallback();
        StepProgressCallback stepHandler;
        Delegate delHandler;

        Thread conversionThread;
        TimerCallback tcb;
        System.Threading.Timer progressTimer;


        long frameCount;

        CamObject cam;

        /// <summary>
        /// Reads the frame count from the raw AVI to size the progress bar. If the file cannot be
        /// opened the constructor returns early, leaving the camera and file names unset, and
        /// AVIConvert then converts nothing and closes the window.
        /// </summary>
        public ConvertingStatus(ref object camera, string RGBFile, string RawFile)
        {
            InitializeComponent();

            //get frame count from file
            IntPtr vhandle = dll.LucamPreviewAVIOpen(RawFile);

            if (vhandle == IntPtr.Zero)
            {
                MessageBox.Show("The RAW file is invalid");
                return;
            }

            frameCount = api.PreviewAVIGetFrameCount(vhandle);

            dll.LucamPreviewAVIClose(vhandle);

            fileRaw = RawFile;
            fileRGB = RGBFile;

            cam = (CamObject)camera;

            stepHandler = new StepProgressCallback(StepProgress);

            progressBar1.Minimum = 0;
            progressBar1.Maximum = 1000;
        }

        private void StepProgress() 
        {
            progressBar1.PerformStep();

        }

        private void converting()
        {
            if (cam == null)
                return;
            if (!cam.AviConvertRawToStdVideo(fileRGB, fileRaw))
            {
                MessageBox.Show("Error while converting file, are you sure output and input file name are valid?","Converting file");
            }
        }

        public void AVIConvert(Delegate handler)
        {
            int unitsPerFrame = 4;
            // Replaces the 1000 set in the constructor; 250 frames gives a maximum of 1000.
            progressBar1.Maximum= (int)frameCount * unitsPerFrame;
            delHandler = handler;
            tcb = ProgressTick;
            // Fires on a pool thread every 500 ms, first after 500 ms, and reaches the form only
            // through BeginInvoke.
            progressTimer = new System.Threading.Timer(tcb, null, 500, 500);
            
            // Conversion runs on its own thread so the form keeps processing messages.
            conversionThread = new Thread(new ThreadStart(converting));
            conversionThread.Start();
        }

        private void ThreadProcSafe()
        {
            StepProgress();
        }


        void ProgressTick(Object stateInfo)
        {
            // Ticks may overlap on pool threads. Under the lock, the first one to see the
            // finished thread posts the completion handler and clears tcb, so later ticks, and
            // ticks after the form closed, post nothing.
            lock (this)
            {
                if (tcb == null)
                    return;
                if(conversionThread.ThreadState==ThreadState.Stopped)
                {
                    progressTimer.Change(Timeout.Infinite,Timeout.Infinite);
                    this.BeginInvoke(delHandler);
                    progressTimer.Dispose();
                    tcb = null;
                    return;
                }
                this.BeginInvoke(stepHandler);
            }
         }

        private void ConvertingStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (this)
            {
                conversionThread.Abort();

                progressTimer.Dispose();
                tcb = null;
            }
        }
    }
}
