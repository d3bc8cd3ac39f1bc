using System.Drawing;
using System.Resources;

namespace Seagull.BtSystem.Setup.Properties
{
    /// <summary>
    /// Strongly typed access to the images of the setup dialog (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Seagull.BtSystem.Setup.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Image Progress
        {
            get { return (Image)ResourceManager.GetObject("Progress"); }
        }
    }
}
