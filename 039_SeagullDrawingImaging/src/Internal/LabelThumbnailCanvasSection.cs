/*
 * Tracks where one rendered label sits during layout: the rectangle of its whole bitmap and the
 * rectangle of the label inside it. Both are always offset and scaled together, so the label stays
 * aligned with its bitmap. Orientation is set once in the constructor from the label's width and
 * height.
 */
using System.Drawing;

namespace Seagull.Drawing.Imaging.Internal
{
    /// <summary>
    /// Mutable layout record; its Offset and Scale calls change the rectangles in place.
    /// </summary>
    internal class LabelThumbnailCanvasSection
    {
        public enum Orientation
        {
            Horizontal,
            Vertical
        }

        private RectangleF _sectionBounds = new RectangleF();
        private RectangleF _labelBounds = new RectangleF();
        private Bitmap _labelThumbnailImage;
        private Orientation _labelOrientation;

        public RectangleF SectionBounds
        {
            get { return _sectionBounds;  }
        }

        public RectangleF LabelBounds
        {
            get { return _labelBounds; }
        }

        public Orientation LabelOrientation
        {
            get { return _labelOrientation;  }
            private set { _labelOrientation = value; }
        }

        public Bitmap LabelThumbnailImage
        {
            get { return _labelThumbnailImage;  }
        }


        public LabelThumbnailCanvasSection(RectangleF sectionBounds, RectangleF labelBounds, Bitmap labelThumbnailImage)
        {
             _sectionBounds = sectionBounds;
             _labelBounds = labelBounds;
             _labelThumbnailImage = labelThumbnailImage;

            RectangleF rect2 = this.LabelBounds;
            // A square label counts as Horizontal; the value is not recomputed when Scale later
            // changes the proportions.
            if (rect2.Width >= this.LabelBounds.Height)
            {
                this.LabelOrientation = Orientation.Horizontal;
            }
            else
            {
                this.LabelOrientation = Orientation.Vertical;
            }
        }

        public void Offset(PointF offset)
        {
            this.Offset(offset.X, offset.Y);
        }

        public void Offset(float x, float y)
        {
            // Moving both rectangles together keeps the label's position within its bitmap
            // unchanged.
            this._sectionBounds.Offset(x, y);
            this._labelBounds.Offset(x, y);
        }

        public void Scale(PointF scale)
        {
            this.Scale(scale.X, scale.Y);
        }

        public void Scale(SizeF scale)
        {
            this.Scale(scale.Width, scale.Height);
        }

        /// <summary>
        /// Both rectangles are scaled about the origin, so the label keeps the same relative place
        /// inside its bitmap.
        /// </summary>
        public void Scale(float scaleX, float scaleY)
        {
            this._sectionBounds = ScaleRect(this._sectionBounds, scaleX, scaleY);
            this._labelBounds = ScaleRect(this._labelBounds, scaleX, scaleY);
        }

        /// <summary>
        /// Location is multiplied as well as size, so the rectangle scales about (0,0) and not its
        /// own corner; example: (10,20,30,40) scaled by 0.5 becomes (5,10,15,20).
        /// </summary>
        private RectangleF ScaleRect(RectangleF rect, float scaleX, float scaleY)
        {
            PointF location = rect.Location;
            location.X = location.X * scaleX;
            location.Y = location.Y * scaleY;

            SizeF size = rect.Size;
            size.Width = size.Width * scaleX;
            size.Height = size.Height * scaleY;

            return new RectangleF(location, size);
        }


    }
}
