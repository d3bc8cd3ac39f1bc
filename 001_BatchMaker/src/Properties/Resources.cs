using System.Globalization;
using System.Resources;

namespace BatchMaker.Properties
{
  /// <summary>
  /// The strings of Resources.resx.
  /// </summary>
  internal static class Resources
  {
    private static ResourceManager resourceMan = new ResourceManager("BatchMaker.Properties.Resources", typeof(Resources).Assembly);

    internal static CultureInfo Culture { get; set; }

    internal static string IdsPrintingDataPleaseWait
    {
      get { return resourceMan.GetString("IdsPrintingDataPleaseWait", Culture); }
    }

    internal static string IdsLoadingFormatData
    {
      get { return resourceMan.GetString("IdsLoadingFormatData", Culture); }
    }

    internal static string IdsLoadingDataPleaseWait
    {
      get { return resourceMan.GetString("IdsLoadingDataPleaseWait", Culture); }
    }
  }
}
