// Namespaces that the console's files import and take nothing from (their classes belong to other
// programs of the product).
namespace Maestro.Library.Networking.Configuration
{
}

namespace Maestro.Library.Support
{
}

namespace Maestro.Library.Collections
{
}

namespace Maestro.Library.Communications
{
}

namespace Maestro.Library.Drivers
{
}

namespace Maestro.Library.Hardware
{
}

namespace Maestro.Library.Application
{
}

namespace Maestro.Library.Config
{
}

namespace Maestro.Application.ApplicationCommon
{
}

namespace Maestro.Application.Printing
{
}

namespace Maestro.Application.JobQueue
{
}

namespace Maestro.Application.Documents
{
}

namespace Seagull.BtSystem.Error
{
}

namespace Maestro.Library.Sql
{
}
