// The plug-ins import these namespaces although they take nothing from them; one internal type keeps each
// namespace present so the imports resolve.
namespace Seagull.DataViewer.About { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.AlertPlugin { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.Archive { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.BinarySupport { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.Log { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.MaestroSupport { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.Plugin { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.Preferences { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.Printing { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.ProductSupport { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.Reprint.Support { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.UI { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.UI.Layout { internal static class NamespaceAnchor { } }
