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

        delegate void SetTextCallback();
        SetTextCallback callHandle;
        Delegate delHandler;

        Thread moi;
        TimerCallback tcb;
        System.Threading.Timer tt;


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

            callHandle = new SetTextCallback(SetText);

            progressBar1.Minimum = 0;
            progressBar1.Maximum = 1000;
        }

        private void SetText() 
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
            int timerText = 4;
            // Replaces the 1000 set in the constructor; 250 frames gives a maximum of 1000.
            progressBar1.Maximum= (int)frameCount * timerText;
            delHandler = handler;
            tcb = PrintPoint;
            // Fires on a pool thread every 500 ms, first after 500 ms, and reaches the form only
            // through BeginInvoke.
            tt = new System.Threading.Timer(tcb, null, 500, 500);
            
            // Conversion runs on its own thread so the form keeps processing messages.
            moi = new Thread(new ThreadStart(converting));
            moi.Start();
        }

        private void ThreadProcSafe()
        {
            SetText();
        }


        void PrintPoint(Object stateInfo)
        {
            // Ticks may overlap on pool threads. Under the lock, the first one to see the
            // finished thread posts the completion handler and clears tcb, so later ticks, and
            // ticks after the form closed, post nothing.
            lock (this)
            {
                if (tcb == null)
                    return;
                if(moi.ThreadState==ThreadState.Stopped)
                {
                    tt.Change(Timeout.Infinite,Timeout.Infinite);
                    this.BeginInvoke(delHandler);
                    tt.Dispose();
                    tcb = null;
                    return;
                }
                this.BeginInvoke(callHandle);
            }
         }

        private void ConvertingStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (this)
            {
                moi.Abort();

                tt.Dispose();
                tcb = null;
            }
        }
    }
}
