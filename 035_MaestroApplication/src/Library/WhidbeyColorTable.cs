using System.Windows.Forms;

namespace Maestro.Library.Properties
{
    /// <summary>
    /// The menus' and tool strips' colours: the professional renderer's own.
    /// </summary>
    public class WhidbeyColorTable : ProfessionalColorTable
    {
    }
}
