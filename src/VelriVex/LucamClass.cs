/*
 * Wraps a single camera handle. CameraOpen opens a camera by index on the USB interface and
 * records whether it is monochrome; reset, frame format, white balance and raw-to-standard AVI
 * conversion then run on that handle. Preview code keeps the streaming state by setting
 * IsStreamingVideo and IsStreamingAVI, and IsStreaming is derived from those two flags; white
 * balance refuses to run unless it is set. CameraOpen must come first, because every other camera
 * call uses the handle it stores. CameraClose stops only the video stream before closing, while
 * the finalizer stops both streams.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Windows.Forms;
using Lumenera;


namespace VelriVex
{
    class LucamClass
    {
        /// <summary>
        /// Zero means no camera is open; CameraReset, CameraClose, CameraStringName and
        /// CameraWhiteBalance test for it before touching the camera.
        /// </summary>
        IntPtr hcam = System.IntPtr.Zero; 
        public String windowTitle = "AVI PREVIEW";
        bool isStreaming = false;
        bool isStreamingAVI = false;
        bool isStreamingVideo = false;
        int StreamWindowHdl = 0;
        bool mono = false;
        bool CameraStreamView = true;
        AviPreview aviObject = null;
        VideoPreview videoObject = null;

        private delegate void RefreshDisplayDelegate();

        public LucamClass()
        {
            // Each new instance appends the same folder to PATH again, so PATH grows by one entry
            // per construction.
            System.Environment.SetEnvironmentVariable("PATH", System.Environment.GetEnvironmentVariable("path") + ";C:\\Program Files\\Common Files\\Lumenera Corporation");
            hcam = System.IntPtr.Zero;
        }

        ~LucamClass()        
        {
            // Running streams are stopped before the close, and the handle is cleared even when
            // the close throws.
            if (hcam != System.IntPtr.Zero)
            {
                if (IsStreamingVideo)
                    videoObject.VideoStreamStop();
                if (isStreamingAVI)
                    AviObject.AviStreamStop();
                try
                {
                    Lumenera.USB.api.CameraClose(hcam);
                    hcam = System.IntPtr.Zero;
                       
                }
                catch
                {                       
                    hcam = System.IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Setting the handle directly bypasses CameraOpen, so mono is not recomputed for the new
        /// camera.
        /// </summary>
        public IntPtr CHandle
        {
            get { return hcam; }
            set { hcam = value; }
        }

        public Boolean CameraReset()
        {
            try
            {
                if (hcam != System.IntPtr.Zero)
                {
                    Lumenera.USB.api.CameraReset(hcam);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean CameraOpen(int index)
        {
            try         
            {
                // USB is selected on every open, so index counts USB cameras even if
                // CameraSelectGige was called before.
                Lumenera.USB.dll.LucamSelectExternInterface(Lumenera.USB.dll.LucamExternalInterface.USB);               
                hcam = Lumenera.USB.api.CameraOpen(index);
                mono = false;
                // An NCOLORS value of 0 marks the camera as monochrome; any other value leaves
                // mono false, which CameraWhiteBalance checks.
                if (Lumenera.USB.api.GetProperty(hcam, Lumenera.USB.dll.LucamProperty.NCOLORS) == 0)
                    mono = true;
                return true;
            }
            catch(Lumenera.USB.LucamException le)
            {
                // On failure the camera count is queried twice and the message is kept only
                // locally; the caller just gets false.
                Lumenera.USB.api.NumCameras();
                Lumenera.USB.dll.LucamNumCameras();
                String message = le.Message;
                return false;
            }
        }

        public Boolean CameraClose()        
        {                     
            // Closing when no camera is open counts as success.
            if (hcam == System.IntPtr.Zero)
                return true;

            // Only the video stream is stopped here; unlike the finalizer, an AVI stream is not
            // stopped.
            if (IsStreamingVideo)
                videoObject.VideoStreamStop();

            try
            {
                Lumenera.USB.api.CameraClose(hcam);                    
                // The handle is cleared only after a successful close; if the close throws, it
                // keeps its value and false is returned.
                hcam = System.IntPtr.Zero;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool CameraSelectUSB()
        {
            if (false == Lumenera.USB.dll.LucamSelectExternInterface(Lumenera.USB.dll.LucamExternalInterface.USB)) return false;
            return true;
        }

        public bool CameraSelectGige()
        {
            if (false == Lumenera.USB.dll.LucamSelectExternInterface(Lumenera.USB.dll.LucamExternalInterface.GigEyeTM)) return false;
            return true;
        }

        /// <summary>
        /// Returns an empty string when no camera is open, otherwise the model name, "--&gt;", then
        /// the serial number.
        /// </summary>
        public string CameraStringName()
        {
            String camInfo = "";
            if (hcam != System.IntPtr.Zero)
            {
                camInfo = CameraModelName(Lumenera.USB.api.GetCameraId(hcam)) + "-->" + Lumenera.USB.api.GetSerialNumber(hcam).ToString();
            }
            return camInfo;
        }

        /// <summary>
        /// On failure ff keeps whatever value the caller passed in.
        /// </summary>
        public Boolean CameraFrameFormat(ref Lumenera.USB.dll.LucamFrameFormat ff)
        {
            try
            {
                ff = Lumenera.USB.api.GetFormat(hcam);                 
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean CameraWhiteBalance()
        {
            // passes sets both how many times each balance step runs and how many frames each wait
            // spans.
            int passes = 3;
            int maxFrames = passes;
            //  these frames at this frame rate, expressed in milliseconds
            int wbWaitTime;
            //  describes our frame, in pixels
            int width = 0;
            int height = 0;

            //  Don't do anything if the camera is bad
            if (hcam == IntPtr.Zero)
                return false;
            //  Don't do anything if the camera is not in preview
            if (false == IsStreaming)
                return false;
            //  we don't need to calibrate for monochrome cameras
            if (mono == true)
                return false;

            // Worked value: at 30 fps the wait is 3 / 30 * 1000 = 100 ms; the division is done in
            // float because frameRate is a float.
            float frameRate = Lumenera.USB.api.GetFrameRate(hcam);

            //  calculate the wait time
            wbWaitTime = (int)(maxFrames / frameRate * 1000);
            try
            {
                // Both balance steps cover the whole frame, from (0,0) to the current width and
                // height.
                Lumenera.USB.api.GetResolution(hcam, ref width, ref height);

                // All auto passes run first, then all digital passes, each followed by the
                // frame-based wait; at 30 fps that is six waits of 100 ms, about 600 ms in all.
                for (int i=0; i< passes; i++)
                {
                    Lumenera.USB.dll.LucamOneShotAutoWhiteBalance(hcam, 0, 0, width, height);
                    Thread.Sleep(wbWaitTime);             
                }
                for (int i = 0; i < passes; i++)
                {
                    Lumenera.USB.dll.LucamDigitalWhiteBalance(hcam, 0, 0, width, height);
                    Thread.Sleep(wbWaitTime);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Empty paths return false without calling the library; the conversion uses the STD8 save
        /// type on the current handle.
        /// </summary>
        public bool AviConvertRawToStdVideo(string stdFile, string rawFile)
        {
            if (stdFile.Length == 0)
                return false;
            if (rawFile.Length == 0) 
                return false;
            if (false == Lumenera.USB.dll.LucamConvertRawAVIToStdVideo(hcam, stdFile, rawFile, Lumenera.USB.dll.LucamAviFileType.AVIFILE_SAVE_AS_STD8))
                return false;
            return true;
        }

        /// <summary>
        /// A new CameraSupported lookup is created on each call to turn the camera ID into a name.
        /// </summary>
        private String CameraModelName(int model)
        {
            CameraSupported cs = new CameraSupported();
            return cs.GetCameraName(model);            
        }

        /// <summary>
        /// Read-only: it is true while either the video flag or the AVI flag is set, and the two
        /// setters below keep it in step.
        /// </summary>
        public bool IsStreaming
        {
            get
            {
                return isStreaming;
            }
        }

        public bool IsStreamingVideo
        {
            get
            {
                return isStreamingVideo;
            }
            set
            {
                isStreamingVideo = value;
                // Setting true always sets IsStreaming, while setting false clears it only if AVI
                // streaming is also off; for example, with video and AVI both on, turning video
                // off leaves IsStreaming true.
                if (value)
                    isStreaming = true;
                else
                    if (!isStreamingAVI)
                        isStreaming = false;
            }
        }

        public bool IsStreamingAVI
        {
            get
            {
                return isStreamingAVI;
            }
            set
            {
                isStreamingAVI = value;
                // Mirror of the video setter: clearing AVI clears IsStreaming only when video
                // streaming is off too.
                if (value)
                    isStreaming = true;
                else
                    if (!isStreamingVideo)
                        isStreaming = false;
            }
        }

        public int CameraVideoPreviewWindows
        {
            get
            {
                return StreamWindowHdl;
            }
            set
            {
                StreamWindowHdl = value;
            }
        }

        /// <summary>
        /// CameraOpen sets this from NCOLORS, but it stays writable, so a caller can override it.
        /// </summary>
        public bool IsMono
        {
            get
            {
                return mono;
            }
            set
            {
                mono = value;
            }
        }

        public bool IsUsingPreview
        {
            get
            {
                return CameraStreamView;
            }
            set
            {
                CameraStreamView = value;
            }
        }

        public AviPreview AviObject
        {
            get
            { return aviObject; }
            set
            { aviObject = value; }
        }

        public VideoPreview VideoObject
        {
            get
            { return videoObject; }
            set
            { videoObject = value; }
        }
    }
}
