using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Lumenera;


namespace AVIacquisition
{
    /// <summary>
    /// Wraps one opened camera found at a 1-based index. Version data is cached at open, so serial
    /// and model are read without going over the bus again.
    /// </summary>
    class CamObject
    {
        IntPtr hCam;

        Lumenera.USB.dll.LucamVersion version;
        Lumenera.USB.dll.LgcamIPConfiguration cameraIpConfig;
        Lumenera.USB.dll.LgcamIPConfiguration hostIpConfig;
        byte[] cameraMacAddress = new byte[6];
        byte[] hostMacAddress = new byte[6];

        public String windowTitle = "AVI PREVIEW";
        bool isStreaming = false;
        bool isStreamingAVI = false;
        bool isStreamingVideo = false;
        int StreamWindowHdl = 0;
        bool CameraStreamView = true;

        VelriVex.AviPreview aviObject = null;
        VelriVex.VideoPreview videoObject = null;

        private delegate void RefreshDisplayDelegate();

        /// <summary>
        /// GigE cameras need their IP configuration and MAC address read by index before CameraOpen
        /// can succeed. Any Lucam failure is rethrown to the caller.
        /// </summary>
        public CamObject(int index, Lumenera.USB.dll.LucamExternalInterface hwInterface)
        {
            hCam = System.IntPtr.Zero;

            try
            {
                //if this is a Gige camera, we need to get the ip configuration BEFORE we can open the camera.
                //the safest way to do this is to use the mac address, which can be retrieved from the
                //lightweight Gige discovery function.

                if (hwInterface == Lumenera.USB.dll.LucamExternalInterface.GigEyeTM)
                {
                    //read the ip configuration and mac information.  This information is needed to open Gige type cameras.
                    if (!Lumenera.USB.dll.LgcamGetIPConfiguration(index,
                        cameraMacAddress,
                        ref cameraIpConfig,
                        hostMacAddress,
                        ref hostIpConfig))
                    {
                        //we should be able to gte a pointer to a Lucam object from the list, but if we don't
                        //make sure that we let the caller know
                        throw new Lumenera.USB.LucamException(Lumenera.USB.dll.LucamError.CAMERA_QUEUE_ERROR, "could not read Gige camera ip configuration.");
                    }
                }

                // For GigE the MAC bytes filled above are later used as the displayed serial
                // number.
                hCam = Lumenera.USB.api.CameraOpen(index);

                //read camera info into memory so that we don't have to go over the bus every time we want some
                //basic camera info
                version = Lumenera.USB.api.GetVersion(hCam);
            }
            catch (Lumenera.USB.LucamException ex)
            {
                throw ex;
            }
        }

        ~CamObject()
        {
            if (hCam != System.IntPtr.Zero)
            {
                try
                {
                    Lumenera.USB.api.CameraClose(hCam);
                    hCam = System.IntPtr.Zero;
                }
                catch (Lumenera.USB.LucamException)
                {
                }
            }
        }

        public Lumenera.USB.dll.LucamExternalInterface getHardwareInterface()
        {
            try
            {
                return Lumenera.USB.api.QueryExternInterface(hCam);
            }
            catch (Lumenera.USB.LucamException)
            {
                throw;
            }
        }

        public bool isConnected()
        {
            return Lumenera.USB.api.IsCameraValid(hCam);
        }

        /// <summary>
        /// For GigE the result is the six cached MAC bytes as uppercase hex joined by colons, for
        /// example 00:1A:2B:3C:4D:5E. For USB it is the cached decimal serial. This string is the
        /// key that CamManager matches on.
        /// </summary>
        public string getSerialNumber()
        {
            //sometimes the safest way to get the serial number doesn't really give us
            //the serial number, but the next best thing that is GUARANTEED to be unqiue.
            if (getHardwareInterface() == Lumenera.USB.dll.LucamExternalInterface.GigEyeTM)
            {
                //this is a gigE camera.  In this case the so-called "serial number" from
                //lucam.lib is made up of the lower three bytes of the mac address, all stuffed in the same integer.
                //not that informative or useful to look at, but it is guaranteed unique to every camera on the net
                //so it does make some sense to use as an identifier.  So let's read the Mac Address [xx:xx:xx:xx:xx:xx]
                //and write that out to the screen.
                String MacAddress = String.Empty;
                for (int i = 0; i < 6; i++)
                {
                    if (i != 0)
                    {
                        MacAddress += ":";
                    }
                    MacAddress += String.Format("{0:X2}", cameraMacAddress[i]);
                }

                return MacAddress;
            }
            else
            {
                return version.SerialNumber.ToString();
            }
        }

        /// <summary>
        /// Writes the numeric camera id into id and returns it as hex, for example 0x9C.
        /// </summary>
        public string getModelID(ref int id)
        {
            id = version.CameraId;
            return String.Format("0x{0:X}", version.CameraId);
        }

        /// <summary>
        /// Display form is "0x9C - 00:1A:2B:3C:4D:5E" for GigE or "0x9C - 12345" for USB.
        /// </summary>
        public string getFullName()
        {
            int id=0;
            return String.Format("{0} - {1}", getModelID(ref id), getSerialNumber()); 
        }

        public bool isColor()
        {
            return Lumenera.USB.api.IsColor(hCam);
        }

        public bool isBigEndian()
        {
            return !Lumenera.USB.api.IsFormatLittleEndian(hCam);
        }


        public IntPtr getHandle()
        {           
            isConnected();            
            return hCam;
        }

        /// <summary>
        /// Closes only while the handle is still valid, and leaves hCam unchanged otherwise.
        /// </summary>
        public void disconnect()
        {
            if (isConnected())
            {
                Lumenera.USB.api.CameraClose(hCam);
                hCam = System.IntPtr.Zero;
            }
        }

        public Boolean CameraReset()
        {
            try
            {
                if (isConnected())
                {
                    Lumenera.USB.api.CameraReset(getHandle());
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Lumenera.USB.dll.LucamFrameFormat getFrameFormat()
        {
            try
            {
                return Lumenera.USB.api.GetFormat(getHandle());
            }
            catch
            {
                throw;
            }
        }

        public Lumenera.USB.dll.LucamFrameFormat frameFormat
        {
            get
            {
                return Lumenera.USB.api.GetFormat(getHandle());
            }
            // Setting a new format keeps the camera's current frame rate.
            set 
            {
                Lumenera.USB.api.SetFormat(getHandle(), value, Lumenera.USB.api.GetFrameRate(getHandle()));
            }
        }

        /// <summary>
        /// Reads the property first so that its current flags, such as the auto state, are passed
        /// back unchanged with the new value.
        /// </summary>
        void setInternalProperty(Lumenera.USB.dll.LucamProperty prop, float value)
        {
            float camVal = 1.0f;

            try
            {
                //  Get the lowest flag value
                Lumenera.USB.dll.LucamPropertyFlag flags = Lumenera.USB.dll.LucamPropertyFlag.AutoOff;
                Lumenera.USB.dll.LucamGetProperty(getHandle(), prop, out camVal, out flags);

                Lumenera.USB.dll.LucamSetProperty(getHandle(), prop, value, flags);
           }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Does nothing on mono cameras. Sets the color gains, overall gain and three color-matrix
        /// entries to 1.0.
        /// </summary>
        public void resetColorGain()
        {
            if (isColor() == false)
                return;

            float fGain = 1.0f;

            setInternalProperty(Lumenera.USB.dll.LucamProperty.BLUE_GAIN, fGain);
            setInternalProperty(Lumenera.USB.dll.LucamProperty.GREEN_GAIN, fGain);
            setInternalProperty(Lumenera.USB.dll.LucamProperty.RED_GAIN, fGain);

            setInternalProperty(Lumenera.USB.dll.LucamProperty.GAIN, fGain);
            setInternalProperty(Lumenera.USB.dll.LucamProperty.COLOR_MATRIX6, fGain);
            setInternalProperty(Lumenera.USB.dll.LucamProperty.COLOR_MATRIX5, fGain);
            setInternalProperty(Lumenera.USB.dll.LucamProperty.COLOR_MATRIX4, fGain);
        }


        /// <summary>
        /// Runs one auto white balance pass, waits about four frames, then one digital pass. The
        /// preconditions are the same as in LucamClass.
        /// </summary>
        public Boolean CameraWhiteBalance()
        {
            int maxFrames = 4;
            //  these frames at this frame rate, expressed in milliseconds
            int wbWaitTime;
            //  describes our frame, in pixels
            int width = 0;
            int height = 0;

            //  Don't do anything if the camera is bad
            if (isConnected()==false)
                return false;
            //  Don't do anything if the camera is not in preview
            if (false == IsStreaming)
                return false;
            //  we don't need to calibrate for monochrome cameras
            if (isColor() == false)
                return false;

            float frameRate = Lumenera.USB.api.GetFrameRate(getHandle());

            //  calculate the wait time
            wbWaitTime = (int)(maxFrames / frameRate * 1000);
            try
            {
                Lumenera.USB.api.GetResolution(getHandle(), ref width, ref height);

                Lumenera.USB.dll.LucamOneShotAutoWhiteBalance(getHandle(), 0, 0, width, height);
                Thread.Sleep(wbWaitTime);

                Lumenera.USB.dll.LucamDigitalWhiteBalance(getHandle(), 0, 0, width, height);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool AviConvertRawToStdVideo(string stdFile, string rawFile)
        {
            if (stdFile.Length == 0)
                return false;
            if (rawFile.Length == 0)
                return false;
            if (false == Lumenera.USB.dll.LucamConvertRawAVIToStdVideo(getHandle(), stdFile, rawFile, Lumenera.USB.dll.LucamAviFileType.AVIFILE_SAVE_AS_STD8))
                return false;
            return true;
        }

        private String CameraModelName(int model)
        {
            VelriVex.CameraSupported cs = new VelriVex.CameraSupported();
            return cs.GetCameraName(model);
        }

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
        public bool IsMono()
        {
            return !isColor();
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
        public VelriVex.AviPreview AviObject
        {
            get
            { return aviObject; }
            set
            { aviObject = value; }
        }
        public VelriVex.VideoPreview VideoObject
        {
            get
            { return videoObject; }
            set
            { videoObject = value; }
        }        
    }
}
