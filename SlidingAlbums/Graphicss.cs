/*
 * Scales an image down so it fits inside a bounding size while keeping its aspect ratio.
 */
using System;
using System.Drawing;

namespace SlidingAlbums
{
    public static class Graphicss
    {
        /// <summary>
        /// Returns the same instance when the image already fits both dimensions. Otherwise it
        /// returns a new bitmap of maxSize with a white background and the scaled image drawn at
        /// its top-left corner.
        /// </summary>
        public static Image ResizePicture(Image image, Size maxSize)
        {
            if (image == null)
                throw new ArgumentNullException("image", "Null passed to ResizePictureToMaximum");
            if ((image.Width > maxSize.Width) || (image.Height > maxSize.Height))
            {
                Image bmp = new Bitmap(maxSize.Width, maxSize.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    float scale1 = (float)maxSize.Width / image.Width;
                    float scale2 = (float)maxSize.Height / image.Height;
                    int w = maxSize.Width;
                    int h = maxSize.Height;
                    // The smaller ratio wins. A 400x200 image fitted into 100x100 gives scales
                    // 0.25 and 0.5, so h = ceil(200*0.25) = 50 and w stays 100. Equal ratios fill
                    // the whole box.
                    if (scale1 > scale2)
                        w = (int)Math.Ceiling(image.Width * scale2);
                    else if (scale2 > scale1)
                        h = (int)Math.Ceiling(image.Height * scale1);
                    g.DrawImage(image, new System.Drawing.Rectangle(0, 0, w, h), new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.GraphicsUnit.Pixel);
                }
                return bmp;
            }
            else
                return image;
        }
    }
}
