// Stands in for the PropertyGrid ActiveX control and its interop (XtremePropertyGrid,
// AxXtremePropertyGrid) as Maestro's information pane uses it: categories and their items, shown as
// "name: value" in a tree, with in-place buttons as clickable child rows that raise InplaceButtonDown.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XtremePropertyGrid
{
	public enum PropertyItemType
	{
		xtpItemTypeText,
		xtpItemTypeButton,
	}

	public enum XTPPropertyGridVisualTheme
	{
		xtpGridThemeWhidbey = 1,
	}

	public interface IPropertyGridGlobalSettings
	{
		string License { get; set; }
	}

	public class PropertyGridGlobalSettingsClass : IPropertyGridGlobalSettings
	{
		public string License { get; set; }
	}

	public class PropertyGridUpdateContext
	{
	}

	public class PropertyGridItem
	{
		internal readonly TreeNode Node;
		readonly string name;
		readonly object value;

		internal PropertyGridItem(TreeNodeCollection nodes, string name, object value)
		{
			this.name = name;
			this.value = value;
			Node = nodes.Add(value == null ? name : name + ": " + value);
			Node.Tag = this;
		}

		public bool ReadOnly { get; set; }
		public object Tag { get; set; }

		public bool Expanded
		{
			get { return Node.IsExpanded; }
			set { if (value) Node.Expand(); else Node.Collapse(); }
		}

		public PropertyGridItem AddChildItem(PropertyItemType type, string title, object value)
		{
			return new PropertyGridItem(Node.Nodes, title, value);
		}

		public PropertyGridInplaceButton AddInplaceButton(int id)
		{
			return new PropertyGridInplaceButton(this, id);
		}
	}

	public class PropertyGridInplaceButton
	{
		internal readonly TreeNode Node;

		internal PropertyGridInplaceButton(PropertyGridItem item, int id)
		{
			Item = item;
			Id = id;
			Node = item.Node.Nodes.Add("");
			Node.Tag = this;
		}

		public int Id { get; }
		public PropertyGridItem Item { get; }
		public bool Enabled { get; set; } = true;

		public string Caption
		{
			get { return Node.Text; }
			set { Node.Text = "[" + value + "]"; }
		}
	}

	public class PropertyGridItems
	{
		readonly TreeView tree;

		internal PropertyGridItems(TreeView tree)
		{
			this.tree = tree;
		}

		public void Clear() => tree.Nodes.Clear();
	}
}

namespace AxXtremePropertyGrid
{
	using XtremePropertyGrid;

	public class _DPropertyGridEvents_InplaceButtonDownEvent
	{
		public PropertyGridInplaceButton button;

		public _DPropertyGridEvents_InplaceButtonDownEvent(PropertyGridInplaceButton button)
		{
			this.button = button;
		}
	}

	public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e);

	public class AxPropertyGrid : Control, ISupportInitialize
	{
		readonly TreeView tree = new TreeView { Dock = DockStyle.Fill };

		public event _DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown;

		public AxPropertyGrid()
		{
			Categories = new PropertyGridItems(tree);
			Controls.Add(tree);
			tree.NodeMouseClick += (s, e) =>
			{
				if (e.Node.Tag is PropertyGridInplaceButton button && button.Enabled)
				{
					InplaceButtonDown?.Invoke(this, new _DPropertyGridEvents_InplaceButtonDownEvent(button));
				}
			};
		}

		public AxHost.State OcxState { get; set; }
		public PropertyGridItems Categories { get; }
		public XTPPropertyGridVisualTheme VisualTheme { get; set; }
		public Color ViewReadOnlyForeColor { get; set; }
		public bool HelpVisible { get; set; }
		public bool EnableMarkup { get; set; }
		public bool ShowInplaceButtonsAlways { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public PropertyGridUpdateContext BeginUpdate()
		{
			tree.BeginUpdate();
			return new PropertyGridUpdateContext();
		}

		public void EndUpdate(PropertyGridUpdateContext context)
		{
			tree.EndUpdate();
		}

		public PropertyGridItem AddCategory(string title)
		{
			PropertyGridItem category = new PropertyGridItem(tree.Nodes, title, null);
			category.Node.NodeFont = new Font(tree.Font, FontStyle.Bold);
			return category;
		}
	}
}
