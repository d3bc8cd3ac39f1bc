/*
 * Builds one thumbnail bitmap from one label format file or from a list of them. A single file is
 * rendered directly and its bitmap returned. For a list, up to three files are rendered by
 * LabelThumbnailImageList on a near-white key colour that is then made transparent. A layout
 * routine picked by the image count then offsets and scales LabelThumbnailCanvasSection
 * rectangles, and CenterOnCanvas centres them, before the bitmaps are drawn back to front inside a
 * 5% margin. Offset and Scale change section rectangles in place, so the order of those calls
 * decides where each label lands, and lists longer than three also get a "+N" document icon.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Reflection;
using System.Xml.XPath;
using Microsoft.Win32;
using System.IO;

namespace Seagull.Drawing.Imaging.Internal
{
    /// <summary>
    /// Contains methods and data to help compose a thumbnail that represents
    /// one or more label formats. 
    /// </summary>
    internal class LabelThumbnailCanvas
    {
        /// <summary>
        /// Create a label thumbnail from a single label format.
        /// </summary>
        /// <param name="labelFormatFilename">The filename of the btw document to display in the thumbnail.</param>
        /// <param name="backgroundColor">Color of the thumbnail image's background.</param>
        /// <param name="imageCreateSize">The desired size of the thumbnail image.</param>
        /// <returns>An Image object that represents the thumbnail of the specified btw document.  // null
        /// may be returned if the thumbnail cannot be created.</returns>
        public static Image Create(string labelFormatFilename, Color backgroundColor, Size imageCreateSize)
        {
            // Passed to LabelThumbnailImage as its calculateLabelBounds argument, so label bounds
            // are left empty and only the rendered bitmap is used.
            bool makeImageBackgroundTransparent = false;
            LabelThumbnailImage thumbnailImage = new LabelThumbnailImage(labelFormatFilename, backgroundColor, imageCreateSize, makeImageBackgroundTransparent);
            // The wrapper is not disposed, so the bitmap stays usable by the caller; it is null
            // when rendering failed, because the wrapper swallows rendering exceptions.
            return thumbnailImage.ThumbnailImage;
        }

        /// <summary>
        /// Generate a thumbnail image from a list of btw files specified in the file parameter.
        /// 
        /// This method will create a thumbnail image of the first, second and third label formats
        /// in the list.
        /// </summary>
        /// <param name="labelFormatList">List of label format documents.</param>
        /// <param name="imageCreateSize">The desired size of the thumbnail image.</param>
        /// <returns>Thumbnail image. null if the thumbnail cannot be created.</returns>
        public static Image Create(StringCollection labelFormatList, Color backgroundColor, Size imageCreateSize)
        {
            // Declared outside the try block so the catch can dispose a partly built canvas before
            // rethrowing.
            Image newCanvas = null;

            try
            {
                // Make a canvas. Draw the labels on it
                newCanvas = new Bitmap(imageCreateSize.Width, imageCreateSize.Height);

                using (Graphics graphics = Graphics.FromImage(newCanvas))
                {

                    // Create a fresh background
                    graphics.Clear(backgroundColor);

                    // Use the entire area of the newCanvas, minus a 5% margin
                    float percentOfCanvasSizeToUse = 0.95f;
                    // Example: a 200x100 request gives a 190x95 layout area, and the 10x5
                    // difference is split into a 5x2.5 margin on each side.
                    SizeF adjustedImageCreateSize = new SizeF(imageCreateSize.Width * percentOfCanvasSizeToUse, imageCreateSize.Height * percentOfCanvasSizeToUse);

                    // Now that we have a canvas and a list of images we can order the
                    // images onto the canvas. But first the images must be adjusted to fit
                    // onto the canvas.
                    SizeF canvasOffset = (SizeF)imageCreateSize - adjustedImageCreateSize;
                    // Section coordinates are computed inside the reduced area, so this margin is
                    // added to every draw rectangle to move them into the full canvas.
                    PointF canvasMargin = new PointF(canvasOffset.Width / 2.0f, canvasOffset.Height / 2.0f);

                    // Used as the background the labels are rendered on and as the key colour made
                    // transparent, so pure white label areas stay opaque while the backdrop around
                    // each label disappears and overlapping labels show through.
                    Color transparentColor = Color.FromArgb(255, 255, 255, 254); // custom transparency color, not white.
                    // Files that fail to render are skipped and do not use up one of the three
                    // slots, so a later file in the list can take their place.
                    using (LabelThumbnailImageList list = new LabelThumbnailImageList(labelFormatList, 3, adjustedImageCreateSize, true, transparentColor))
                    {
                        // With no usable image, the canvas is disposed and null returned instead
                        // of a plain background.
                        if (list.Count > 0)
                        {
                            // Layout the label images on the canvas.
                            LabelThumbnailCanvasSectionList canvasSectionList = LayoutCanvasSections(list, adjustedImageCreateSize);

                            // z-order:
                            //    Place last images first
                            canvasSectionList.Reverse();

                            // Draw images
                            foreach (LabelThumbnailCanvasSection labelThumbnailCanvasSection in canvasSectionList)
                            {
                                // The bitmap still belongs to the image list and must be drawn
                                // before the list is disposed below.
                                Bitmap thumbnailImage = labelThumbnailCanvasSection.LabelThumbnailImage;
                                if (thumbnailImage != null)
                                {
                                    RectangleF renderRectangle = labelThumbnailCanvasSection.SectionBounds;
                                    // Moves the section from layout-area coordinates into the full
                                    // canvas past the margin.
                                    renderRectangle.Offset(canvasMargin);

                                    RectangleF sourceRectanglge = new RectangleF(0, 0, thumbnailImage.Width, thumbnailImage.Height);

                                    // The whole source bitmap is stretched into the scaled section
                                    // rectangle, so layout scaling becomes image scaling here.
                                    graphics.DrawImage(thumbnailImage, renderRectangle, sourceRectanglge, GraphicsUnit.Pixel);
                                }
                            }

                            // Destroy off screen stuff
                            list.Dispose();

                            // Example: five files show three labels and a "+2" icon.
                            if (labelFormatList.Count > 3)
                                DrawExtraLabelFormatsDocumentIcon(graphics, newCanvas.Size, canvasMargin, labelFormatList.Count - 3);
                        }
                        else
                        {
                            // Drops the blank canvas so callers get null, matching the single-file
                            // overload when nothing could be rendered.
                            newCanvas.Dispose();
                            newCanvas = null;
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // The canvas would otherwise be leaked because the caller never receives it.
                if (newCanvas != null)
                    newCanvas.Dispose();

                // The message is traced and the exception rethrown, so failures here reach the
                // caller, unlike rendering failures, which are swallowed earlier.
                Trace.WriteLine("Thumbnail creation failed. Exception message: " + exception.Message);
                throw;
            }

            // The caller owns and must dispose the returned canvas.
            return newCanvas;
        }

        /// <summary>
        /// Returns sections already placed and centred within canvasSize; the caller only adds the
        /// margin.
        /// </summary>
        private static LabelThumbnailCanvasSectionList LayoutCanvasSections(LabelThumbnailImageList labelThumbnailImageList, SizeF canvasSize)
        {
            LabelThumbnailCanvasSectionList sectionList = null;

            // Create passes at most three images and never an empty list, so the default branch
            // handles exactly three.
            switch (labelThumbnailImageList.Count)
            {
                case 1:
                    sectionList = CreateLayoutFor1Label(labelThumbnailImageList, canvasSize);
                    break;

                case 2:
                    sectionList = CreateLayoutFor2Labels(labelThumbnailImageList, canvasSize);
                    break;

                default : // case 3:
                    sectionList = CreateLayoutFor3Labels(labelThumbnailImageList, canvasSize);
                    break;
            }
            
            // Centring uses the union of label bounds, not whole bitmap bounds, so transparent
            // padding around a label does not pull it off centre.
            sectionList.CenterOnCanvas(canvasSize);

            return sectionList;
        }

        /// <summary>
        /// One label keeps its rendered size and position; CenterOnCanvas then only moves it.
        /// </summary>
        private static LabelThumbnailCanvasSectionList CreateLayoutFor1Label(LabelThumbnailImageList labelThumbnailImageList, SizeF canvasSize)
        {
            LabelThumbnailCanvasSectionList sectionList = new LabelThumbnailCanvasSectionList();
            LabelThumbnailCanvasSection section = CreateCanvasSection(labelThumbnailImageList[0]);
            sectionList.Add(section);
            return sectionList;
        }

        /// <summary>
        /// Lays two labels out either as a diagonal overlap, when the first is near square, or side
        /// by side or stacked, then scales the pair to fill the canvas.
        /// </summary>
        private static LabelThumbnailCanvasSectionList CreateLayoutFor2Labels(LabelThumbnailImageList labelThumbnailImageList, SizeF canvasSize)
        {
            LabelThumbnailCanvasSectionList sectionList = new LabelThumbnailCanvasSectionList();
            LabelThumbnailCanvasSection section;

            // Caclculate the aspect ratio of the first label.
            RectangleF label1Rectangle = labelThumbnailImageList[0].LabelBounds;
            RectangleF label2Rectangle = labelThumbnailImageList[1].LabelBounds;

            // A zero height gives Infinity or NaN, both of which fail the square test and the
            // portrait test, so such a label takes the stacked branch.
            float imageAspectRatio = label1Rectangle.Width / label1Rectangle.Height;
            // Example: 300x200 gives 1.5 and overlaps the pair; 400x100 gives 4.0 and stacks them;
            // 100x300 gives 0.33 and puts them side by side.
            bool imageAspectRatioIsReasonablySquare = (imageAspectRatio >= 0.5f) && (imageAspectRatio <= 2.0f);
            bool label1IsOriginallyPortrait = (imageAspectRatio < 1.0f);

            if (imageAspectRatioIsReasonablySquare)
            {
                // Overlap images. Same size, offset by 50%
                float scale = 0.5f;
                // Offsets are applied to whole sections, whose origin is the bitmap corner rather
                // than the label corner.
                PointF offset = new PointF();
                PointF labelOffset = labelThumbnailImageList[1].LabelOffset;

                section = CreateCanvasSection(labelThumbnailImageList[0]);
                sectionList.Add(section);

                section = CreateCanvasSection(labelThumbnailImageList[1]);

                // Puts the second label's top-left half its own size back from the first label's
                // bottom-right corner; subtracting LabelOffset converts that label position into a
                // bitmap position. Example: right edge 150 and second width 100 place its label
                // left edge at 100.
                offset.X = label1Rectangle.Right - (label2Rectangle.Width * scale) - labelOffset.X;
                offset.Y = label1Rectangle.Bottom - (label2Rectangle.Height * scale) - labelOffset.Y;

                // Both sections start at the origin, so this offset is the second section's final
                // position before scaling.
                section.Offset(offset);
                sectionList.Add(section);
            }
            else
            {
                // Starts at full size; only the second section may be halved below.
                float sectionScale = 1.0f;
                if (label1IsOriginallyPortrait)
                {
                    // Place images side-by-side, try to fill the canvas area
                    section = CreateCanvasSection(labelThumbnailImageList[0]);
                    section.Scale(sectionScale, sectionScale);
                    // Centres the first label in the left half: with canvas width 190, label width
                    // 60 and label left 65, the offset is (190-120)/4-65, putting the label's left
                    // edge at 17.5 and its centre at 47.5, a quarter of 190.
                    section.Offset((canvasSize.Width - (section.LabelBounds.Width * 2.0f)) / 4.0f - section.LabelBounds.Left, (canvasSize.Height - section.SectionBounds.Height) / 2.0f);
                    sectionList.Add(section);

                    // The second label is halved when it is landscape or wider than half the
                    // canvas, so it fits beside the portrait one.
                    if (label2Rectangle.Width > label2Rectangle.Height || label2Rectangle.Width > canvasSize.Width / 2.0f)
                        sectionScale = 0.50f;
                    else
                        sectionScale = 1.0f;

                    section = CreateCanvasSection(labelThumbnailImageList[1]);
                    // Scale also multiplies positions, but a section still at the origin only
                    // shrinks toward the corner.
                    section.Scale(sectionScale, sectionScale);
                    if (section.LabelOrientation == LabelThumbnailCanvasSection.Orientation.Horizontal)
                    {
                        // A landscape second label has its bitmap corner, not its label, placed at
                        // half width and a quarter height.
                        section.Offset(canvasSize.Width / 2.0f, canvasSize.Height / 4.0f);
                    }
                    else
                    {
                        // Centres a portrait second label horizontally on the three-quarter line
                        // and centres its bitmap vertically.
                        section.Offset(canvasSize.Width * 0.75f - section.LabelBounds.Width / 2.0f - section.LabelBounds.Left, (canvasSize.Height - section.SectionBounds.Height) / 2.0f);
                    }
                    sectionList.Add(section);
                }
                else
                {
                    // Place images on top of each other, try to fill the canvas area
                    section = CreateCanvasSection(labelThumbnailImageList[0]);
                    section.Scale(sectionScale, sectionScale);
                    // Mirrors the side-by-side case: the first label is centred in the top half
                    // and its bitmap centred horizontally.
                    section.Offset((canvasSize.Width - section.SectionBounds.Width) / 2.0f, (canvasSize.Height - (section.LabelBounds.Height * 2.0f)) / 4.0f - section.LabelBounds.Top);
                    sectionList.Add(section);

                    // Keeps full size for a landscape label or one shorter than half the canvas,
                    // and halves it otherwise.
                    if (label2Rectangle.Width > label2Rectangle.Height || label2Rectangle.Height < canvasSize.Height / 2.0f)
                        sectionScale = 1.0f;
                    else
                        sectionScale = 0.50f;

                    section = CreateCanvasSection(labelThumbnailImageList[1]);
                    section.Scale(sectionScale, sectionScale);
                    if (section.LabelOrientation == LabelThumbnailCanvasSection.Orientation.Vertical)
                    {
                        // A portrait second label has its bitmap corner placed at a quarter width
                        // and half height.
                        section.Offset(canvasSize.Width / 4.0f, canvasSize.Height / 2.0f);
                    }
                    else
                    {
                        // Centres a landscape second label vertically on the three-quarter line.
                        section.Offset((canvasSize.Width - section.SectionBounds.Width) / 2.0f, canvasSize.Height * 0.75f - section.LabelBounds.Height / 2.0f - section.LabelBounds.Top);
                    }
                    sectionList.Add(section);
                }
            }

            
            // Scale to canvasSize
            sectionList.ScaleToCanvas(canvasSize, true);

            // Positions are only relative at this point; LayoutCanvasSections centres them
            // afterwards.
            return sectionList;
        }

        /// <summary>
        /// Keeps the first label at its rendered position and hangs the second and third below its
        /// left and right edges with a 45% overlap, then scales all three to fit.
        /// </summary>
        private static LabelThumbnailCanvasSectionList CreateLayoutFor3Labels(LabelThumbnailImageList labelThumbnailImageList, SizeF canvasSize)
        {
            LabelThumbnailCanvasSectionList sectionList = new LabelThumbnailCanvasSectionList();
            LabelThumbnailCanvasSection section;

            PointF location = new PointF();
            SizeF size = new SizeF();
            RectangleF label1Rectangle = labelThumbnailImageList[0].LabelBounds;
            RectangleF label2Rectangle = labelThumbnailImageList[1].LabelBounds;
            RectangleF label3Rectangle = labelThumbnailImageList[2].LabelBounds;
            PointF label2Offset = labelThumbnailImageList[1].LabelOffset;
            PointF label3Offset = labelThumbnailImageList[2].LabelOffset;

            section = CreateCanvasSection(labelThumbnailImageList[0]);
            sectionList.Add(section);

            section = CreateCanvasSection(labelThumbnailImageList[1]);

            // Example: two 100x60 labels give an overlap of 45x27, and the width then becomes
            // 100-45=55, how far the second label sticks out past the first's left edge.
            size = GetLabelOverlap(label1Rectangle.Size, label2Rectangle.Size, 0.45f);
            size.Width = label2Rectangle.Width - size.Width;

            // The second label's left sits 55 left of the first's and its top 27 above the first's
            // bottom, so they share a 45x27 corner; the offset terms again convert label position
            // to bitmap position.
            location.X = label1Rectangle.Left - size.Width - label2Offset.X;
            location.Y = label1Rectangle.Bottom - size.Height - label2Offset.Y;
            section.Offset(location);
            sectionList.Add(section);

            section = CreateCanvasSection(labelThumbnailImageList[2]);

            size = GetLabelOverlap(label1Rectangle.Size, label3Rectangle.Size, 0.45f);
            // Width is left as the raw overlap here, so the third label starts 45 inside the first
            // label's right edge.
            location.X = label1Rectangle.Right - size.Width - label3Offset.X;
            location.Y = label1Rectangle.Bottom - size.Height - label3Offset.Y;
            section.Offset(location);
            sectionList.Add(section);

            // Scale to canvasSize
            sectionList.ScaleToCanvas(canvasSize, true);

            return sectionList;
        }

        /// <summary>
        /// Overlap is a share of the smaller label in each dimension, so a small label is never
        /// covered by more than that share of its own size.
        /// </summary>
        private static SizeF GetLabelOverlap(SizeF label1Size, SizeF label2Size, float overlapPercentage)
        {
            SizeF result = new SizeF();
            result.Width = Math.Min(label1Size.Width, label2Size.Width) * overlapPercentage;
            result.Height = Math.Min(label1Size.Height, label2Size.Height) * overlapPercentage;
            return result;
        }

        /// <summary>
        /// The section copies the image's rectangles but shares its Bitmap object, so disposing the
        /// image list also invalidates the section's bitmap.
        /// </summary>
        public static LabelThumbnailCanvasSection CreateCanvasSection(LabelThumbnailImage image)
        {
            return new LabelThumbnailCanvasSection(image.Bounds, image.LabelBounds, image.ThumbnailImage);
        }

        /// <summary>
        /// Draws a document icon in the upper-right corner of the canvas, marked with the number of label formats not shown.
        /// </summary>
        public static void DrawExtraLabelFormatsDocumentIcon(Graphics graphics, SizeF canvasSize, PointF canvasMargin, int numberOfExtraLabelFormats)
        {
            // A missing resource yields null, and then no icon or count is drawn.
            using (Image documentImage = CreateImage("Seagull.Library.LabelThumbnail.Images.Document.png"))
            {
                if (documentImage != null)
                {
                    // Places the icon at its native pixel size in the upper-right corner, inset by
                    // the same margin as the labels.
                    RectangleF renderRectangle = new RectangleF(canvasSize.Width - documentImage.Width - canvasMargin.X, canvasMargin.Y, documentImage.Width, documentImage.Height);
                    RectangleF sourceRectanglge = new RectangleF(0, 0, documentImage.Width, documentImage.Height);

                    graphics.DrawImage(documentImage, renderRectangle, sourceRectanglge, GraphicsUnit.Pixel);

                    // Counts under ten are drawn as "+N" from 22 pixels into the icon; larger
                    // counts show only "+", drawn from 30 pixels in.
                    using (Brush dimBrush = new SolidBrush(Color.DarkBlue))
                    using (Font repeatFont = new Font("Microsoft Sans Serif", 24, FontStyle.Regular))
                        if (numberOfExtraLabelFormats < 10)
                            graphics.DrawString('+' + numberOfExtraLabelFormats.ToString(), repeatFont, dimBrush, renderRectangle.X + 22, renderRectangle.Y + 4);
                        else
                            graphics.DrawString("+", repeatFont, dimBrush, renderRectangle.X + 30, renderRectangle.Y + 4);
                }
            }
        }

        /// <summary>
        /// Returns null when the named manifest resource is not in this assembly.
        /// </summary>
        public static Image CreateImage(string imageResourceReference)
        {
            Assembly thisAssembly = typeof(Seagull.Drawing.Imaging.Internal.LabelThumbnailCanvas).Assembly;
            using (Stream s = thisAssembly.GetManifestResourceStream(imageResourceReference))
            {
                if (s != null)
                {
                    using (Image streamImage = new Bitmap(s))
                    {
                        // Copies the pixels into a new bitmap, since a GDI+ bitmap read from a
                        // stream needs that stream open for its lifetime and the stream is closed
                        // on return.
                        Image returnImage = new Bitmap(streamImage);
                        return returnImage;
                    }
                }
            }

            return null;
        }

    }


    /// <summary>
    /// A list of label thumbnail canvas objects.
    /// </summary>
    internal class LabelThumbnailCanvasSectionList : System.Collections.Generic.List<LabelThumbnailCanvasSection>
    {

        /// <summary>
        /// Returns a rectangle that encompasses all label thumbnail canvas sections in the collection.
        /// </summary>
        public RectangleF UnionBounds()
        {
            // An empty list returns RectangleF.Empty.
            RectangleF unionRect = RectangleF.Empty;
            
            if( this.Count > 0 )
            {
                // Seeded with the first rectangle, not Empty, because a union with Empty would
                // stretch the result to include the origin.
                unionRect = this[0].SectionBounds;
                foreach (LabelThumbnailCanvasSection canvasSection in this )
                {
                    unionRect = RectangleF.Union(unionRect, canvasSection.SectionBounds);
                }
            }

            return unionRect;
        }

        /// <summary>
        /// Returns a rectangle that encompasses all the labels in the collection.
        /// </summary>
        public RectangleF UnionLabelBounds()
        {
            RectangleF unionRect = RectangleF.Empty;

            if (this.Count > 0)
            {
                // Seeded from the first label for the same reason as UnionBounds; the loop's first
                // pass just unions that rectangle with itself.
                unionRect = this[0].LabelBounds;
                foreach (LabelThumbnailCanvasSection canvasSection in this)
                {
                    unionRect = RectangleF.Union(unionRect, canvasSection.LabelBounds);
                }
            }

            return unionRect;
        }

        /// <summary>
        /// Center the canvas sections on the canvas.
        /// </summary>
        public void CenterOnCanvas(SizeF canvasSize)
        {
            if( this.Count > 0)
            {
                RectangleF unionLabelBounds = this.UnionLabelBounds();

                // Example: labels spanning (40,10) to (140,60) on a 190x95 canvas give
                // (190-100)/2-40 = 5 and (95-50)/2-10 = 12.5, moving the union to (45,22.5).
                PointF offset = new PointF((canvasSize.Width - unionLabelBounds.Width) / 2.0f, (canvasSize.Height - unionLabelBounds.Height) / 2.0f);

                offset.X -= unionLabelBounds.X;
                offset.Y -= unionLabelBounds.Y;

                foreach (LabelThumbnailCanvasSection canvasSection in this)
                {
                    // Every section shifts by the same amount, so their relative layout is
                    // preserved.
                    canvasSection.Offset(offset);
                }
            }
        }

        /// <summary>
        /// Scale the elements in the collection such that the labels fill the canvas.
        /// </summary>
        public void ScaleToCanvas(SizeF canvasSize, bool uniform)
        {
            // Scales about the origin, so positions grow or shrink along with sizes;
            // CenterOnCanvas has to run afterwards to recentre the result.
            RectangleF unionLabelBounds = this.UnionLabelBounds();
            SizeF scale = new SizeF();

            scale.Width = canvasSize.Width / unionLabelBounds.Width;
            scale.Height = canvasSize.Height / unionLabelBounds.Height;

            if( uniform )
            {
                // The smaller ratio makes the whole label union fit; example: a 380x190 union in a
                // 190x95 canvas gives 0.5 on both axes, while 380x95 gives 0.5 and 1.0, so 0.5 is
                // used.
                float resultingScale = Math.Min(scale.Width, scale.Height);
                scale.Width = resultingScale;
                scale.Height = resultingScale;
            }

            foreach (LabelThumbnailCanvasSection canvasSection in this)
            {
                canvasSection.Scale(scale);
            }
        }
    }
}
