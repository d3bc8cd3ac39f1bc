using System;
using System.Windows.Forms;
using Maestro.Library.Properties;

namespace Maestro.Application.Controls
{
    internal class WhidbeyToolStripRenderer : ToolStripProfessionalRenderer
    {

        /// <summary>
        /// Basic constructor for WhidbeyToolStripRenderer
        /// Sets ColorTable usage to System colors in Vista.
        /// </summary>
        public WhidbeyToolStripRenderer() : base(new WhidbeyColorTable()) 
        {
            // Major version 6 and above is Vista or later, where the system colors replace the
            // custom table's colors.
            if (System.Environment.OSVersion.Version.Major>=6)
            {
                ColorTable.UseSystemColors = true;
            }
        }
    }
} //namespace
