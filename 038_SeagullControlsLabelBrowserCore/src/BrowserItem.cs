/*
 * Represents one file in the label browser, exposing its name, image, image stretch and comment as
 * dependency properties for binding. The constructor fills these with the file type's default
 * image and a summary comment built from the description, modified date and size, and captures the
 * current dispatcher. ExecuteBackgroundWork asks the file type for a real comment and thumbnail,
 * caches them in worker fields under a lock, and then synchronously hands them to the captured
 * dispatcher to set the properties. The instance must therefore be created on the thread that owns
 * its dependency properties.
 */
namespace Seagull.Controls.LabelBrowser.Core
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Seagull.Library.Helpers;

    //*************************************************************************

    public class BrowserItem : DependencyObject
    {
        // Avalon Dependency Properties ------------------------------
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(String), typeof(BrowserItem), new UIPropertyMetadata(""));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(BitmapSource), typeof(BrowserItem), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ImageStretchProperty = DependencyProperty.Register("ImageStretch", typeof(Stretch), typeof(BrowserItem), new UIPropertyMetadata(Stretch.None));
        public static readonly DependencyProperty CommentProperty = DependencyProperty.Register("Comment", typeof(String), typeof(BrowserItem), new UIPropertyMetadata(""));

        // Member Variables ------------------------------------------
        private Boolean _imageInitialized = false;
        private Boolean _isPrintable = true;
        private Boolean _isOpenable = true;
        private Object _lock = new Object();
        private BitmapSource _workerThreadImageSource;
        private Stretch _workerThreadImageStretch;
        private String _workerThreadComment;
        private Dispatcher _uiDispatcher;

        //*********************************************************************
        // Constructor

        public BrowserItem(FileInfo fileInfo, IFileType fileType)
        {
            try
            {
                this.FileInfo = fileInfo;
                this.FileType = fileType;
                this.Name = this.FileInfo.Name;

                this.Image = this.FileType.DefaultImage;
                this.ImageStretch = Stretch.None;
                // GetDefaultLabelComment reads FileInfo and FileType, so both must be assigned
                // before this call.
                this.Comment = GetDefaultLabelComment(this);

                // The dispatcher of the constructing thread is stored so that background work can
                // later marshal property updates back onto it.
                _uiDispatcher = Dispatcher.CurrentDispatcher;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public FileInfo FileInfo { get; private set; }
        public String Comment
        {
            get { return (String)GetValue(CommentProperty); }
            set { SetValue(CommentProperty, value); }
        }
        public BitmapSource Image
        {
            get { return (BitmapSource)GetValue(ImageProperty); }
            set
            {
                SetValue(ImageProperty, value);

                // Asks the property system to re-evaluate Image right after the new value is set.
                InvalidateProperty(ImageProperty);
            }
        }
        public Stretch ImageStretch
        {
            get { return (Stretch)GetValue(ImageStretchProperty); }
            set { SetValue(ImageStretchProperty, value); }
        }
        public Boolean HasComment
        {
            // Any non-empty string counts, including the default size and date summary, so this is
            // usually true once the constructor has run.
            get { return !String.IsNullOrEmpty(this.Comment); }
        }
        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }

        }
        public IFileType FileType { get; set; }

        public Boolean IsPrintable
        {
            // The item is printable only when both the file type and this item allow it;
            // IsOpenable follows the same rule.
            get { return (FileType.IsPrintable && _isPrintable); }
        }
        public Boolean IsOpenable
        {
            get { return (FileType.IsOpenable && _isOpenable); }
        }

        //*********************************************************************

        public void ExecuteBackgroundWork()
        {
            GetAndCacheShellExtensionProperties(this);
        }

        private void GetAndCacheShellExtensionProperties(BrowserItem browserItem)
        {
            GetLabelCommentFromShellExtension(browserItem);
            GetLabelThumbnailFromShellExtension(browserItem);

            // Invoke blocks the calling thread until the UI thread has applied the cached values,
            // because dependency properties can only be set on their owning thread.
            _uiDispatcher.Invoke(DispatcherPriority.Normal, new DispatcherOperationCallback(SetShellExtensionPropertiesInUI), this);
        }

        private Object SetShellExtensionPropertiesInUI(Object browserItemIn)
        {
            BrowserItem browserItem = browserItemIn as BrowserItem;

            // A null thumbnail keeps the current image, usually the file type's default, while
            // stretch and comment are always copied.
            if (_workerThreadImageSource != null) browserItem.Image = _workerThreadImageSource;
            browserItem.ImageStretch = _workerThreadImageStretch;
            browserItem.Comment = _workerThreadComment;

            return null;
        }

        private void GetLabelCommentFromShellExtension(BrowserItem browserItem)
        {
            // Only update comment from shell extention,
            // if 1) we haven't already done it, and
            // 2) if we have a valid FileInfo.
            if ((_workerThreadComment == null) && (browserItem.FileInfo != null))
            {
                // The same lock guards the thumbnail step, so concurrent background calls on one
                // item do not fill the shared worker fields at the same time.
                lock (_lock)
                {
                    Exception exception = null;
                    _workerThreadComment = FileType.CreateComment(browserItem.FileInfo.FullName, out exception);
                    // An empty or null result falls back to the default summary. This means the
                    // cached comment is non-null afterwards, and the null check above skips the
                    // lookup on later calls.
                    if (String.IsNullOrEmpty(_workerThreadComment))
                    {
                        _workerThreadComment = GetDefaultLabelComment(browserItem);
                    }
                }
            }
        }
        private void GetLabelThumbnailFromShellExtension(BrowserItem browserItem)
        {
            // Only update thumbnail from shell extension,
            // if 1) we haven't already done it, and
            // 2) if we have a valid FileInfo.
            if ((!browserItem._imageInitialized) && (browserItem.FileInfo != null))
            {
                lock (_lock)
                {
                    Exception exception = null;
                    Boolean isScaled = true;
                    // The file type reports through isScaled whether the image is already sized;
                    // the exception it returns is not inspected.
                    _workerThreadImageSource = browserItem.FileType.CreateImage(browserItem.FileInfo.FullName, out isScaled, out exception);

                    if (_workerThreadImageSource != null)
                    {
                        try
                        {
                            // A frozen bitmap can be read from the UI thread; if freezing fails,
                            // the error is swallowed and the image is still used.
                            if (!isScaled) _workerThreadImageSource.Freeze();
                        }
                        catch { }
                        // For example, an already scaled thumbnail is shown at its own size with
                        // Stretch.None, while an unscaled image is fitted with Stretch.Uniform.
                        _workerThreadImageStretch = (isScaled ? Stretch.None : Stretch.Uniform);

                        // The flag is set only on success, so a call that returns a null image is
                        // retried the next time background work runs.
                        browserItem._imageInitialized = true;
                    }
                    else
                    {
                        _workerThreadImageStretch = Stretch.None;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the description, a blank line, the modified label with the short date and time,
        /// and then the size label with the formatted length. It returns an empty string if the
        /// description is empty or if any step throws, such as reading Length for a file that no
        /// longer exists.
        /// </summary>
        private String GetDefaultLabelComment(BrowserItem browserItem)
        {
            String defaultComment = String.Empty;

            try
            {
                FileSizeFormatProvider fileSizeFormatProvider = new FileSizeFormatProvider();
                // The custom "fs" format is resolved by FileSizeFormatProvider.
                String stringFileSize = String.Format(fileSizeFormatProvider, "{0:fs}", this.FileInfo.Length);

                if (!String.IsNullOrEmpty(browserItem.FileType.StringDescription))
                {
                    defaultComment =
                        browserItem.FileType.StringDescription + "\n\n" +
                        this.FileType.StringDateModified + " " + browserItem.FileInfo.LastWriteTime.ToShortDateString() + " " + browserItem.FileInfo.LastWriteTime.ToShortTimeString() + "\n" +
                        browserItem.FileType.StringFileSize + " " + stringFileSize;
                }
            }
            catch
            {
                defaultComment = String.Empty;
            }

            return defaultComment;
        }
    }
}
