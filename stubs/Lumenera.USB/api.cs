// Stand-in for the Lumenera camera API (Lumenera.USB.dll): no camera and no Lumenera SDK are
// on this machine. Written from what the program calls; see README.md. Every call here throws
// LucamException when it fails.
using System;

namespace Lumenera.USB
{
    public static class api
    {
        static void Check(bool ok)
        {
            if (!ok)
                throw new LucamException(SimCamera.LastError, "Lucam error: " + SimCamera.LastError);
        }

        static SimCamera Camera(IntPtr hCamera)
        {
            SimCamera cam = SimCamera.Find(hCamera);
            Check(cam != null);
            return cam;
        }

        static AviPlayer Player(IntPtr hAvi)
        {
            AviPlayer player = AviPlayer.Find(hAvi);
            Check(player != null);
            return player;
        }

        public static void SelectExternInterface(dll.LucamExternalInterface hwInterface)
        {
            Check(dll.LucamSelectExternInterface(hwInterface));
        }

        public static int NumCameras()
        {
            int count = dll.LucamNumCameras();
            Check(count >= 0);
            return count;
        }

        public static IntPtr CameraOpen(int index)
        {
            IntPtr hCamera = SimCamera.Open(index);
            Check(hCamera != IntPtr.Zero);
            return hCamera;
        }

        public static void CameraClose(IntPtr hCamera)
        {
            Check(SimCamera.Close(hCamera));
        }

        public static void CameraReset(IntPtr hCamera)
        {
            Camera(hCamera).Reset();
        }

        public static bool IsCameraValid(IntPtr hCamera)
        {
            return SimCamera.Find(hCamera) != null;
        }

        public static dll.LucamExternalInterface QueryExternInterface(IntPtr hCamera)
        {
            return Camera(hCamera).Interface;
        }

        public static dll.LucamVersion GetVersion(IntPtr hCamera)
        {
            return Camera(hCamera).Version;
        }

        public static int GetSerialNumber(IntPtr hCamera)
        {
            return Camera(hCamera).Version.SerialNumber;
        }

        public static int GetCameraId(IntPtr hCamera)
        {
            return Camera(hCamera).Version.CameraId;
        }

        public static bool IsColor(IntPtr hCamera)
        {
            return Camera(hCamera).IsColor;
        }

        public static bool IsFormatLittleEndian(IntPtr hCamera)
        {
            Camera(hCamera);
            return true;
        }

        public static dll.LucamFrameFormat GetFormat(IntPtr hCamera)
        {
            return Camera(hCamera).Format;
        }

        public static void SetFormat(IntPtr hCamera, dll.LucamFrameFormat format, float frameRate)
        {
            Check(dll.LucamSetFormat(hCamera, ref format, frameRate));
        }

        public static float GetFrameRate(IntPtr hCamera)
        {
            return Camera(hCamera).FrameRate;
        }

        /// <summary>
        /// The size of the frames the current format gives, after subsampling or binning.
        /// </summary>
        public static void GetResolution(IntPtr hCamera, ref int width, ref int height)
        {
            dll.LucamFrameFormat format = Camera(hCamera).Format;
            width = format.Width / format.SubSampleX;
            height = format.Height / format.SubSampleY;
        }

        public static float GetProperty(IntPtr hCamera, dll.LucamProperty property)
        {
            float value;
            dll.LucamPropertyFlag flags;
            Check(dll.LucamGetProperty(hCamera, property, out value, out flags));
            return value;
        }

        public static void SetProperty(IntPtr hCamera, dll.LucamProperty property, float value)
        {
            Check(dll.LucamSetProperty(hCamera, property, value, dll.LucamPropertyFlag.AutoOff));
        }

        public static long PreviewAVIGetFrameCount(IntPtr hAvi)
        {
            return Player(hAvi).File.FrameCount;
        }

        public static float PreviewAVIGetFrameRate(IntPtr hAvi)
        {
            return Player(hAvi).File.Rate;
        }

        public static TimeSpan PreviewAVIGetDuration(IntPtr hAvi)
        {
            AviPlayer player = Player(hAvi);
            return player.TimeAt(player.File.FrameCount);
        }

        public static long PreviewAVIGetPositionFrame(IntPtr hAvi)
        {
            return Player(hAvi).Position;
        }

        public static TimeSpan PreviewAVIGetPositionTime(IntPtr hAvi)
        {
            AviPlayer player = Player(hAvi);
            return player.TimeAt(player.Position);
        }

        public static void PreviewAVISetPositionTime(IntPtr hAvi, TimeSpan position)
        {
            Check(Player(hAvi).Seek(position.Ticks / 10));
        }
    }
}
