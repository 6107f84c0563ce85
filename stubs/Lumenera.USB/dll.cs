// Stand-in for the Lumenera camera API (Lumenera.USB.dll): no camera and no Lumenera SDK are
// on this machine. Written from what the program calls; see README.md. The calls below return
// false, IntPtr.Zero or -1 on failure and never throw; api throws instead.
using System;

namespace Lumenera.USB
{
    public static partial class dll
    {
        public enum LucamError
        {
            NO_ERROR = 0,
            NO_SUCH_INDEX,
            INVALID_CAMERA,
            PARAMETER_OUT_OF_RANGE,
            NOT_SUPPORTED,
            NOT_STREAMING,
            BUSY,
            TIMEOUT,
            FILE_ERROR,
            CAMERA_QUEUE_ERROR
        }

        public enum LucamExternalInterface
        {
            USB = 1,
            GigEyeTM = 2
        }

        public enum LucamPixelFormat
        {
            PF_8 = 0, Y8 = 0,
            PF_16 = 1, Y16 = 1,
            PF_24 = 2, BGR24 = 2,
            PF_32 = 3, BGRA32 = 3
        }

        /// <summary>
        /// Zero is subsampling; BINNING sums the factor's pixels instead of skipping them.
        /// </summary>
        public enum LucamFrameFormatFlag : short
        {
            BINNING = 1
        }

        public struct LucamFrameFormat
        {
            public int X;
            public int Y;
            public int Width;
            public int Height;
            public LucamFrameFormatFlag FlagsX;
            public short SubSampleX;
            public LucamFrameFormatFlag FlagsY;
            public short SubSampleY;
            public LucamPixelFormat PixelFormat;

            /// <summary>
            /// The binning factor is the subsampling factor: FlagsX says which one it is.
            /// </summary>
            public short BinningX { get { return SubSampleX; } set { SubSampleX = value; } }
            public short BinningY { get { return SubSampleY; } set { SubSampleY = value; } }
        }

        public enum LucamShutterType
        {
            GlobalShutter = 0
        }

        public struct LucamSnapshot
        {
            public float Exposure;
            public float Gain;
            public float GainRed;
            public float GainBlue;
            public float GainGrn1;
            public float GainGrn2;
            public bool UseHwTrigger;
            public float Timeout;
            public LucamFrameFormat Format;
            public LucamShutterType ShutterType;
            public float ExposureDelay;
            public float StrobeDelay;
            public int StrobeFlags;
            public bool BufferLastFrame;
        }

        public enum LucamProperty
        {
            EXPOSURE,
            GAIN,
            GAIN_RED,
            GAIN_BLUE,
            GAIN_GREEN1,
            GAIN_GREEN2,
            RED_GAIN,
            GREEN_GAIN,
            BLUE_GAIN,
            CORRECTION_MATRIX,
            NCOLORS,
            COLOR_MATRIX4,
            COLOR_MATRIX5,
            COLOR_MATRIX6
        }

        /// <summary>
        /// Only the zero flag is defined in this stub, while the Lumenera SDK also defines other
        /// property flags, among them the one for automatic mode.
        /// </summary>
        [Flags]
        public enum LucamPropertyFlag
        {
            AutoOff = 0
        }

        public enum LucamCorrectionMatrix
        {
            NONE = 0,
            FLUORESCENT,
            DAYLIGHT,
            INCANDESCENT,
            XENON_FLASH,
            HALOGEN,
            IDENTITY,
            CUSTOM
        }

        public enum LucamDemosaicMethod
        {
            HIGHER_QUALITY = 0
        }

        public struct LucamConversion
        {
            public LucamDemosaicMethod DemosaicMethod;
            public LucamCorrectionMatrix CorrectionMatrix;

            public LucamConversion(LucamDemosaicMethod demosaic, LucamCorrectionMatrix matrix)
            {
                DemosaicMethod = demosaic;
                CorrectionMatrix = matrix;
            }
        }

        public struct LucamVersion
        {
            public int Firmware;
            public int Fpga;
            public int Api;
            public int Driver;
            public int SerialNumber;
            public int CameraId;

            /// <summary>
            /// The text the About box shows and saves.
            /// </summary>
            public string Format()
            {
                return String.Format("Camera ID: 0x{0:X}\r\nSerial number: {1}\r\nFirmware: {2}\r\nFPGA: {3}\r\nAPI: {4}\r\nDriver: {5}\r\n",
                    CameraId, SerialNumber, Ver(Firmware), Ver(Fpga), Ver(Api), Ver(Driver));
            }

            static string Ver(int v)
            {
                return String.Format("{0}.{1}.{2}", (v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF);
            }
        }

        /// <summary>
        /// This structure has no fields in this stub, so it carries no IP settings, whereas the
        /// SDK's structure holds the device's network configuration.
        /// </summary>
        public struct LgcamIPConfiguration
        {
        }

        public enum LucamStreamMode
        {
            Stop = 0, STOP_STREAMING = 0,
            Start = 1, START_STREAMING = 1,
            StartDisplay = 2, START_DISPLAY = 2,
            Pause = 3, PAUSE_STREAM = 3
        }

        public enum LucamAviStreamMode
        {
            LUCAM_AVI_STREAM_STOP = 0,
            LUCAM_AVI_STREAM_START = 1,
            LUCAM_AVI_STREAM_PAUSE = 2
        }

        public enum LucamAviFileType
        {
            AVIFILE_RAW8 = 1,
            AVIFILE_SAVE_AS_STD8 = 2
        }

        public delegate void LucamRgbPreviewCallback(IntPtr pContext, IntPtr pData, int dataLength, uint unused);
        public delegate void LucamStreamingCallback(IntPtr pContext, IntPtr pData, int dataLength);

        // Cameras

        public static bool LucamSelectExternInterface(LucamExternalInterface hwInterface)
        {
            return SimCamera.Select(hwInterface);
        }

        public static int LucamNumCameras()
        {
            return SimCamera.Count();
        }

        public static bool LgcamGetIPConfiguration(int index, byte[] cameraMac, ref LgcamIPConfiguration cameraConfig, byte[] hostMac, ref LgcamIPConfiguration hostConfig)
        {
            // Both configuration arguments are ignored and only the MAC buffers are passed on, so
            // no IP settings come back here, unlike the SDK call, which fills both structures.
            return SimCamera.GigeMac(index, cameraMac, hostMac);
        }

        public static bool LucamSetFormat(IntPtr hCamera, ref LucamFrameFormat format, float frameRate)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.SetFormat(format, frameRate);
        }

        public static bool LucamGetProperty(IntPtr hCamera, LucamProperty property, out float value, out LucamPropertyFlag flags)
        {
            // Whatever the property, flags always comes back as AutoOff in this stub, whereas the
            // Lumenera SDK reports the property's current flags, such as automatic mode.
            value = 0;
            flags = LucamPropertyFlag.AutoOff;
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.GetProperty(property, out value);
        }

        public static bool LucamSetProperty(IntPtr hCamera, LucamProperty property, float value, LucamPropertyFlag flags)
        {
            // The flags argument is ignored here, so a property can never be put into automatic
            // mode through this stub, unlike the Lumenera SDK, which applies the flags with the
            // value.
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.SetProperty(property, value);
        }

        public static bool LucamGetCurrentMatrix(IntPtr hCamera, float[] matrix)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            float[] current = cam == null ? null : cam.CurrentMatrix((LucamCorrectionMatrix)cam.Property(LucamProperty.CORRECTION_MATRIX));
            if (current == null || matrix == null || matrix.Length < 9)
                return SimCamera.Fail(LucamError.NOT_SUPPORTED);
            Array.Copy(current, matrix, 9);
            return true;
        }

        public static bool LucamSetupCustomMatrix(IntPtr hCamera, float[] matrix)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.SetCustomMatrix(matrix);
        }

        public static bool LucamOneShotAutoWhiteBalance(IntPtr hCamera, int startX, int startY, int width, int height)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.WhiteBalance(true, startX, startY, width, height);
        }

        public static bool LucamDigitalWhiteBalance(IntPtr hCamera, int startX, int startY, int width, int height)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.WhiteBalance(false, startX, startY, width, height);
        }

        // Streaming, frames and conversions

        public static int LucamAddRgbPreviewCallback(IntPtr hCamera, LucamRgbPreviewCallback callback, IntPtr context, LucamPixelFormat pixelFormat)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam == null || callback == null ? -1 : cam.AddCallback(callback, null, context, pixelFormat);
        }

        public static bool LucamRemoveRgbPreviewCallback(IntPtr hCamera, int callbackId)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.RemoveCallback(callbackId, true);
        }

        public static int LucamAddStreamingCallback(IntPtr hCamera, LucamStreamingCallback callback, IntPtr context)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam == null || callback == null ? -1 : cam.AddCallback(null, callback, context, LucamPixelFormat.PF_8);
        }

        public static bool LucamRemoveStreamingCallback(IntPtr hCamera, int callbackId)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.RemoveCallback(callbackId, false);
        }

        public static bool LucamStreamVideoControl(IntPtr hCamera, LucamStreamMode mode, int hWnd)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.StreamControl(hCamera, mode, hWnd, null);
        }

        public static bool LucamStreamVideoControlAVI(IntPtr hCamera, LucamStreamMode mode, string fileName, int hWnd)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            if (cam == null)
                return false;
            if (String.IsNullOrEmpty(fileName))
                return SimCamera.Fail(LucamError.FILE_ERROR);
            return cam.StreamControl(hCamera, mode, hWnd, fileName);
        }

        public static bool LucamTakeVideo(IntPtr hCamera, int numFrames, byte[] data)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.TakeVideo(numFrames, data);
        }

        public static bool LucamTakeSnapshot(IntPtr hCamera, ref LucamSnapshot snapshot, byte[] data)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && cam.TakeSnapshot(snapshot, data);
        }

        public static bool LucamConvertFrameToRgb24(IntPtr hCamera, byte[] dest, byte[] src, int width, int height, LucamPixelFormat pixelFormat, ref LucamConversion conversion)
        {
            return ConvertFrame(hCamera, dest, src, width, height, pixelFormat, conversion, 1);
        }

        public static bool LucamConvertFrameToRgb48(IntPtr hCamera, byte[] dest, byte[] src, int width, int height, LucamPixelFormat pixelFormat, ref LucamConversion conversion)
        {
            return ConvertFrame(hCamera, dest, src, width, height, pixelFormat, conversion, 2);
        }

        static bool ConvertFrame(IntPtr hCamera, byte[] dest, byte[] src, int width, int height, LucamPixelFormat pixelFormat, LucamConversion conversion, int outBytes)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            if (cam == null)
                return false;
            int inBytes = pixelFormat == LucamPixelFormat.Y8 ? 1 : pixelFormat == LucamPixelFormat.Y16 ? 2 : 0;
            float[] matrix = cam.CurrentMatrix(conversion.CorrectionMatrix);
            if (inBytes == 0 || (cam.IsColor && matrix == null) || width <= 0 || height <= 0 || src == null || dest == null
                || src.Length < width * height * inBytes || dest.Length < width * height * 3 * outBytes)
                return SimCamera.Fail(LucamError.PARAMETER_OUT_OF_RANGE);
            Frames.ToRgb(src, inBytes, width, height, cam.IsColor, cam.DigitalGains(), matrix, dest, outBytes);
            return true;
        }

        // AVI files

        public static bool LucamConvertRawAVIToStdVideo(IntPtr hCamera, string stdFileName, string rawFileName, LucamAviFileType outputType)
        {
            // The outputType argument is ignored by this stub, while the SDK uses it to choose
            // which kind of standard file to write.
            SimCamera cam = SimCamera.Find(hCamera);
            return cam != null && AviFile.ConvertRawToStd(cam, stdFileName, rawFileName);
        }

        public static IntPtr LucamPreviewAVIOpen(string fileName)
        {
            return AviPlayer.Open(fileName);
        }

        public static bool LucamPreviewAVIClose(IntPtr hAvi)
        {
            return AviPlayer.Close(hAvi);
        }

        public static bool LucamPreviewAVIControl(IntPtr hAvi, LucamAviStreamMode mode, int hWnd)
        {
            AviPlayer player = AviPlayer.Find(hAvi);
            return player != null && player.Control(mode, hWnd);
        }

        public static bool LucamPreviewAVIGetFormat(IntPtr hAvi, ref int width, ref int height, ref LucamAviFileType fileType, ref int bitDepth)
        {
            AviPlayer player = AviPlayer.Find(hAvi);
            if (player == null)
                return false;
            width = player.File.Width;
            height = player.File.Height;
            bitDepth = player.File.BitDepth;
            fileType = bitDepth == 8 ? LucamAviFileType.AVIFILE_RAW8 : LucamAviFileType.AVIFILE_SAVE_AS_STD8;
            return true;
        }

        public static bool LucamPreviewAVIGetPositionTime(IntPtr hAvi, ref long min, ref long sec, ref long ms, ref long us)
        {
            AviPlayer player = AviPlayer.Find(hAvi);
            if (player == null)
                return false;
            long total = (long)Math.Round(player.TimeAt(player.Position).Ticks / 10.0);
            min = total / 60000000;
            sec = total / 1000000 % 60;
            ms = total / 1000 % 1000;
            us = total % 1000;
            return true;
        }

        public static bool LucamPreviewAVISetPositionTime(IntPtr hAvi, long min, long sec, long ms, long us)
        {
            AviPlayer player = AviPlayer.Find(hAvi);
            return player != null && player.Seek(((min * 60 + sec) * 1000 + ms) * 1000 + us);
        }

        public static bool LucamPreviewAVISetPositionFrame(IntPtr hAvi, long frame)
        {
            AviPlayer player = AviPlayer.Find(hAvi);
            return player != null && player.SeekFrame(frame);
        }
    }
}
