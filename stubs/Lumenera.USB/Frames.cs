// Stand-in for the cameras behind the Lumenera camera API: computes the simulated sensor's
// frames and converts raw frames to colour; see README.md.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lumenera.USB
{
    internal static class Frames
    {
        /// <summary>
        /// The light's colour cast on a grey scene, as red, green, green, blue.
        /// </summary>
        static readonly float[] cast = { 1f, 0.8f, 0.8f, 0.55f };

        /// <summary>
        /// Where a pixel sits in the RGGB mosaic: 0 red, 1 green on a red row, 2 green on a blue
        /// row, 3 blue.
        /// </summary>
        public static int BayerChannel(int row, int col)
        {
            return (row & 1) * 2 + (col & 1);
        }

        /// <summary>
        /// A grey scene of vertical stripes that move with time over a ramp that brightens
        /// downwards, cut to the format's window and reduced by its factor. Rows come bottom-up.
        /// Brightness follows exposure (ms) and gain, and binning sums the factor's pixels.
        /// </summary>
        public static byte[] Render(dll.LucamFrameFormat f, int sensorHeight, bool color, float exposure, float gain, float[] gains, double t)
        {
            int fx = f.SubSampleX, fy = f.SubSampleY;
            int w = f.Width / fx, h = f.Height / fy;
            float level = 255f * exposure / 20f * gain;
            if (f.FlagsX == dll.LucamFrameFormatFlag.BINNING)
                level *= fx;
            if (f.FlagsY == dll.LucamFrameFormatFlag.BINNING)
                level *= fy;
            float[] cols = new float[w];
            for (int i = 0; i < w; i++)
                cols[i] = 0.45f + 0.25f * (float)Math.Sin(2 * Math.PI * (f.X + (i + 0.5) * fx - 60 * t) / 160);
            byte[] frame = new byte[w * h];
            for (int r = 0; r < h; r++)
            {
                float row = 0.2f * (f.Y + (h - 1 - r + 0.5f) * fy) / sensorHeight;
                for (int i = 0; i < w; i++)
                {
                    int c = BayerChannel(r, i);
                    float v = level * (cols[i] + row) * (color ? cast[c] * gains[c] : 1);
                    frame[r * w + i] = (byte)Math.Max(0, Math.Min(255, v));
                }
            }
            return frame;
        }

        /// <summary>
        /// Converts a raw frame of 1 or 2 bytes a sample to 3 channels of 1 or 2 bytes, in B, G, R
        /// order and in the same row order. A colour frame is demosaiced by its 2x2 cells, then
        /// takes the red, green and blue gains and the correction matrix; a monochrome one spreads
        /// its grey to the three channels.
        /// </summary>
        public static void ToRgb(byte[] src, int inBytes, int w, int h, bool bayer, float[] gains, float[] matrix, byte[] dest, int outBytes)
        {
            float scale = (outBytes == 2 ? 65535f : 255f) / (inBytes == 2 ? 65535f : 255f);
            float max = outBytes == 2 ? 65535f : 255f;
            float[] rgb = new float[3];
            for (int r = 0; r < h; r++)
            {
                int r0 = r & ~1, r1 = Math.Min(r0 + 1, h - 1);
                for (int i = 0; i < w; i++)
                {
                    int o = (r * w + i) * 3;
                    if (!bayer)
                    {
                        float v = Sample(src, inBytes, r * w + i) * scale;
                        Put(dest, outBytes, o, v, max);
                        Put(dest, outBytes, o + 1, v, max);
                        Put(dest, outBytes, o + 2, v, max);
                        continue;
                    }
                    int i0 = i & ~1, i1 = Math.Min(i0 + 1, w - 1);
                    rgb[0] = Sample(src, inBytes, r0 * w + i0) * gains[0] * scale;
                    rgb[1] = (Sample(src, inBytes, r0 * w + i1) + Sample(src, inBytes, r1 * w + i0)) / 2 * gains[1] * scale;
                    rgb[2] = Sample(src, inBytes, r1 * w + i1) * gains[2] * scale;
                    for (int c = 0; c < 3; c++)
                        Put(dest, outBytes, o + 2 - c, matrix[c * 3] * rgb[0] + matrix[c * 3 + 1] * rgb[1] + matrix[c * 3 + 2] * rgb[2], max);
                }
            }
        }

        static float Sample(byte[] src, int bytes, int index)
        {
            return bytes == 2 ? src[index * 2] | (src[index * 2 + 1] << 8) : src[index];
        }

        static void Put(byte[] dest, int bytes, int index, float value, float max)
        {
            int v = (int)Math.Round(Math.Max(0, Math.Min(max, value)));
            if (bytes == 2)
            {
                dest[index * 2] = (byte)v;
                dest[index * 2 + 1] = (byte)(v >> 8);
            }
            else
                dest[index] = (byte)v;
        }

        public static byte[] ToBgra(byte[] bgr)
        {
            byte[] bgra = new byte[bgr.Length / 3 * 4];
            for (int p = 0, q = 0; p < bgr.Length; p += 3, q += 4)
            {
                bgra[q] = bgr[p];
                bgra[q + 1] = bgr[p + 1];
                bgra[q + 2] = bgr[p + 2];
                bgra[q + 3] = 255;
            }
            return bgra;
        }
    }

    /// <summary>
    /// Draws frames into the window whose handle the program gave, on that window's thread.
    /// </summary>
    internal static class Painter
    {
        /// <summary>
        /// Shows a bottom-up B, G, R frame upright, stretched over the window.
        /// </summary>
        public static void Draw(int hWnd, byte[] bgr, int w, int h)
        {
            Control target = Control.FromHandle(new IntPtr(hWnd));
            if (target == null || target.IsDisposed || !target.IsHandleCreated)
                return;
            Bitmap image = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            BitmapData data = image.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int r = 0; r < h; r++)
                Marshal.Copy(bgr, (h - 1 - r) * w * 3, new IntPtr(data.Scan0.ToInt64() + (long)r * data.Stride), w * 3);
            image.UnlockBits(data);
            try
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    if (target.IsDisposed)
                    {
                        image.Dispose();
                        return;
                    }
                    Image old = target.BackgroundImage;
                    target.BackgroundImageLayout = ImageLayout.Stretch;
                    target.BackgroundImage = image;
                    if (old != null)
                        old.Dispose();
                });
            }
            catch (InvalidOperationException)
            {
                image.Dispose();
            }
        }
    }
}
