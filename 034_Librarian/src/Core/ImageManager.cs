using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Seagull.Librarian.Core.Drawing;
using LibrarianImages = global::Librarian.Properties.Resources;

namespace Seagull.Librarian.Core
{
    public enum NodeImages
    {
        Folder = 0
    }

    /// <summary>
    /// The vault's icons by index: 0 folder, 1 selected folder, 2 deleted folder, 3 deleted and
    /// selected folder, 4 file, 5 stored (not checked out) mark, 7 checked-out mark.
    /// </summary>
    public static class ImageManager
    {
        const int FileIcon = 4;
        static readonly Dictionary<int, Icon> s_icons = new Dictionary<int, Icon>();
        static readonly HashSet<int> s_handedOut = new HashSet<int>();

        public static Icon GetIcon(int index)
        {
            lock (s_icons)
            {
                Icon icon;
                if (!s_icons.TryGetValue(index, out icon))
                    s_icons[index] = icon = Create(index);
                return icon;
            }
        }

        public static Icon GetSmallIcon(int index)
        {
            return GetIcon(index);
        }

        /// <summary>
        /// Every extension shows the file icon. excluded is true once that index has been handed
        /// out, so its variants are registered only once.
        /// </summary>
        public static int GetIconIndex(string extension, int defaultIndex, out bool excluded)
        {
            lock (s_handedOut)
            {
                excluded = !s_handedOut.Add(defaultIndex);
            }
            return defaultIndex;
        }

        static Icon Create(int index)
        {
            switch (index)
            {
                case 0:
                case 1:
                    return FromBitmap(LibrarianImages.Folders);
                case 2:
                case 3:
                    return ImageUtility.CreateDimmedIcon(FromBitmap(LibrarianImages.Folders));
                case 5:
                    return FromBitmap(LibrarianImages.CheckIn);
                case 7:
                    return FromBitmap(LibrarianImages.CheckOut);
                default:
                    return FromBitmap(LibrarianImages.Files);
            }
        }

        static Icon FromBitmap(Image image)
        {
            using (Bitmap bitmap = new Bitmap(image, 16, 16))
                return Icon.FromHandle(bitmap.GetHicon());
        }
    }
}

namespace Seagull.Librarian.Core.Drawing
{
    public static class ImageUtility
    {
        /// <summary>
        /// The base icon with the overlay drawn over it.
        /// </summary>
        public static Icon CombineIcons(Icon overlay, Icon baseIcon)
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawIcon(baseIcon, new Rectangle(0, 0, 16, 16));
                    graphics.DrawIcon(overlay, new Rectangle(0, 0, 16, 16));
                }
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }

        /// <summary>
        /// The icon at half opacity.
        /// </summary>
        public static Icon CreateDimmedIcon(Icon icon)
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Bitmap source = icon.ToBitmap())
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = 0.5f });
                    graphics.DrawImage(source, new Rectangle(0, 0, 16, 16), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                }
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
