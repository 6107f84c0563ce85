/*
 * Grabs one frame from a Lumenera camera, either from the running video stream or as a snapshot,
 * converts it to RGB, shows it in a zooming picture box and lets the user save it. ImageCapture
 * and ImageSnapshot take the same path: they size a raw buffer from the frame format, fill pdata
 * from the camera, convert it into rgbImage, copy that row by row into a new Bitmap, flip it and
 * display it. saveImageToFile reads the frame format ff that ImageCapture stores and writes pdata
 * for the raw choice. imageSave is cleared by each new image and set by a confirmed save, and
 * ImageClose and the closed handler prompt only while it is false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Lumenera;

namespace VelriVex
{
    public partial class ImageDisplay : UserControl
    {
        /// <summary>
        /// camera object
        /// </summary>
        private AVIacquisition.CamObject cam;
               
        /// <summary>
        /// bitmap image captured from camera;
        /// </summary>
        private Bitmap myImage;
        
        /// <summary>
        /// buffer holds raw data from camera
        /// </summary>
        private byte[] pdata;

        /// <summary>
        /// buffer holds converted RGB/BGR data from raw data
        /// </summary>
        private byte[] rgbImage;

        /// <summary>
        /// date and time image was captured
        /// </summary>
        private DateTime imageDateTime;

        /// <summary>
        /// frame format
        /// </summary>
        Lumenera.USB.dll.LucamFrameFormat ff;

        /// <summary>
        /// image save state variable
        /// </summary>
        private bool imageSave;

        /// <summary>
        /// The camera argument must be an AVIacquisition.CamObject; the cast throws
        /// InvalidCastException for any other type.
        /// </summary>
        public ImageDisplay(object camera)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            cam = (AVIacquisition.CamObject)camera;
            imageSave = false;
        }

        /// <summary>
        /// Local time taken just after the raw frame arrived; before the first successful grab it
        /// is the default DateTime.
        /// </summary>
        public DateTime ImageTiming
        {
            get
            {
                return imageDateTime;
            }
        }

	/// <summary>
	/// Returns false, leaving the previous image on screen, if the camera is not connected, is not
	/// streaming, or any library grab or conversion call fails.
	/// </summary>
	public bool ImageCapture(ref
                                Lumenera.USB.dll.LucamConversion conversion)
        {
            int bytes = 0;

            int rgbbytes = 0;

            ff = new Lumenera.USB.dll.LucamFrameFormat();

            // No camera
            if (!cam.isConnected()) return false;
            if (!cam.IsStreamingVideo) return false;

            ff = cam.frameFormat;


            // One byte per pixel of the subsampled frame; for example 1280x1024 with subsampling 2
            // gives 640 * 512 = 327680 bytes, doubled to 655360 for Y16. Integer division drops an
            // odd last column or row.
            bytes = (ff.Width / ff.SubSampleX) * (ff.Height / ff.SubSampleY);
            if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y16)
            {
                bytes *= 2;
            }

            // Three channels per pixel, so Y8 gives 3 bytes per pixel (24bpp) and Y16 gives 6
            // bytes per pixel (48bpp).
            rgbbytes = bytes * 3;

            // Both buffers are replaced on every call, so pdata no longer holds the earlier frame
            // once this point is passed.
            pdata = new byte[bytes];
            rgbImage = new byte[rgbbytes];

            // Takes one frame from the running stream into pdata.
            if (!Lumenera.USB.dll.LucamTakeVideo( cam.getHandle(), 1, pdata)) return false;

            // save the timing
            imageDateTime = DateTime.Now;


            // Y8 is converted to 24-bit RGB. Every other format goes to 48-bit RGB with Y16 given
            // as the source format.
            if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y8)
            {
                if (!Lumenera.USB.dll.LucamConvertFrameToRgb24(cam.getHandle(), rgbImage, pdata, ff.Width / ff.SubSampleX, ff.Height / ff.SubSampleY, Lumenera.USB.dll.LucamPixelFormat.Y8, ref conversion)) return false;
            }
         else
            {
                if (!Lumenera.USB.dll.LucamConvertFrameToRgb48(cam.getHandle(), rgbImage, pdata, ff.Width / ff.SubSampleX, ff.Height / ff.SubSampleY, Lumenera.USB.dll.LucamPixelFormat.Y16, ref conversion)) return false;

            }

            // The image this one replaces is released first.
            if (myImage != null) myImage.Dispose();
            // The bitmap's pixel format must match the converted buffer's 3 or 6 bytes per pixel,
            // or the row copies below would not fit.
            if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y8)
            {
                myImage = new Bitmap(ff.Width / ff.SubSampleX, ff.Height / ff.SubSampleY, PixelFormat.Format24bppRgb);
            }
            else
            {
                myImage = new Bitmap(ff.Width / ff.SubSampleX, ff.Height / ff.SubSampleY, PixelFormat.Format48bppRgb);
            }

            BitmapData bmpdata = new BitmapData();
            Rectangle myRect = new Rectangle(0, 0, ff.Width / ff.SubSampleX, ff.Height / ff.SubSampleY);
            // Each source row is rgbbytes / Height bytes, e.g. 641 pixels * 3 = 1923 bytes, while
            // the locked bitmap's Stride is padded to a multiple of 4 (1924), so one block copy
            // would skew every row.
            bmpdata = myImage.LockBits(myRect, ImageLockMode.ReadWrite, myImage.PixelFormat, bmpdata);
            // Copies the rows one by one from the top, each to the start of its padded bitmap row.
            for (int row = 0; row < myRect.Height; row++)
                Marshal.Copy(rgbImage, row * (rgbbytes / myRect.Height), bmpdata.Scan0 + row * bmpdata.Stride, rgbbytes / myRect.Height);
            myImage.UnlockBits(bmpdata);

            // Rotating 180 degrees and then mirroring horizontally amounts to a vertical flip, so
            // the buffer's first row ends up at the bottom of the bitmap.
            myImage.RotateFlip(RotateFlipType.Rotate180FlipX);
            imagePanel.Image = myImage;
            // A new image has not been saved yet.
            imageSave = false;

            return true;
        }


        /// <summary>
        /// Same path as ImageCapture, but it needs only a connected camera, not a running stream,
        /// and it takes its size and pixel format from snap.Format. It does not update ff, which
        /// the save dialog uses.
        /// </summary>
        public bool ImageSnapshot(ref Lumenera.USB.dll.LucamSnapshot snap, ref Lumenera.USB.dll.LucamConversion conversion)
        {
            int bytes = 0;

            int rgbbytes = 0;

            // No camera
            if (!cam.isConnected()) return false;

            // Sized exactly as in ImageCapture, e.g. 640 * 480 = 307200 bytes for Y8 and twice
            // that for Y16.
            bytes = (snap.Format.Width / snap.Format.SubSampleX) * (snap.Format.Height / snap.Format.SubSampleY);
            if (snap.Format.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y16)
            {
                bytes *= 2;
            }

            rgbbytes = bytes * 3;

            pdata = new byte[bytes];
            rgbImage = new byte[rgbbytes];

            // snap is passed by reference to the library call that takes the snapshot into pdata.
            if (!Lumenera.USB.dll.LucamTakeSnapshot(cam.getHandle(), ref snap, pdata)) return false;

            // save the timing
            imageDateTime = DateTime.Now;


            if (snap.Format.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y8)
            {
                if (!Lumenera.USB.dll.LucamConvertFrameToRgb24(cam.getHandle(), rgbImage, pdata, snap.Format.Width / snap.Format.SubSampleX, snap.Format.Height / snap.Format.SubSampleY, Lumenera.USB.dll.LucamPixelFormat.Y8, ref conversion)) return false;
            }
            else
            {
                if (!Lumenera.USB.dll.LucamConvertFrameToRgb48(cam.getHandle(), rgbImage, pdata, snap.Format.Width / snap.Format.SubSampleX, snap.Format.Height / snap.Format.SubSampleY, Lumenera.USB.dll.LucamPixelFormat.Y16, ref conversion)) return false;

            }

            // The image this one replaces is released first.
            if (myImage != null) myImage.Dispose();
            if (snap.Format.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y8)
            {
                myImage = new Bitmap(snap.Format.Width / snap.Format.SubSampleX, snap.Format.Height / snap.Format.SubSampleY, PixelFormat.Format24bppRgb);
            }
            else
            {
                myImage = new Bitmap(snap.Format.Width / snap.Format.SubSampleX, snap.Format.Height / snap.Format.SubSampleY, PixelFormat.Format48bppRgb);
            }

            BitmapData bmpdata = new BitmapData();
            Rectangle myRect = new Rectangle(0, 0, snap.Format.Width / snap.Format.SubSampleX, snap.Format.Height / snap.Format.SubSampleY);
            bmpdata = myImage.LockBits(myRect, ImageLockMode.ReadWrite, myImage.PixelFormat, bmpdata);
            for (int row = 0; row < myRect.Height; row++)
                Marshal.Copy(rgbImage, row * (rgbbytes / myRect.Height), bmpdata.Scan0 + row * bmpdata.Stride, rgbbytes / myRect.Height);
            myImage.UnlockBits(bmpdata);

            myImage.RotateFlip(RotateFlipType.Rotate180FlipX);
            imagePanel.Image = myImage;
            // A new image has not been saved yet.
            imageSave = false;

            return true;
        }




        /// <summary>
        /// Runs the same dialog and save path as the window-closed handler, with no event
        /// arguments.
        /// </summary>
        public void SaveImage()
        {
            saveImageToFile(this, null);
        }

        /// <summary>
        /// Prompts only when the current image has not been saved; cancelling the dialog leaves
        /// imageSave false.
        /// </summary>
        public void ImageClose()
        {
            if (!imageSave) SaveImage();
        }

        private void saveImageToFile(object sender, EventArgs e)
        {
            SaveFileDialog myDialog = new SaveFileDialog();
            myDialog.InitialDirectory =	Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            myDialog.SupportMultiDottedExtensions = true;
            myDialog.DefaultExt = ".bmp";
            myDialog.AddExtension = true;
            // FilterIndex is 1-based in this order, so the switch below maps 1 to BMP through 6 to
            // raw.
            myDialog.Filter = "BMP Files(*.bmp)|*.bmp|JPEG Files(*.jpg;*.jpeg)|*.jpg;*jpeg|GIF Files(*.gif)|*.gif|TIFF Files(*.tiff)|*.tiff|PNG Files(*.png)|*.png | RAW File (*.raw)|*.raw";


            // 48-bit data is offered only as TIFF or raw, with raw as the default extension, and
            // the second switch maps index 1 and 2 to those.
            if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y16)
            {
                myDialog.Filter = "TIFF Files(*.tiff)|*.tiff|RAW File (*.raw)|*.raw";
                myDialog.DefaultExt = ".raw";
            }

            if (ff.PixelFormat == Lumenera.USB.dll.LucamPixelFormat.Y8)
            {
                try
                {
                    // Cancelling skips the save and leaves imageSave unchanged.
                    if (myDialog.ShowDialog() == DialogResult.OK)
                    {
                        int index = myDialog.FilterIndex;
                        switch (index)
                        {
                            case 1:
                                myImage.Save(myDialog.FileName, ImageFormat.Bmp);
                                break;
                            case 2:
                                myImage.Save(myDialog.FileName, ImageFormat.Jpeg);
                                break;
                            case 3:
                                myImage.Save(myDialog.FileName, ImageFormat.Gif);
                                break;
                            case 4:
                                myImage.Save(myDialog.FileName, ImageFormat.Tiff);
                                break;
                            case 5:
                                myImage.Save(myDialog.FileName, ImageFormat.Png);
                                break;
                            case 6:

                                // The raw choice writes the unconverted camera bytes from pdata
                                // with no header. ".raw" is added only when the chosen name
                                // contains no dot.
                                string filename = myDialog.FileName;
                                if (!filename.Contains(".")) filename += ".raw";
                                FileInfo fi = new FileInfo(filename);
                                BinaryWriter w = new BinaryWriter(fi.Create());
                                w.Write(pdata);
                                w.Close();
                                break;

                        }
                        // Set after any confirmed save from the dialog.
                        imageSave = true;
                    }
                }
                catch
                {
                    // Any exception during the dialog or the save lands here before imageSave is
                    // set, so a later close prompts again.
                    MessageBox.Show("Cannot save" + this.Text);
                }
            }
            else
            {
                try
                {
                    if (myDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Index 1 is TIFF and 2 is raw; this branch also serves any pixel format
                        // other than Y8.
                        switch (myDialog.FilterIndex)
                        {
                            case 1:
                                myImage.Save(myDialog.FileName, ImageFormat.Tiff);
                                break;
                            case 2:
                                string filename = myDialog.FileName;
                                if (!filename.Contains(".")) filename += ".raw";
                                FileInfo fi = new FileInfo(filename);
                                BinaryWriter w = new BinaryWriter(fi.Create());
                                w.Write(pdata);
                                w.Close();
                                break;
                        }
                        imageSave = true;
                    }
                }
                catch
                {
                    MessageBox.Show("Cannot save" + this.Text);
                }
            }
        }

        /// <summary>
        /// Shows the wait cursor while the save dialog and the file write run, and only if the
        /// current image is unsaved.
        /// </summary>
        private void imageDisplay_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!imageSave)
            {
                this.UseWaitCursor = true;
                saveImageToFile(this, e);
                this.UseWaitCursor = false;
            }
        }
    }
}
