using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Maestro.Application.Properties;
using Maestro.Library.Collections;

namespace Maestro.Application.Drawing
{
    #region Class ImageManager

    /// <summary>
    /// This class loads all the imagery for the application and packages them into image lists.
    /// Enumerations allow the application to select the proper index to quickly index into any
    /// of the image lists based on information queried from objects and/or events.
    /// </summary>
    public sealed partial class ImageManager
    {
        #region Nested Class Images

        /// <summary>
        /// This class encapsulates the enumeration for the indexes for the images.
        /// </summary>
        public class Images
        {
            /// <summary>
            /// Each value is a position in the shared lists, so it must match the order of the
            /// AddIcon calls in the constructor. Inserting or reordering an icon there shifts every
            /// later value.
            /// </summary>
            public const Int32 Network = 0;
            public const Int32 Computer = 1;
            public const Int32 Printer = 2;
            public const Int32 Job = 3;
            public const Int32 PrinterReady = 4;
            public const Int32 PrinterWarning = 5;
            public const Int32 PrinterError = 6;
            public const Int32 Search = 7;
            public const Int32 AddPrinter = 8;
            public const Int32 Events = 9;
            public const Int32 Hardware = 10;
            public const Int32 Inventory = 11;
            public const Int32 Media = 12;
            public const Int32 Pigment = 13;
            public const Int32 Statistics = 14;
            public const Int32 Error = 15;
            public const Int32 Warning = 16;
            public const Int32 Information = 17;
            public const Int32 Question = 18;
            public const Int32 Tools = 19;
            public const Int32 UserElevated = 20;
            public const Int32 UserRestricted = 21;
            public const Int32 ManageComputer = 22;
            public const Int32 RemoteDesktop = 23;
            public const Int32 Refresh = 24;
            public const Int32 PrintersFolder = 25;
            public const Int32 Delete = 26;
            public const Int32 Help = 27;
            public const Int32 Rename = 28;
            public const Int32 Allow = 29;
            public const Int32 Deny = 30;
            public const Int32 Plus = 31;
            public const Int32 Minus = 32;
            public const Int32 Remove = 33;
            public const Int32 JobCompleted = 34;
        }

        #endregion

        private const UInt32 SHGFI_ICON = 0x100;
        private const UInt32 SHGFI_LARGEICON = 0x0; // Large icon
        private const UInt32 SHGFI_SMALLICON = 0x1; // Small icon
        private const UInt32 SHGFI_USEFILEATTRIBUTES = 0x10;
        private const UInt32 FILE_ATTRIBUTE_NORMAL = 0x80;

        #region Structure SHFILEINFO

        public struct SHFILEINFO
        {
            public IntPtr   hIcon;
            public IntPtr   iIcon;
            public UInt32   dwAttributes;
            
            /// <summary>
            /// Fixed-length buffers and field order follow the native SHFILEINFO layout;
            /// Marshal.SizeOf on this struct is passed as the buffer size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
            public String   szDisplayName;
            
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
            public String   szTypeName;
        };

        #endregion

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo( string pszPath, UInt32 dwFileAttributes, ref SHFILEINFO psfi, UInt32 cbSizeFileInfo, UInt32 uFlags );

        [DllImport("User32.dll")]
        public static extern int DestroyIcon( IntPtr hIcon );

        /// <summary>
        /// Created by the type initializer on first use of any static member, so every icon below
        /// is loaded then, once, on whichever thread touches the class first.
        /// </summary>
        private static readonly ImageManager instance = new ImageManager();
        private ImageList   _largeImageList;
        private ImageList   _smallImageList;

        private List<Icon>  _icons = new List<Icon>();
        private List<Icon>  _largeIcons = new List<Icon>();
        private List<Icon>  _smallIcons = new List<Icon>();
        private List<Image> _menuImages = new List<Image>();

        /// <summary>
        /// Case-insensitive, so ".PDF" and ".pdf" share one entry and one icon.
        /// </summary>
        private Dictionary<String, int> _extensions = new Dictionary<string,int>( StringComparer.InvariantCultureIgnoreCase );

        #region Constructor

        private ImageManager()
        {
            _largeImageList = new ImageList();
            // new Icon(icon, size) takes the image in the icon file closest to these sizes, so
            // each resource yields one 32x32 and one 16x16 entry.
            _largeImageList.ImageSize = new Size( 32, 32 );

            _smallImageList = new ImageList();
            _smallImageList.ImageSize = new Size( 16, 16 );

            AddIcon( Resources.ServersIcon );
            AddIcon( Resources.ComputerIcon );
            AddIcon( Resources.PrintersIcon );
            AddIcon( Resources.JobIcon );

            AddIcon( Resources.PrinterReadyIcon );
            AddIcon( Resources.PrinterWarningIcon );
            AddIcon( Resources.PrinterErrorIcon );

            AddIcon( Resources.SearchIcon );
            AddIcon( Resources.AddPrinterIcon );
            AddIcon( Resources.EventsIcon );
            AddIcon( Resources.HardwareIcon );
            AddIcon( Resources.InventoryIcon );
            AddIcon( Resources.MediaIcon );
            AddIcon( Resources.PigmentIcon );
            AddIcon( Resources.StatisticsIcon );

            AddIcon( Resources.ErrorIcon );
            AddIcon( Resources.WarningIcon );
            AddIcon( Resources.InformationIcon );
            AddIcon( Resources.QuestionIcon );

            AddIcon( Resources.ToolsIcon );
            AddIcon( Resources.UserElevatedIcon );
            AddIcon( Resources.UserRestrictedIcon );
            AddIcon( Resources.ManageComputerIcon );
            AddIcon( Resources.RemoteDesktopIcon );

            AddIcon( Resources.RefreshIcon );
            AddIcon( Resources.PrintersFolderIcon );
            AddIcon( Resources.DeleteIcon );
            AddIcon( Resources.HelpIcon );
            AddIcon( Resources.RenameIcon );
            AddIcon( Resources.AllowIcon );
            AddIcon( Resources.DenyIcon );
            AddIcon( Resources.PlusIcon );
            AddIcon( Resources.MinusIcon );
            AddIcon( Resources.RemoveIcon );
            AddIcon( Resources.JobCompletedIcon );           
        }

        /// <summary>
        /// Keeps the resource icon itself in _icons and derives the small and large copies from it.
        /// </summary>
        private void AddIcon( Icon icon )
        {
            _icons.Add( icon );
            // Argument order is small then large, matching the overload below.
            AddIcon( new Icon( icon, _smallImageList.ImageSize ),
                     new Icon( icon, _largeImageList.ImageSize ) );
        }

        /// <summary>
        /// Every list and both image lists grow by exactly one here, so one index addresses the
        /// same picture everywhere. Callers add to _icons themselves, before calling this.
        /// </summary>
        private void AddIcon( Icon smallIcon, Icon largeIcon )
        {
            _largeIcons.Add( largeIcon );
            _smallIcons.Add( smallIcon );
            // Placeholder that keeps _menuImages aligned; GetMenuImage fills it on first request.
            _menuImages.Add( null );
            _largeImageList.Images.Add( largeIcon );
            _smallImageList.Images.Add( smallIcon );
        }

        /// <summary>
        /// Returns defaultIndex when any step throws, for example when the shell gives back no icon
        /// handle and Icon.FromHandle rejects it.
        /// </summary>
        private int AddIcon( System.String fileExtension, int defaultIndex )
        {
            int index = defaultIndex;

            try
            {
                UInt32 flags = SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES;
                // The same struct is reused for the large-icon call; only hIcon is read from it.
                SHFILEINFO shInfo = new SHFILEINFO();
                SHGetFileInfo( fileExtension, FILE_ATTRIBUTE_NORMAL, ref shInfo, (UInt32) Marshal.SizeOf( shInfo ), flags );

                // Cloning the shared icon from the OS keeps its alpha information. The clone takes
                // the unmanaged resources from the icon, so we destroy that legacy icon.
                Icon smallIcon = (Icon) Icon.FromHandle( shInfo.hIcon ).Clone();
                DestroyIcon( shInfo.hIcon );
                
                flags = SHGFI_ICON | SHGFI_LARGEICON | SHGFI_USEFILEATTRIBUTES;
                SHGetFileInfo( fileExtension, FILE_ATTRIBUTE_NORMAL, ref shInfo, (UInt32) Marshal.SizeOf( shInfo ), flags );
                Icon largeIcon = (Icon) Icon.FromHandle( shInfo.hIcon ).Clone();
                DestroyIcon( shInfo.hIcon );

                // Must come before the count is read below, so Count - 1 is the new icon's index.
                _icons.Add( largeIcon );
                AddIcon( smallIcon, largeIcon );
                index = _icons.Count - 1;
            }
            catch ( Exception ex )
            {
                if ( TraceControl.TraceLevelSwitch.TraceError )
                {
                    System.Diagnostics.Trace.TraceError( "ImageManager.AddIcon  Exception message: {0}\n", ex.Message );
                }
            }

            // Runs on failure too, so an extension that failed once maps to defaultIndex from then
            // on and is never looked up again.
            _extensions[ fileExtension ] = index;
            return index;
        }

        #endregion

        #region Accessors

        public static ImageList LargeImageList
        {
            get { return instance._largeImageList; }
        }

        public static ImageList SmallImageList
        {
            get { return instance._smallImageList; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method provides direct access to an icon for any given index. GetIconIndex
        /// can be used to create a new icon in this collection for a specific file type.
        /// </summary>
        public static Icon GetIcon( int iconIndex )
        {
            return instance._icons[ iconIndex ];
        }

        public static Icon GetLargeIcon( int iconIndex )
        {
            return instance._largeIcons[ iconIndex ];
        }

        /// <summary>
        /// This method provides direct access to a small icon for any given index. GetIconIndex
        /// can be used to create new icons in this collection for a specific file type.
        /// </summary>
        public static Icon GetSmallIcon( int iconIndex )
        {
            return instance._smallIcons[ iconIndex ];
        }

        /// <summary>
        /// This method provides direct access to a small icon in a bitmap format, ready to
        /// use in a menu. The bitmap is cached internally once created to avoid the costly
        /// icon-to-bitmap conversion repeatedly. GetIconIndex can be used to create new
        /// icons and menu bitmaps in this instance for a specific file type.
        /// </summary>
        public static Image GetMenuImage( int iconIndex )
        {
            // The bitmap is built once per index and then shared by all callers.
            if ( instance._menuImages[ iconIndex ] == null )
            {
                Icon icon = GetSmallIcon( iconIndex );
                instance._menuImages[ iconIndex ] = icon.ToBitmap();
            }

            return instance._menuImages[ iconIndex ];
        }

        /// <summary>
        /// Typically this method is provided with the extension to a file, but in reality
        /// any Windows-based file name can be provided. If the icon for the file type is
        /// not currently in the icon collection, one is obtained for it from Windows and
        /// added.
        /// 
        /// Normally, Windows restricts access to shared icons - the whole process of "sharing"
        /// would be defeated if applications could access the icons directly for manipulation.
        /// Therefore, we must CLONE the Icon object obtained from the window system via a
        /// call to Icon.FromHandle(). This event moves the unmanaged resources from the
        /// system-stored icon to our in-memory copy. This is the typical practice in Windows
        /// programming when accessing a shared icon. This action is critical if we are to
        /// make the icon active or the meta-properties on the icon cease to work (for example,
        /// we can't dispose of the source icon after the clone method is called).
        /// 
        /// Finally, because we have cloned the icon, we must destroy (DestroyIcon ()) the
        /// "unmanaged" shared icon otherwise it is never released and becomes a memory leak.
        /// 
        /// The index of the icon new in the icon collection is returned. This allows the
        /// caller to save the index for faster lookup on future accesses rather than continue
        /// having to plow through the icon collection later.
        /// </summary>
        public static int GetIconIndex( System.String fileExtension, int defaultIndex, out bool existed )
        {
            int index;

            // Lookup and insertion happen under one lock, so two threads asking for the same new
            // extension add only one icon. This relies on every caller going through this method.
            lock ( instance._icons )
            {
                existed = instance._extensions.TryGetValue( fileExtension, out index );

                if ( existed == false )
                {
                    index = instance.AddIcon( fileExtension, defaultIndex );
                }
            }

            return index;
        }

        #endregion
    }

    #endregion
}
