// Stands in for the LEADTOOLS core (namespace Leadtools): the unlock call and the page image that a
// TWAIN page event carries.
using System;
using System.Drawing;

namespace Leadtools
{
    [Flags]
    public enum RasterSupportType
    {
        Twain = 1,
        TwainLegacy = 2,
        Wia = 4
    }

    public static class RasterSupport
    {
        /// <summary>
        /// The stand-in has no locked features, so the key is not checked.
        /// </summary>
        public static void Unlock(RasterSupportType type, string key)
        {
        }
    }

    public class RasterImage
    {
        private readonly Bitmap _bitmap;

        internal RasterImage(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public IntPtr ToHBitmap()
        {
            return _bitmap.GetHbitmap();
        }
    }
}
