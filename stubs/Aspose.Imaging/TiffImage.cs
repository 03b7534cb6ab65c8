// Stand-in for the Aspose.Imaging library (see Image.cs): a TIFF file and its pages, read and
// written through System.Drawing, and a plain PSD writer.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Imaging.ImageOptions;

namespace Aspose.Imaging.FileFormats.Tiff
{
    public class TiffImage : Image
    {
        private readonly MemoryStream data;
        private readonly System.Drawing.Image pages;

        internal TiffImage(string fileName)
        {
            // The file is read into memory, so that it is not held open and can be deleted.
            data = new MemoryStream(File.ReadAllBytes(fileName));
            pages = System.Drawing.Image.FromStream(data);
            int count = pages.GetFrameCount(FrameDimension.Page);
            Frames = new TiffFrame[count];
            for (int i = 0; i < count; i++)
                Frames[i] = new TiffFrame(this, i);
        }

        public TiffFrame[] Frames { get; private set; }

        /// <summary>
        /// Copies one page into a 24-bit RGB bitmap, the form every per-page output is written in.
        /// </summary>
        internal Bitmap Render(int index)
        {
            pages.SelectActiveFrame(FrameDimension.Page, index);
            Bitmap page = new Bitmap(pages.Width, pages.Height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                graphics.DrawImage(pages, new System.Drawing.Rectangle(0, 0, page.Width, page.Height));
            }
            return page;
        }

        /// <summary>Only PSD is written from a whole TIFF; it holds the first page.</summary>
        public override void Save(string filePath, ImageOptionsBase options)
        {
            if (!(options is PsdOptions))
                throw new NotSupportedException("A TIFF image is saved as PSD only.");
            using (Bitmap page = Render(0))
                WritePsd(page, filePath);
        }

        /// <summary>
        /// An uncompressed 8-bit RGB Photoshop file: header, empty colour mode, resource and layer
        /// sections, then the red, green and blue planes.
        /// </summary>
        private static void WritePsd(Bitmap page, string filePath)
        {
            int width = page.Width, height = page.Height;
            BitmapData bits = page.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] pixels = new byte[bits.Stride * height];
            System.Runtime.InteropServices.Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
            page.UnlockBits(bits);

            using (BinaryWriter writer = new BinaryWriter(File.Create(filePath)))
            {
                writer.Write(new byte[] { (byte)'8', (byte)'B', (byte)'P', (byte)'S', 0, 1, 0, 0, 0, 0, 0, 0 });
                WriteBigEndian(writer, 3, 2);
                WriteBigEndian(writer, height, 4);
                WriteBigEndian(writer, width, 4);
                WriteBigEndian(writer, 8, 2);
                WriteBigEndian(writer, 3, 2);
                WriteBigEndian(writer, 0, 4);
                WriteBigEndian(writer, 0, 4);
                WriteBigEndian(writer, 0, 4);
                WriteBigEndian(writer, 0, 2);
                // System.Drawing keeps each pixel as blue, green, red.
                for (int channel = 2; channel >= 0; channel--)
                {
                    byte[] plane = new byte[width * height];
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                            plane[y * width + x] = pixels[y * bits.Stride + x * 3 + channel];
                    writer.Write(plane);
                }
            }
        }

        private static void WriteBigEndian(BinaryWriter writer, int value, int size)
        {
            for (int shift = (size - 1) * 8; shift >= 0; shift -= 8)
                writer.Write((byte)(value >> shift));
        }

        public override void Dispose()
        {
            pages.Dispose();
            data.Dispose();
        }
    }

    public class TiffFrame
    {
        private readonly TiffImage owner;
        private readonly int index;

        internal TiffFrame(TiffImage owner, int index)
        {
            this.owner = owner;
            this.index = index;
        }

        /// <summary>Writes this page as JPEG, GIF, BMP, PNG or TIFF, after the options given.</summary>
        public void Save(string filePath, ImageOptionsBase options)
        {
            ImageFormat format;
            if (options is JpegOptions)
                format = ImageFormat.Jpeg;
            else if (options is GifOptions)
                format = ImageFormat.Gif;
            else if (options is BmpOptions)
                format = ImageFormat.Bmp;
            else if (options is PngOptions)
                format = ImageFormat.Png;
            else if (options is TiffOptions)
                format = ImageFormat.Tiff;
            else
                throw new NotSupportedException("A TIFF page is saved as JPEG, GIF, BMP, PNG or TIFF only.");
            using (Bitmap page = owner.Render(index))
                page.Save(filePath, format);
        }
    }
}
