// Stand-in for the cameras behind the Lumenera camera API: no camera is on this machine. Two
// simulated cameras, a colour one on USB and a monochrome one on GigE, keep their settings and
// compute their frames; see README.md.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace Lumenera.USB
{
    internal class SimCamera
    {
        static readonly byte[] hostMac = { 0x00, 0x1B, 0x21, 0x0A, 0x0B, 0x0C };
        static readonly Dictionary<IntPtr, SimCamera> opened = new Dictionary<IntPtr, SimCamera>();
        static dll.LucamExternalInterface selected = dll.LucamExternalInterface.USB;
        static int lastHandle;
        static readonly Stopwatch clock = Stopwatch.StartNew();

        [ThreadStatic]
        static dll.LucamError lastError;

        /// <summary>
        /// Preset colour correction matrices, row-major, applied to (R, G, B); every row sums to 1
        /// so grey stays grey.
        /// </summary>
        static readonly float[][] presets = {
            new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 },
            new float[] { 1.6f, -0.4f, -0.2f, -0.3f, 1.5f, -0.2f, -0.1f, -0.5f, 1.6f },
            new float[] { 1.5f, -0.3f, -0.2f, -0.2f, 1.4f, -0.2f, -0.1f, -0.3f, 1.4f },
            new float[] { 1.3f, -0.2f, -0.1f, -0.3f, 1.6f, -0.3f, -0.3f, -0.8f, 2.1f },
            new float[] { 1.4f, -0.3f, -0.1f, -0.2f, 1.4f, -0.2f, -0.1f, -0.4f, 1.5f },
            new float[] { 1.3f, -0.2f, -0.1f, -0.3f, 1.5f, -0.2f, -0.2f, -0.6f, 1.8f },
            new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }
        };

        static readonly SimCamera[] devices = {
            new SimCamera(dll.LucamExternalInterface.USB, 0x9C, 30551, null, true, 800, 600, 15f),
            new SimCamera(dll.LucamExternalInterface.GigEyeTM, 0x1C6, 0, new byte[] { 0x00, 0x1A, 0x6D, 0x01, 0x23, 0x45 }, false, 640, 480, 25f)
        };

        public readonly dll.LucamExternalInterface Interface;
        public readonly bool IsColor;
        public readonly dll.LucamVersion Version;
        readonly byte[] mac;
        readonly int sensorWidth;
        readonly int sensorHeight;
        readonly float maxRate;

        readonly object control = new object();
        readonly object sync = new object();
        readonly Dictionary<dll.LucamProperty, float> props = new Dictionary<dll.LucamProperty, float>();
        readonly Dictionary<int, Callback> callbacks = new Dictionary<int, Callback>();
        int lastCallbackId;
        float[] custom = (float[])presets[0].Clone();
        dll.LucamFrameFormat format;
        float frameRate;

        Thread thread;
        IntPtr streamOwner;
        volatile bool running;
        readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        volatile int window;
        volatile bool display;
        AviFile.Writer recorder;
        byte[] lastFrame;
        int lastWidth;
        long frameSeq;

        class Callback
        {
            public dll.LucamRgbPreviewCallback Rgb;
            public dll.LucamStreamingCallback Raw;
            public IntPtr Context;
            public dll.LucamPixelFormat PixelFormat;
        }

        SimCamera(dll.LucamExternalInterface hwInterface, int cameraId, int serial, byte[] macAddress, bool color, int width, int height, float rate)
        {
            Interface = hwInterface;
            IsColor = color;
            mac = macAddress;
            sensorWidth = width;
            sensorHeight = height;
            maxRate = rate;
            Version.CameraId = cameraId;
            // A GigE camera's serial is the lower three bytes of its MAC address.
            Version.SerialNumber = mac == null ? serial : (mac[3] << 16) | (mac[4] << 8) | mac[5];
            // The firmware, FPGA, API and driver versions are fixed numbers shared by both
            // simulated cameras, whereas the real API reports those of the attached camera and the
            // installed software.
            Version.Firmware = 0x010203;
            Version.Fpga = 0x010001;
            Version.Api = 0x050001;
            Version.Driver = 0x050100;
            Reset();
        }

        // The camera list and handles

        public static dll.LucamError LastError
        {
            get { return lastError; }
        }

        public static bool Fail(dll.LucamError error)
        {
            lastError = error;
            return false;
        }

        static List<SimCamera> OnInterface(dll.LucamExternalInterface hwInterface)
        {
            return new List<SimCamera>(Array.FindAll(devices, d => d.Interface == hwInterface));
        }

        public static bool Select(dll.LucamExternalInterface hwInterface)
        {
            if (!Enum.IsDefined(typeof(dll.LucamExternalInterface), hwInterface))
                return Fail(dll.LucamError.NOT_SUPPORTED);
            selected = hwInterface;
            return true;
        }

        public static int Count()
        {
            return OnInterface(selected).Count;
        }

        public static bool GigeMac(int index, byte[] cameraMac, byte[] host)
        {
            List<SimCamera> list = OnInterface(dll.LucamExternalInterface.GigEyeTM);
            if (index < 1 || index > list.Count || cameraMac == null || cameraMac.Length < 6)
                return Fail(dll.LucamError.NO_SUCH_INDEX);
            Array.Copy(list[index - 1].mac, cameraMac, 6);
            if (host != null && host.Length >= 6)
                Array.Copy(hostMac, host, 6);
            return true;
        }

        /// <summary>
        /// Opens the camera at a 1-based index on the selected interface.
        /// </summary>
        public static IntPtr Open(int index)
        {
            List<SimCamera> list = OnInterface(selected);
            if (index < 1 || index > list.Count)
            {
                Fail(dll.LucamError.NO_SUCH_INDEX);
                return IntPtr.Zero;
            }
            IntPtr handle = NewHandle();
            lock (opened)
                opened[handle] = list[index - 1];
            return handle;
        }

        public static IntPtr NewHandle()
        {
            return new IntPtr(Interlocked.Increment(ref lastHandle));
        }

        public static bool Close(IntPtr handle)
        {
            SimCamera cam = Find(handle);
            if (cam == null)
                return false;
            lock (opened)
                opened.Remove(handle);
            if (cam.streamOwner == handle)
                cam.StreamControl(handle, dll.LucamStreamMode.Stop, 0, null);
            return true;
        }

        public static SimCamera Find(IntPtr handle)
        {
            SimCamera cam;
            lock (opened)
                if (opened.TryGetValue(handle, out cam))
                    return cam;
            Fail(dll.LucamError.INVALID_CAMERA);
            return null;
        }

        // Settings

        /// <summary>
        /// Stops the stream, forgets the callbacks and goes back to the default settings.
        /// </summary>
        public void Reset()
        {
            StreamControl(streamOwner, dll.LucamStreamMode.Stop, 0, null);
            lock (callbacks)
                callbacks.Clear();
            lock (sync)
            {
                props.Clear();
                props[dll.LucamProperty.EXPOSURE] = 20;
                props[dll.LucamProperty.GAIN] = 1;
                props[dll.LucamProperty.NCOLORS] = IsColor ? 3 : 1;
                if (IsColor)
                {
                    foreach (dll.LucamProperty p in new[] { dll.LucamProperty.GAIN_RED, dll.LucamProperty.GAIN_BLUE, dll.LucamProperty.GAIN_GREEN1, dll.LucamProperty.GAIN_GREEN2,
                        dll.LucamProperty.RED_GAIN, dll.LucamProperty.GREEN_GAIN, dll.LucamProperty.BLUE_GAIN })
                        props[p] = 1;
                    props[dll.LucamProperty.CORRECTION_MATRIX] = (float)dll.LucamCorrectionMatrix.NONE;
                }
                format = new dll.LucamFrameFormat { Width = sensorWidth, Height = sensorHeight, SubSampleX = 1, SubSampleY = 1, PixelFormat = dll.LucamPixelFormat.PF_8 };
                frameRate = maxRate;
            }
        }

        public dll.LucamFrameFormat Format
        {
            get { lock (sync) return format; }
        }

        public float FrameRate
        {
            get { lock (sync) return frameRate; }
        }

        bool IsValid(dll.LucamFrameFormat f)
        {
            int fx = f.SubSampleX, fy = f.SubSampleY;
            bool factors = (fx == 1 || fx == 2 || fx == 4 || fx == 8) && (fy == 1 || fy == 2 || fy == 4 || fy == 8);
            bool flags = ((short)f.FlagsX & ~1) == 0 && ((short)f.FlagsY & ~1) == 0;
            return factors && flags && f.PixelFormat == dll.LucamPixelFormat.PF_8
                && f.X >= 0 && f.Y >= 0 && f.Width > 0 && f.Height > 0
                && f.X + f.Width <= sensorWidth && f.Y + f.Height <= sensorHeight
                && f.Width % fx == 0 && f.Height % fy == 0 && (f.Width / fx) % 4 == 0;
        }

        /// <summary>
        /// Refused while the camera streams, and for a window, factor, pixel format or rate the
        /// sensor cannot give.
        /// </summary>
        public bool SetFormat(dll.LucamFrameFormat f, float rate)
        {
            if (running)
                return Fail(dll.LucamError.BUSY);
            if (!IsValid(f) || !(rate > 0 && rate <= maxRate))
                return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
            lock (sync)
            {
                format = f;
                frameRate = rate;
            }
            return true;
        }

        public bool GetProperty(dll.LucamProperty property, out float value)
        {
            lock (sync)
                if (props.TryGetValue(property, out value))
                    return true;
            return Fail(dll.LucamError.NOT_SUPPORTED);
        }

        public float Property(dll.LucamProperty property)
        {
            float value;
            GetProperty(property, out value);
            return value;
        }

        /// <summary>
        /// Whether the camera can take a value of a settable property.
        /// </summary>
        static bool InRange(dll.LucamProperty property, float value)
        {
            switch (property)
            {
                case dll.LucamProperty.EXPOSURE: return value >= 0.1f && value <= 2000;
                case dll.LucamProperty.GAIN: return value >= 0.25f && value <= 16;
                case dll.LucamProperty.CORRECTION_MATRIX: return value >= 0 && value <= (float)dll.LucamCorrectionMatrix.CUSTOM && value == Math.Floor(value);
                default: return value >= 0.25f && value <= 8;
            }
        }

        public bool SetProperty(dll.LucamProperty property, float value)
        {
            if (property == dll.LucamProperty.NCOLORS)
                return Fail(dll.LucamError.NOT_SUPPORTED);
            lock (sync)
            {
                if (!props.ContainsKey(property))
                    return Fail(dll.LucamError.NOT_SUPPORTED);
                if (!InRange(property, value))
                    return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
                props[property] = value;
            }
            return true;
        }

        /// <summary>
        /// The nine values of a matrix; null for a monochrome camera or an unknown matrix.
        /// </summary>
        public float[] CurrentMatrix(dll.LucamCorrectionMatrix matrix)
        {
            if (!IsColor || matrix < dll.LucamCorrectionMatrix.NONE || matrix > dll.LucamCorrectionMatrix.CUSTOM)
                return null;
            lock (sync)
                return (float[])(matrix == dll.LucamCorrectionMatrix.CUSTOM ? custom : presets[(int)matrix]).Clone();
        }

        public bool SetCustomMatrix(float[] matrix)
        {
            if (!IsColor)
                return Fail(dll.LucamError.NOT_SUPPORTED);
            if (matrix == null || matrix.Length < 9 || Array.Exists(matrix, v => float.IsNaN(v) || float.IsInfinity(v)))
                return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
            lock (sync)
                Array.Copy(matrix, custom, 9);
            return true;
        }

        /// <summary>
        /// Red, green and blue gains that conversions apply.
        /// </summary>
        public float[] DigitalGains()
        {
            if (!IsColor)
                return new float[] { 1, 1, 1 };
            return new[] { Property(dll.LucamProperty.RED_GAIN), Property(dll.LucamProperty.GREEN_GAIN), Property(dll.LucamProperty.BLUE_GAIN) };
        }

        /// <summary>
        /// Computes colour gains from a window of the current frame so that its red, green and
        /// blue means come out equal: the sensor's gains (GAIN_RED, GAIN_BLUE) for the one-shot
        /// pass, which the next frames show, or the conversion's (RED_GAIN, BLUE_GAIN) for the
        /// digital one.
        /// </summary>
        public bool WhiteBalance(bool sensor, int x, int y, int width, int height)
        {
            if (!IsColor)
                return Fail(dll.LucamError.NOT_SUPPORTED);
            byte[] frame;
            int w;
            lock (sync)
            {
                frame = lastFrame;
                w = lastWidth;
            }
            if (!running || frame == null)
                return Fail(dll.LucamError.NOT_STREAMING);
            int h = frame.Length / w;
            double[] sum = new double[3];
            long[] count = new long[3];
            for (int r = Math.Max(0, y); r < Math.Min(h, y + height); r++)
                for (int i = Math.Max(0, x); i < Math.Min(w, x + width); i++)
                {
                    int bayer = Frames.BayerChannel(r, i);
                    int c = bayer == 0 ? 0 : bayer == 3 ? 2 : 1;
                    sum[c] += frame[r * w + i];
                    count[c]++;
                }
            if (count[0] == 0 || count[2] == 0 || sum[0] == 0 || sum[1] == 0 || sum[2] == 0)
                return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
            double red = (sum[1] / count[1]) / (sum[0] / count[0]);
            double blue = (sum[1] / count[1]) / (sum[2] / count[2]);
            lock (sync)
            {
                if (sensor)
                {
                    props[dll.LucamProperty.GAIN_RED] = Clamp(props[dll.LucamProperty.GAIN_RED] * red);
                    props[dll.LucamProperty.GAIN_BLUE] = Clamp(props[dll.LucamProperty.GAIN_BLUE] * blue);
                }
                else
                {
                    props[dll.LucamProperty.RED_GAIN] = Clamp(props[dll.LucamProperty.GREEN_GAIN] * red);
                    props[dll.LucamProperty.BLUE_GAIN] = Clamp(props[dll.LucamProperty.GREEN_GAIN] * blue);
                }
            }
            return true;
        }

        static float Clamp(double gain)
        {
            return (float)Math.Max(0.25, Math.Min(8, gain));
        }

        // Frames

        float[] SensorGains()
        {
            if (!IsColor)
                return new float[] { 1, 1, 1, 1 };
            return new[] { Property(dll.LucamProperty.GAIN_RED), Property(dll.LucamProperty.GAIN_GREEN1), Property(dll.LucamProperty.GAIN_GREEN2), Property(dll.LucamProperty.GAIN_BLUE) };
        }

        byte[] Render(dll.LucamFrameFormat f, float exposure, float gain, float[] gains)
        {
            return Frames.Render(f, sensorHeight, IsColor, exposure, gain, gains, clock.Elapsed.TotalSeconds);
        }

        /// <summary>
        /// One frame at the snapshot's own format, exposure, gain and colour gains.
        /// </summary>
        public bool TakeSnapshot(dll.LucamSnapshot snap, byte[] data)
        {
            if (!IsValid(snap.Format) || !InRange(dll.LucamProperty.EXPOSURE, snap.Exposure) || !InRange(dll.LucamProperty.GAIN, snap.Gain))
                return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
            byte[] frame = Render(snap.Format, snap.Exposure, snap.Gain, IsColor ? new[] { snap.GainRed, snap.GainGrn1, snap.GainGrn2, snap.GainBlue } : SensorGains());
            if (data == null || data.Length < frame.Length)
                return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
            Array.Copy(frame, data, frame.Length);
            return true;
        }

        /// <summary>
        /// The next frames of the running stream.
        /// </summary>
        public bool TakeVideo(int numFrames, byte[] data)
        {
            int offset = 0;
            for (int n = 0; n < numFrames; n++)
            {
                lock (sync)
                {
                    long seq = frameSeq;
                    while (running && frameSeq == seq)
                        if (!Monitor.Wait(sync, 5000))
                            return Fail(dll.LucamError.TIMEOUT);
                    if (!running || lastFrame == null)
                        return Fail(dll.LucamError.NOT_STREAMING);
                    if (data == null || data.Length < offset + lastFrame.Length)
                        return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
                    Array.Copy(lastFrame, 0, data, offset, lastFrame.Length);
                    offset += lastFrame.Length;
                }
            }
            return true;
        }

        // Streaming

        public int AddCallback(dll.LucamRgbPreviewCallback rgb, dll.LucamStreamingCallback raw, IntPtr context, dll.LucamPixelFormat pixelFormat)
        {
            lock (callbacks)
            {
                callbacks[++lastCallbackId] = new Callback { Rgb = rgb, Raw = raw, Context = context, PixelFormat = pixelFormat };
                return lastCallbackId;
            }
        }

        public bool RemoveCallback(int id, bool rgb)
        {
            lock (callbacks)
            {
                Callback cb;
                if (!callbacks.TryGetValue(id, out cb) || (cb.Rgb != null) != rgb)
                    return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
                callbacks.Remove(id);
            }
            return true;
        }

        /// <summary>
        /// Starts, pauses or stops the stream; closing the handle that started it stops it too.
        /// With a file name the frames are recorded into it: a pause keeps the file open so that
        /// a start resumes into it, and a stop finishes it.
        /// </summary>
        public bool StreamControl(IntPtr handle, dll.LucamStreamMode mode, int hWnd, string aviFile)
        {
            lock (control)
            {
                switch (mode)
                {
                    case dll.LucamStreamMode.Start:
                    case dll.LucamStreamMode.StartDisplay:
                        if (aviFile != null && recorder == null)
                        {
                            dll.LucamFrameFormat f = Format;
                            float rate = Math.Min(FrameRate, 1000f / Property(dll.LucamProperty.EXPOSURE));
                            recorder = AviFile.Writer.Create(aviFile, f.Width / f.SubSampleX, f.Height / f.SubSampleY, 8, rate);
                            if (recorder == null)
                                return Fail(dll.LucamError.FILE_ERROR);
                        }
                        else if (recorder != null && recorder.Path != aviFile)
                            return Fail(dll.LucamError.BUSY);
                        streamOwner = handle;
                        window = hWnd;
                        display = mode == dll.LucamStreamMode.StartDisplay;
                        if (!running)
                        {
                            running = true;
                            stopEvent.Reset();
                            thread = new Thread(Run) { IsBackground = true, Name = "Lucam stream" };
                            thread.Start();
                        }
                        return true;
                    case dll.LucamStreamMode.Pause:
                    case dll.LucamStreamMode.Stop:
                        if (running)
                        {
                            running = false;
                            stopEvent.Set();
                            if (Thread.CurrentThread != thread)
                                thread.Join();
                            lock (sync)
                                Monitor.PulseAll(sync);
                        }
                        if (mode == dll.LucamStreamMode.Stop && recorder != null)
                        {
                            recorder.Close();
                            recorder = null;
                        }
                        return true;
                    default:
                        return Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
                }
            }
        }

        void Run()
        {
            double deadline = clock.Elapsed.TotalSeconds;
            while (running)
            {
                dll.LucamFrameFormat f = Format;
                float exposure = Property(dll.LucamProperty.EXPOSURE);
                byte[] frame = Render(f, exposure, Property(dll.LucamProperty.GAIN), SensorGains());
                int w = f.Width / f.SubSampleX, h = f.Height / f.SubSampleY;
                lock (sync)
                {
                    lastFrame = frame;
                    lastWidth = w;
                    frameSeq++;
                    Monitor.PulseAll(sync);
                }
                AviFile.Writer file = recorder;
                if (file != null)
                    file.Write(frame);
                Deliver(frame, w, h);
                // A frame takes at least its exposure, so a long exposure lowers the rate.
                deadline += Math.Max(1.0 / FrameRate, exposure / 1000.0);
                int wait = (int)((deadline - clock.Elapsed.TotalSeconds) * 1000);
                if (wait < 0)
                    deadline = clock.Elapsed.TotalSeconds;
                stopEvent.WaitOne(Math.Max(0, wait));
            }
        }

        void Deliver(byte[] frame, int w, int h)
        {
            byte[] bgr = null;
            List<Callback> list;
            lock (callbacks)
                list = new List<Callback>(callbacks.Values);
            foreach (Callback cb in list)
            {
                byte[] data = frame;
                if (cb.Rgb != null && cb.PixelFormat != dll.LucamPixelFormat.PF_8)
                {
                    bgr = bgr ?? ToBgr(frame, w, h);
                    data = cb.PixelFormat == dll.LucamPixelFormat.BGRA32 ? Frames.ToBgra(bgr) : bgr;
                }
                GCHandle pin = GCHandle.Alloc(data, GCHandleType.Pinned);
                try
                {
                    if (cb.Rgb != null)
                        cb.Rgb(cb.Context, pin.AddrOfPinnedObject(), data.Length, 0);
                    else
                        cb.Raw(cb.Context, pin.AddrOfPinnedObject(), data.Length);
                }
                catch (Exception)
                {
                    // A callback's failure does not stop the stream.
                }
                finally
                {
                    pin.Free();
                }
            }
            // The display goes through Painter, which draws only into a window that is a Windows
            // Forms control of this process, so any other handle shows nothing here; the real API
            // takes a native window handle for its display.
            if (display && window != 0)
                Painter.Draw(window, bgr ?? ToBgr(frame, w, h), w, h);
        }

        byte[] ToBgr(byte[] frame, int w, int h)
        {
            byte[] bgr = new byte[w * h * 3];
            Frames.ToRgb(frame, 1, w, h, IsColor, DigitalGains(), CurrentMatrix((dll.LucamCorrectionMatrix)Property(dll.LucamProperty.CORRECTION_MATRIX)), bgr, 1);
            return bgr;
        }
    }
}
