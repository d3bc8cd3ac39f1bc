using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Wpf.Controls
{
	/// <summary>
	/// A button whose menu items (its content in markup) drop down below it when it is clicked.
	/// </summary>
	[ContentProperty("Items")]
	public class SplitButton : Button
	{
		public SplitButton()
		{
			this.ContextMenu = new ContextMenu();
		}

		public ItemCollection Items
		{
			get { return this.ContextMenu.Items; }
		}

		protected override void OnClick()
		{
			this.ContextMenu.PlacementTarget = this;
			this.ContextMenu.Placement = PlacementMode.Bottom;
			this.ContextMenu.IsOpen = true;
			base.OnClick();
		}
	}
}
