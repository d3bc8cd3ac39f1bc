// This part imports these namespaces although it takes nothing from them; one internal type keeps each present.
namespace Seagull.BtSystem.BtDataAccess { internal static class NamespaceAnchor { } }
namespace Seagull.BtSystem.Reprint.Support { internal static class NamespaceAnchor { } }
namespace Seagull.BtSystem.Utilities { internal static class NamespaceAnchor { } }
namespace Seagull.Reprint.Support.Embedables { internal static class NamespaceAnchor { } }
namespace Seagull.Reprint.Support.Reports { internal static class NamespaceAnchor { } }
