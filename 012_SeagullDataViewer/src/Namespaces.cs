// This part imports these namespaces although it takes nothing from them; one internal type keeps each present.
namespace Seagull.BtSystem.Client.Support { internal static class NamespaceAnchor { } }
namespace Seagull.BtSystem.HelperCode { internal static class NamespaceAnchor { } }
namespace Seagull.BtSystem.PerformanceCounters { internal static class NamespaceAnchor { } }
namespace Seagull.BtSystem.SerializableEnums { internal static class NamespaceAnchor { } }
namespace Seagull.BtSystem.Strings { internal static class NamespaceAnchor { } }
namespace Seagull.DataViewer.BarTender.Reprint.View { internal static class NamespaceAnchor { } }
