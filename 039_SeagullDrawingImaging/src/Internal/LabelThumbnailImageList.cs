/*
 * Renders label format files into LabelThumbnailImage objects, up to a set limit, and owns them
 * until it is disposed. Each file is rendered on the key colour, which is then made transparent.
 * Files that fail either step are dropped, and an exception anywhere in the loop ends it while
 * keeping the images gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using Seagull.BarTender.Print;

namespace Seagull.Drawing.Imaging.Internal
{
    /// <summary>
    /// A list of LabelThumbnailImage. The list should be disposed of when completed.
    /// </summary>
    internal class LabelThumbnailImageList : List<LabelThumbnailImage>, IDisposable
    {
        /// <summary>
        /// Guards Dispose so repeated calls, such as an explicit Dispose inside a using block, do
        /// not dispose the items twice.
        /// </summary>
        private bool _disposed = false;

        public LabelThumbnailImageList(StringCollection labelFormatFilenameList, int maxImages, SizeF imageCreateSize, bool makeTransparent, Color transparentColor)
        {
            try
            {
                int imagesCreated = 0;
                foreach (string labelFormatFilename in labelFormatFilenameList)
                {
                    // Only successful images are counted, so failed files do not use up the limit.
                    if (imagesCreated >= maxImages)
                        break;

                    // The key colour is also the render background, so label bounds are measured
                    // against it and MakeTransparent later removes exactly that backdrop.
                    LabelThumbnailImage labelThumbnailImage = new LabelThumbnailImage(labelFormatFilename, transparentColor, imageCreateSize);

                    if (labelThumbnailImage.ThumbnailImage != null)
                    {
                        if (makeTransparent)
                        {
                            try
                            {
                                labelThumbnailImage.MakeTransparent(transparentColor);
                            }
                            catch
                            {
                                // An image whose transparency step threw is released here and left
                                // out of the list.
                                labelThumbnailImage.Dispose();
                                labelThumbnailImage = null;
                            }
                        }

                        if (labelThumbnailImage != null)
                        {
                            Add(labelThumbnailImage);
                            imagesCreated++;
                        }
                    }
                }
            }
            catch // If an exception occurs, keep the images created so far
            {
            }


        }

        private void DisposeImageList()
        {
            foreach (LabelThumbnailImage labelThumbnailImage in this)
            {
                labelThumbnailImage.Dispose();
            }
        }


        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The items are disposed but not removed, so after this the list still holds
                    // entries whose bitmaps are null.
                    DisposeImageList();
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
