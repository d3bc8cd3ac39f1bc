// Namespaces that PeerDiscoveryService imports and takes nothing from (their classes belong to other
// programs of the product).
namespace Maestro.Library.CrossAppDomainMessages
{
}

namespace SystemInformation
{
}
