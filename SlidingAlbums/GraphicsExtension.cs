/*
 * Draws IImage objects onto a Graphics through its device context, and blends one Graphics surface
 * onto another at a constant opacity through the native AlphaBlend call. Each method takes the HDC
 * from the Graphics, does its native drawing and releases the HDC before returning. No managed
 * drawing on that Graphics may happen between GetHdc and ReleaseHdc.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using OpenNETCF.Drawing.Imaging;

namespace SlidingAlbums
{
    public static class GraphicsExtension
    {
        [DllImport("coredll.dll", EntryPoint = "AlphaBlend")]
        private static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);

        /// <summary>
        /// Uses the width and height read from the image's ImageInfo as the target rectangle, so
        /// the image is drawn at its own pixel size without scaling.
        /// </summary>
        public static void DrawImageAlphaChannel(this Graphics gx, IImage image, int x, int y)
        {
            var imageInfo = new ImageInfo();
            image.GetImageInfo(out imageInfo);
            var rect = RECT.FromXYWH(x, y, (int)imageInfo.Width, (int)imageInfo.Height);

            var hDc = gx.GetHdc();
            image.Draw(hDc, rect, null);
            gx.ReleaseHdc(hDc);
        }

        /// <summary>
        /// Stretches or shrinks the image to fill exactly the given width and height, whatever its
        /// own size.
        /// </summary>
        public static void DrawImageAlphaChannel(this Graphics gx, IImage image, int x, int y, int width, int height)
        {
            var imageInfo = new ImageInfo();
            image.GetImageInfo(out imageInfo);
            var rect = RECT.FromXYWH(x, y, width, height);

            var hDc = gx.GetHdc();
            image.Draw(hDc, rect, null);
            gx.ReleaseHdc(hDc);
        }

        
        
        struct BlendFunction
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        /// <summary>
        /// BlendOp 0 with AlphaFormat 0 applies only the constant alpha: 255 copies the source
        /// region and 128 mixes it about half and half with the destination. The source and
        /// destination rectangles may differ in size, in which case the source is stretched.
        /// </summary>
        internal static void AlphaBlend(this Graphics source, Graphics destination, byte alpha, int xSrc, int ySrc, int wSrc, int hSrc, int xDest, int yDest, int wDest, int hDest)
        {
            IntPtr sHdc = source.GetHdc();
            IntPtr dHdc = destination.GetHdc();
            BlendFunction blend = new BlendFunction();
            blend.BlendOp = 0;
            blend.BlendFlags = 0;
            blend.SourceConstantAlpha = alpha;
            blend.AlphaFormat = 0;
            AlphaBlend(dHdc,xDest,yDest,wDest,hDest,sHdc,xSrc,ySrc,wSrc,hSrc,blend);

            source.ReleaseHdc(sHdc);
            destination.ReleaseHdc(dHdc);
        }
    }
}
