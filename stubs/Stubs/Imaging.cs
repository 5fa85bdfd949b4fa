// Stand-in for OpenNETCF.Drawing.Imaging (the phone's imaging COM library): the factory, IImage,
// ImageInfo and RECT as SlidingAlbums calls them. Pictures are read with System.Drawing and drawn,
// alpha kept and stretched to the rectangle, on Graphics.FromHdc of the HDC the caller passes.
using System;
using System.Drawing;
using System.IO;

namespace OpenNETCF.Drawing.Imaging
{
    public struct RECT
    {
        public int left, top, right, bottom;
        public static RECT FromXYWH(int x, int y, int width, int height)
        {
            return new RECT { left = x, top = y, right = x + width, bottom = y + height };
        }
    }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
    }

    public interface IImage
    {
        uint GetImageInfo(out ImageInfo info);
        uint Draw(IntPtr hdc, RECT dstRect, RECT? srcRect);
    }

    public interface ImagingFactory
    {
        uint CreateImageFromFile(string filename, out IImage image);
    }

    public class ImagingFactoryClass : ImagingFactory
    {
        public uint CreateImageFromFile(string filename, out IImage image)
        {
            // The file is read through a stream, so paths with the phone's separators reach it.
            using (var stream = File.OpenRead(filename))
            using (var picture = Image.FromStream(stream))
                image = new FileImage(new Bitmap(picture));
            return 0;
        }

        private class FileImage : IImage
        {
            private readonly Bitmap bitmap;
            public FileImage(Bitmap bitmap) { this.bitmap = bitmap; }

            public uint GetImageInfo(out ImageInfo info)
            {
                info = new ImageInfo { Width = (uint)bitmap.Width, Height = (uint)bitmap.Height };
                return 0;
            }

            public uint Draw(IntPtr hdc, RECT dstRect, RECT? srcRect)
            {
                using (var g = Graphics.FromHdc(hdc))
                {
                    var src = srcRect ?? RECT.FromXYWH(0, 0, bitmap.Width, bitmap.Height);
                    g.DrawImage(bitmap, Rectangle.FromLTRB(dstRect.left, dstRect.top, dstRect.right, dstRect.bottom),
                        Rectangle.FromLTRB(src.left, src.top, src.right, src.bottom), GraphicsUnit.Pixel);
                }
                return 0;
            }
        }
    }
}
