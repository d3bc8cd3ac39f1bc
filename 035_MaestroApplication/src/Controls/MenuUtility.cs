#region Using Directives

using System.Windows.Forms;

#endregion

namespace Maestro.Application.Controls
{
	/// <summary>
	/// Helper routines for menu operations.
	/// </summary>
	public static class MenuUtility
	{
		/// <summary>
		/// Updates separator visibility based on the visibility of surrounding items in the toolstrip.
		/// </summary>
		public static void UpdateSeparatorVisibility(this ToolStrip menuStrip)
		{
			UpdateSeparatorVisibility(menuStrip.Items);
		}

		/// <summary>
		/// Updates separator visibility based on the visibility of surrounding items in the toolstrip dropdown.
		/// </summary>
		public static void UpdateSeparatorVisibility(ToolStripDropDownItem menuStrip)
		{
			UpdateSeparatorVisibility(menuStrip.DropDownItems);
		}

		/// <summary>
		/// A separator stays available only if an available item comes after the previous
		/// separator. This removes leading and doubled separators. The last kept separator is
		/// hidden when nothing available follows it. Submenus are handled recursively.
		/// </summary>
		private static void UpdateSeparatorVisibility(ToolStripItemCollection items)
		{
			bool first = true;
			ToolStripItem previousSeparator = null;

			foreach (ToolStripItem item in items)
			{
				if (item is ToolStripSeparator)
				{
					// first is true while no available item has appeared since the start or since
					// the last separator.
					item.Available = !first;

					if (item.Available) previousSeparator = item;

					first = true;
				}
				else
				{
					if (item.Available)
					{
						first = false;
						if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0)
						UpdateSeparatorVisibility(((ToolStripMenuItem)item).DropDownItems);
					}
				}
			}

			if (previousSeparator != null)
			{
				previousSeparator.Visible = !first;
			}
		}



		/// <summary>
		/// Updates submenu visibility based on the visibility of the submenu items in the toolstrip dropdown.
		/// This method works on all levels.
		/// </summary>
		public static void UpdateSubMenuVisibility(this ToolStrip menuStrip)
		{
			UpdateSubMenuVisibility(menuStrip.Items);
		}

		/// <summary>
		/// Updates submenu visibility based on the visibility of the submenu items in the toolstrip dropdown.
		/// This method works on all levels.
		/// </summary>
		public static void UpdateSubMenuVisibility(ToolStripDropDownItem menuStrip)
		{
			UpdateSubMenuVisibility(menuStrip.DropDown.Items);
		}

		/// <summary>
		/// Returns true if any non-separator item at this level stays available. A submenu with no
		/// available children becomes unavailable itself.
		/// </summary>
		private static bool UpdateSubMenuVisibility(ToolStripItemCollection items)
		{
			bool result = false;

			foreach (ToolStripItem item in items)
			{
				if (!(item is ToolStripSeparator))
				{
					if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0 && item.Available)
					item.Available = UpdateSubMenuVisibility(((ToolStripMenuItem)item).DropDownItems);

					if (item.Available) result = true;
				}
			}

			return result;
		}
	}
}
