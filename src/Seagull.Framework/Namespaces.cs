// Programs import these namespaces although they call nothing in them; one internal type keeps
// each namespace present in this assembly so the imports resolve.
namespace Seagull.Framework.General
{
	internal static class NamespaceAnchor { }
}

namespace Seagull.Framework.MessageHandling
{
	internal static class NamespaceAnchor { }
}

namespace Seagull.Support
{
	internal static class NamespaceAnchor { }
}
