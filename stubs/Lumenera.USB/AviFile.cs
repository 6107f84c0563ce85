// Stand-in for the AVI part of the Lumenera camera API: writes, converts, reads and plays back
// real RIFF AVI files with one uncompressed video stream; see README.md. A raw file holds the
// camera's 8-bit frames (a grey palette, so ordinary tools read it); a standard file holds
// 24-bit B, G, R frames. Rows are bottom-up in both, as the frames come.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Lumenera.USB
{
    internal static class AviFile
    {
        internal class Writer
        {
            public readonly string Path;
            readonly FileStream stream;
            readonly BinaryWriter writer;
            readonly List<long> offsets = new List<long>();
            readonly int frameSize;
            long moviPos;
            long framesPos;
            long lengthPos;

            Writer(string path, int width, int height, int bits, float rate)
            {
                Path = path;
                frameSize = width * height * bits / 8;
                stream = new FileStream(path, FileMode.Create, FileAccess.Write);
                writer = new BinaryWriter(stream);
                int palette = bits == 8 ? 256 * 4 : 0;
                Chars("RIFF"); writer.Write(0); Chars("AVI ");
                Chars("LIST"); writer.Write(4 + 64 + 12 + 64 + 8 + 40 + palette); Chars("hdrl");
                Chars("avih"); writer.Write(56);
                writer.Write((int)Math.Round(1000000 / rate));
                writer.Write((int)(frameSize * rate));
                writer.Write(0);
                writer.Write(0x10);
                framesPos = stream.Position;
                writer.Write(0);
                writer.Write(0);
                writer.Write(1);
                writer.Write(frameSize);
                writer.Write(width);
                writer.Write(height);
                writer.Write(new byte[16]);
                Chars("LIST"); writer.Write(4 + 64 + 8 + 40 + palette); Chars("strl");
                Chars("strh"); writer.Write(56);
                Chars("vids"); writer.Write(0);
                writer.Write(0);
                writer.Write(0);
                writer.Write(0);
                writer.Write(1000);
                writer.Write((int)Math.Round(rate * 1000));
                writer.Write(0);
                lengthPos = stream.Position;
                writer.Write(0);
                writer.Write(frameSize);
                writer.Write(-1);
                writer.Write(0);
                writer.Write((short)0); writer.Write((short)0); writer.Write((short)width); writer.Write((short)height);
                Chars("strf"); writer.Write(40 + palette);
                writer.Write(40);
                writer.Write(width);
                writer.Write(height);
                writer.Write((short)1);
                writer.Write((short)bits);
                writer.Write(0);
                writer.Write(frameSize);
                writer.Write(0);
                writer.Write(0);
                writer.Write(palette / 4);
                writer.Write(0);
                for (int i = 0; i < palette / 4; i++)
                    writer.Write(new byte[] { (byte)i, (byte)i, (byte)i, 0 });
                Chars("LIST"); writer.Write(0);
                moviPos = stream.Position;
                Chars("movi");
            }

            void Chars(string fourcc)
            {
                writer.Write(Encoding.ASCII.GetBytes(fourcc));
            }

            /// <summary>
            /// Null when the file cannot be written.
            /// </summary>
            public static Writer Create(string path, int width, int height, int bits, float rate)
            {
                try
                {
                    return new Writer(path, width, height, bits, rate);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public void Write(byte[] frame)
            {
                lock (this)
                {
                    offsets.Add(stream.Position - moviPos);
                    Chars("00db");
                    writer.Write(frameSize);
                    writer.Write(frame, 0, frameSize);
                }
            }

            /// <summary>
            /// Writes the index and the frame counts and closes the file.
            /// </summary>
            public void Close()
            {
                lock (this)
                {
                    long moviEnd = stream.Position;
                    Chars("idx1");
                    writer.Write(offsets.Count * 16);
                    foreach (long offset in offsets)
                    {
                        Chars("00db");
                        writer.Write(0x10);
                        writer.Write((int)offset);
                        writer.Write(frameSize);
                    }
                    long end = stream.Position;
                    stream.Position = 4;
                    writer.Write((int)(end - 8));
                    stream.Position = framesPos;
                    writer.Write(offsets.Count);
                    stream.Position = lengthPos;
                    writer.Write(offsets.Count);
                    stream.Position = moviPos - 4;
                    writer.Write((int)(moviEnd - moviPos));
                    writer.Close();
                }
            }
        }

        internal class Reader
        {
            public int Width;
            public int Height;
            public int BitDepth;
            public float Rate;
            readonly List<long> frames = new List<long>();
            FileStream stream;

            public long FrameCount
            {
                get { return frames.Count; }
            }

            /// <summary>
            /// Null for a missing file or one that is not an uncompressed 8 or 24-bit AVI.
            /// </summary>
            public static Reader Open(string path)
            {
                Reader reader = new Reader();
                try
                {
                    reader.stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    BinaryReader br = new BinaryReader(reader.stream);
                    if (Fourcc(br) != "RIFF" || br.ReadInt32() < 4 || Fourcc(br) != "AVI ")
                        throw new InvalidDataException();
                    reader.Walk(br, reader.stream.Length);
                    if ((reader.BitDepth != 8 && reader.BitDepth != 24) || reader.Width <= 0 || reader.Height <= 0 || !(reader.Rate > 0))
                        throw new InvalidDataException();
                    return reader;
                }
                catch (Exception)
                {
                    reader.Close();
                    return null;
                }
            }

            static string Fourcc(BinaryReader br)
            {
                return Encoding.ASCII.GetString(br.ReadBytes(4));
            }

            void Walk(BinaryReader br, long end)
            {
                while (stream.Position + 8 <= end)
                {
                    long start = stream.Position;
                    string id = Fourcc(br);
                    long size = br.ReadUInt32();
                    long next = stream.Position + size + (size & 1);
                    if (id == "LIST")
                    {
                        string listType = Fourcc(br);
                        if (listType == "hdrl" || listType == "strl" || listType == "movi")
                            Walk(br, Math.Min(next, end));
                    }
                    else if (id == "strh")
                    {
                        br.ReadBytes(20);
                        int scale = br.ReadInt32();
                        Rate = scale == 0 ? 0 : br.ReadInt32() / (float)scale;
                    }
                    else if (id == "strf")
                    {
                        br.ReadInt32();
                        Width = br.ReadInt32();
                        Height = br.ReadInt32();
                        br.ReadInt16();
                        BitDepth = br.ReadInt16();
                        if (br.ReadInt32() != 0)
                            BitDepth = 0;
                    }
                    else if (id == "00db" || id == "00dc")
                        frames.Add(start);
                    stream.Position = next;
                }
            }

            public byte[] Frame(long index)
            {
                lock (this)
                {
                    stream.Position = frames[(int)index] + 4;
                    int size = new BinaryReader(stream).ReadInt32();
                    byte[] data = new byte[Math.Max(size, Width * Height * BitDepth / 8)];
                    stream.Read(data, 0, size);
                    return data;
                }
            }

            /// <summary>
            /// A frame as bottom-up B, G, R: a raw frame's grey is spread to the three channels.
            /// </summary>
            public byte[] Bgr(long index)
            {
                byte[] data = Frame(index);
                if (BitDepth == 24)
                    return data;
                byte[] bgr = new byte[Width * Height * 3];
                Frames.ToRgb(data, 1, Width, Height, false, null, null, bgr, 1);
                return bgr;
            }

            public void Close()
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Converts every frame of a raw file as LucamConvertFrameToRgb24 does, with the camera's
        /// current gains and matrix, into a standard 24-bit file at the same rate.
        /// </summary>
        public static bool ConvertRawToStd(SimCamera cam, string stdFile, string rawFile)
        {
            if (String.IsNullOrEmpty(stdFile) || String.IsNullOrEmpty(rawFile) || System.IO.Path.GetFullPath(stdFile) == System.IO.Path.GetFullPath(rawFile))
                return SimCamera.Fail(dll.LucamError.FILE_ERROR);
            Reader raw = Reader.Open(rawFile);
            if (raw == null || raw.BitDepth != 8)
            {
                if (raw != null)
                    raw.Close();
                return SimCamera.Fail(dll.LucamError.FILE_ERROR);
            }
            Writer std = Writer.Create(stdFile, raw.Width, raw.Height, 24, raw.Rate);
            if (std == null)
            {
                raw.Close();
                return SimCamera.Fail(dll.LucamError.FILE_ERROR);
            }
            float[] gains = cam.DigitalGains();
            float[] matrix = cam.CurrentMatrix((dll.LucamCorrectionMatrix)cam.Property(dll.LucamProperty.CORRECTION_MATRIX));
            byte[] bgr = new byte[raw.Width * raw.Height * 3];
            for (long i = 0; i < raw.FrameCount; i++)
            {
                Frames.ToRgb(raw.Frame(i), 1, raw.Width, raw.Height, cam.IsColor, gains, matrix, bgr, 1);
                std.Write(bgr);
            }
            std.Close();
            raw.Close();
            return true;
        }
    }

    /// <summary>
    /// An AVI file opened for playback: its position, and the thread that plays it into a window.
    /// </summary>
    internal class AviPlayer
    {
        static readonly Dictionary<IntPtr, AviPlayer> players = new Dictionary<IntPtr, AviPlayer>();

        public readonly AviFile.Reader File;
        readonly object control = new object();
        readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        Thread thread;
        volatile bool playing;
        volatile int window;
        long position;

        AviPlayer(AviFile.Reader file)
        {
            File = file;
        }

        public static IntPtr Open(string path)
        {
            AviFile.Reader file = path == null ? null : AviFile.Reader.Open(path);
            if (file == null)
            {
                SimCamera.Fail(dll.LucamError.FILE_ERROR);
                return IntPtr.Zero;
            }
            IntPtr handle = SimCamera.NewHandle();
            lock (players)
                players[handle] = new AviPlayer(file);
            return handle;
        }

        public static AviPlayer Find(IntPtr handle)
        {
            AviPlayer player;
            lock (players)
                if (players.TryGetValue(handle, out player))
                    return player;
            SimCamera.Fail(dll.LucamError.FILE_ERROR);
            return null;
        }

        public static bool Close(IntPtr handle)
        {
            AviPlayer player = Find(handle);
            if (player == null)
                return false;
            player.Control(dll.LucamAviStreamMode.LUCAM_AVI_STREAM_STOP, 0);
            lock (players)
                players.Remove(handle);
            player.File.Close();
            return true;
        }

        public long Position
        {
            get { return Interlocked.Read(ref position); }
        }

        /// <summary>
        /// When a frame is shown, from the start of the file.
        /// </summary>
        public TimeSpan TimeAt(long frame)
        {
            return TimeSpan.FromTicks((long)Math.Round(frame * TimeSpan.TicksPerSecond / (double)File.Rate));
        }

        /// <summary>
        /// Start plays from the current position at the file's rate into the window; pause holds
        /// the position; stop goes back to the first frame.
        /// </summary>
        public bool Control(dll.LucamAviStreamMode mode, int hWnd)
        {
            lock (control)
            {
                if (mode == dll.LucamAviStreamMode.LUCAM_AVI_STREAM_START)
                {
                    window = hWnd;
                    if (!playing)
                    {
                        if (thread != null)
                            thread.Join();
                        playing = true;
                        stopEvent.Reset();
                        thread = new Thread(Run) { IsBackground = true, Name = "Lucam AVI playback" };
                        thread.Start();
                    }
                    return true;
                }
                if (mode != dll.LucamAviStreamMode.LUCAM_AVI_STREAM_PAUSE && mode != dll.LucamAviStreamMode.LUCAM_AVI_STREAM_STOP)
                    return SimCamera.Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
                playing = false;
                stopEvent.Set();
                if (thread != null)
                    thread.Join();
                if (mode == dll.LucamAviStreamMode.LUCAM_AVI_STREAM_STOP)
                    Interlocked.Exchange(ref position, 0);
                return true;
            }
        }

        void Run()
        {
            while (playing)
            {
                long frame = Position;
                Show(frame);
                if (stopEvent.WaitOne((int)Math.Round(1000 / File.Rate)) || frame + 1 >= File.FrameCount)
                    break;
                Interlocked.CompareExchange(ref position, frame + 1, frame);
            }
            playing = false;
        }

        void Show(long frame)
        {
            // Playback uses the same Painter, so nothing is drawn when the handle is not a Windows
            // Forms control of this process; the real playback draws into the native window handle
            // it is given.
            if (window != 0 && frame < File.FrameCount)
                Painter.Draw(window, File.Bgr(frame), File.Width, File.Height);
        }

        /// <summary>
        /// Goes to a frame and draws it.
        /// </summary>
        public bool SeekFrame(long frame)
        {
            if (frame < 0 || frame >= File.FrameCount)
                return SimCamera.Fail(dll.LucamError.PARAMETER_OUT_OF_RANGE);
            Interlocked.Exchange(ref position, frame);
            Show(frame);
            return true;
        }

        /// <summary>
        /// Goes to the frame shown at a time, in microseconds from the start.
        /// </summary>
        public bool Seek(long microseconds)
        {
            return SeekFrame((long)Math.Floor(microseconds * (double)File.Rate / 1000000 + 1e-6));
        }
    }
}
