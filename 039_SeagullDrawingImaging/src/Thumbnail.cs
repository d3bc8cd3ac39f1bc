namespace Seagull.Drawing.Imaging
{
    using Seagull.Drawing.Imaging.Internal;
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;

    /// <summary>Creates a picture that represents a list of label formats or a job file.</summary>
    public class Thumbnail
    {
        /// <summary>Creates a picture from the list of label format or xml script documents specified in the file parameter.</summary>
        /// <param name="filename">Label format or xml script filename to create thumbnaid image from.</param>
        /// <param name="fileType">Type of file specified in filename argument.</param>
        /// <param name="backgroundColor">Color of the thumbnail image's background.</param>
        /// <param name="size">The desired size of the thumbnail image.</param>
        /// <returns>
        ///     <para>Thumbnail image. null if the thumbnail cannot be created.</para>
        /// </returns>
        public static Image Create(string filename, FileType fileType, Color backgroundColor, Size size)
        {
            Image returnValue = null;
            switch (fileType)
            {
                case FileType.BTW:
                    returnValue = CreateThumbnailImageFromBtw(filename, backgroundColor, size);
                    break;
                case FileType.XmlScript:
                case FileType.BarTenderBatch:   // For backwards compatibility, treat BarTender Batch files like XmlScript.
                    returnValue = CreateThumbnailImageFromXmlScript(filename, backgroundColor, size);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// An empty list returns null without calling the canvas code.
        /// </summary>
        public static Image Create(StringCollection labelFormatFileList, Color backgroundColor, Size size)
        {
            if ( 0 != labelFormatFileList.Count )
                return LabelThumbnailCanvas.Create(labelFormatFileList, backgroundColor, size);
            else
                return null;
        }

        /// <summary>
        /// Creates xml markup with an embedded thumbnail tag.
        /// </summary>
        /// <param name="image">The image to base the xml thumbnail tag on.</param>
        public static string CreateXmlThumbnailTag(Image image)
        {
            StringBuilder thumbnailTag = new StringBuilder();

            // A null image gives an empty string, not an empty tag.
            if (image != null)
            {
                // Single quotes are used for the attribute because the base64 alphabet contains
                // none, and XmlScriptParser reads this attribute and removes this same prefix.
                thumbnailTag.Append("<Thumbnail src='data:image/png;base64,");
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    byte[] imageAsArray = ms.ToArray();
                    thumbnailTag.Append(Convert.ToBase64String(imageAsArray));
                }
                thumbnailTag.Append("' />");
            }

            return thumbnailTag.ToString();
        }

        #region Private Methods

        private static Image CreateThumbnailImageFromXmlScript(string xmlScriptFilename, Color backgroundColor, Size size)
        {
            Image returnValue = null;

            // Get the filenames of the label formats specified in the xml script
            XmlScriptParser xmlScriptParser = new XmlScriptParser(xmlScriptFilename);
            // A stored preview takes priority; the label files are only rendered when the script
            // has no Thumbnail tag.
            if (xmlScriptParser.HasThumbnailImageTag)
            {
                try
                {
                    // Decode the image from the text encoded string
                    byte[] imageAsArray = Convert.FromBase64String(xmlScriptParser.ThumbnailImagesBase64[0]);
                    using (MemoryStream memStream = new MemoryStream(imageAsArray))
                    using (Image streamImage = Image.FromStream(memStream))
                        returnValue = new Bitmap(streamImage);
                }
                catch
                {
                    returnValue = null;
                }
            }
            else
            {
                StringCollection labelFormatFileList = xmlScriptParser.LabelFormatFileList;

                // Create a thumbnail of the label formats
                if (0 != labelFormatFileList.Count)
                    returnValue = LabelThumbnailCanvas.Create(labelFormatFileList, backgroundColor, size);
            }

            return returnValue;
        }

        private static Image CreateThumbnailImageFromBtw(string labelFilename, Color backgroundColor, Size size)
        {
            Image returnValue = LabelThumbnailCanvas.Create(labelFilename, backgroundColor, size);
            return returnValue;
        }

        #endregion

        #region Nested Types
        /// <summary>
        /// The known file types.
        /// </summary>
        public enum FileType
        {
            /// <summary>
            /// BarTender Label Format
            /// </summary>
            BTW,
            /// <summary>
            /// BarTender Xml script
            /// </summary>
            XmlScript,
            /// <summary>
            /// BarTender Generator Batch Definition file
            /// </summary>
            BarTenderBatch
        }

        #endregion
    }
}
