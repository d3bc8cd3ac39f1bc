/*
 * Thin separator control built from two one-pixel panels, one dark and one white.
 */
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
	public partial class UCHorizontalSeparator : UserControl
	{
		public UCHorizontalSeparator()
		{
			InitializeComponent();
		}
	}
}
