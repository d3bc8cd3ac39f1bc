using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Seagull.BarTender.Print;

namespace Seagull.Drawing.Imaging.Internal
{
    /// <summary>
    /// Represents a thumbnail image of a label format (btw file).
    /// </summary>
    internal class LabelThumbnailImage : IDisposable
    {
        private bool _disposed = false;
        private Bitmap _thumbnailImage = null;
        private RectangleF _bounds = RectangleF.Empty;
        private RectangleF _labelBounds = RectangleF.Empty;
        private int _width = 0;
        private int _height = 0;
        private PointF _labelOffset = PointF.Empty;

        public Bitmap ThumbnailImage
        {
            get { return _thumbnailImage; }
            private set { _thumbnailImage = value; }
        }

        public RectangleF Bounds
        {
            get { return _bounds;  }
            private set { _bounds = value; }
        }

        public RectangleF LabelBounds
        {
            get { return _labelBounds; }
            private set { _labelBounds = value; }
        }

        public int Width
        {
            get { return _width;  }
            private set { _width = value; }
        }

        public int Height
        {
            get { return _height; }
            private set { _height = value; }
        }

        /// <summary>
        /// Where the upper-left corner of the label is within the thumbnail image.
        /// </summary>
        public PointF LabelOffset
        {
            get { return _labelOffset; }
            private set { _labelOffset = value; }
        }

        /// <summary>
        /// Create a label thumbnail image from a label format, at the specified size.
        /// </summary>
        /// <param name="labelFilename">BarTender label format document filename.</param>
        /// <param name="backgroundColor">Color of the thumbnail image background.</param>
        /// <param name="size">The desired size of the returned thumbnail image.</param>
        public LabelThumbnailImage(string labelFilename, Color backgroundColor, SizeF size)
        {
            Initialize(labelFilename, backgroundColor, size, true);
        }


        /// <summary>
        /// Create a label thumbnail image from a label format, at the specified size.
        /// </summary>
        /// <param name="labelFilename">BarTender label format document filename.</param>
        /// <param name="backgroundColor">Color of the thumbnail image background.</param>
        /// <param name="size">The desired size of the returned thumbnail image.</param>
        /// <param name="calculateLabelBounds">If TRUE, calculates the bounds of the square/portrait/landscape 'label' separate from the thumbnail image.</param>
        public LabelThumbnailImage(string labelFilename, Color backgroundColor, SizeF size, bool calculateLabelBounds)
        {
            Initialize(labelFilename, backgroundColor, size, calculateLabelBounds);
        }

        public void MakeTransparent(Color transparentColor)
        {
            if( ThumbnailImage != null)
            {
                ThumbnailImage.MakeTransparent(transparentColor);
            }
        }

        private void Initialize(string labelFilename, Color backgroundColor, SizeF size, bool calculateLabelBounds)
        {
            this.Bounds = RectangleF.Empty;
            this.LabelBounds = RectangleF.Empty;
            Width = 0;
            Height = 0;
            this.LabelOffset = PointF.Empty;

            ThumbnailImage = Create(labelFilename, backgroundColor, size);


            if (ThumbnailImage != null)
            {
                if (calculateLabelBounds)
                    LabelBounds = this.GetLabelBounds(ThumbnailImage, backgroundColor);

                Width = ThumbnailImage.Width;
                Height = ThumbnailImage.Height;
                Bounds = new RectangleF(0, 0, Width, Height);
                // LabelOffset centres the label in the image; without label bounds it is half the
                // image size.
                LabelOffset = new PointF((Width - LabelBounds.Width) / 2.0f, (Height - LabelBounds.Height) / 2.0f);
            }
        }

        private Bitmap Create(string labelFilename, Color backgroundColor, SizeF size)
        {
            Bitmap labelFormatThumbnail = null;

            try
            {
                // The SDK image is copied into a new Bitmap so it can be disposed right away; any
                // failure makes this null.
                using (Image image = LabelFormatThumbnail.Create(labelFilename, backgroundColor, (int) size.Width, (int) size.Height))
                {
                    labelFormatThumbnail = new Bitmap(image);
                }
            }
            catch
            {
                labelFormatThumbnail = null;
            }

            return labelFormatThumbnail;
        }

        /// <summary>
        /// Find bounds of label by scanning the y and x middle of the image.
        /// </summary>
        private RectangleF GetLabelBounds(Bitmap thumbnailImage, Color backgroundColor)
        {
            // Scans only the middle row and middle column from the top-left, and assumes the label
            // is centred to mirror those margins.
            int imageHeightMiddle = thumbnailImage.Height / 2;
            int imageWidthMiddle = thumbnailImage.Width / 2;

            int backgroundColorArgb = backgroundColor.ToArgb();

            int topLeft = 0;
            for (topLeft = 0; topLeft < thumbnailImage.Width; topLeft++)
            {
                if (thumbnailImage.GetPixel(topLeft, imageHeightMiddle).ToArgb() != backgroundColorArgb)
                {
                    // back up one pixel.
                    topLeft--;
                    break;
                }
            }

            int top = 0;
            for (top = 0; top < thumbnailImage.Height; top++)
            {
                if (thumbnailImage.GetPixel(imageWidthMiddle, top).ToArgb() != backgroundColorArgb)
                {
                    // back up one pixel.
                    top--;
                    break;
                }
            }
            // If the whole row is background, topLeft equals Width and the width comes out
            // negative.
            int width = thumbnailImage.Width - topLeft * 2;
            int height = thumbnailImage.Height - top * 2;

            return new RectangleF(topLeft, top, width, height);
        }


        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if( !_disposed )
            {
                if (disposing)
                {
                    if( ThumbnailImage != null )
                    {
                        ThumbnailImage.Dispose();
                        ThumbnailImage = null;
                    }
                }
                _disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion
    }
}
