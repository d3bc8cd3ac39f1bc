/*
 * Declares a callback that receives the culture to apply.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BatchMaker
{
  public delegate void DelegateCulture(System.Globalization.CultureInfo culture);
}
