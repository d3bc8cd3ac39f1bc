// Stands in for the outside UI suite's navigation bar (groups of links, shown as a plain TreeView) and tab control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
	public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

	public class NavBarLinkEventArgs : EventArgs
	{
		public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
		public NavBarItemLink Link { get; }
	}

	public class NavBarItem : Component
	{
		public NavBarItem() { }
		public NavBarItem(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public object Tag { get; set; }
		public bool Enabled { get; set; } = true;
		public event NavBarLinkEventHandler LinkClicked;
		internal void OnLinkClicked(NavBarItemLink link) { LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
	}

	public class NavBarItemLink
	{
		internal NavBarItemLink(NavBarItem item) { Item = item; }
		public NavBarItem Item { get; }
		public string Caption => Item.Caption;
	}

	public class NavBarItemLinkCollection : List<NavBarItemLink>
	{
		public NavBarItemLink Add(NavBarItem item) { var link = new NavBarItemLink(item); Add(link); return link; }
	}

	public class NavBarGroup : Component
	{
		public NavBarGroup() { }
		public NavBarGroup(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public bool Expanded { get; set; }
		public bool Visible { get; set; } = true;
		public NavBarItemLinkCollection ItemLinks { get; } = new NavBarItemLinkCollection();
	}

	// Shows each group as a node with its links below; a click on a link raises its item's LinkClicked.
	public class NavBarControl : Control
	{
		readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ShowLines = false, FullRowSelect = true };
		public NavBarControl()
		{
			Controls.Add(tree);
			tree.AfterSelect += (s, e) => { if (e.Node.Tag is NavBarItemLink link) link.Item.OnLinkClicked(link); };
		}
		public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();

		public void RefreshGroups()
		{
			tree.BeginUpdate();
			tree.Nodes.Clear();
			foreach (var g in Groups.Where(g => g.Visible))
			{
				var node = tree.Nodes.Add(g.Caption);
				node.Tag = g;
				foreach (var l in g.ItemLinks)
					node.Nodes.Add(new TreeNode(l.Caption) { Tag = l });
				if (g.Expanded) node.Expand();
			}
			tree.EndUpdate();
		}
	}
}

namespace DevExpress.XtraTab
{
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; }
		public XtraTabPage Page { get; }
	}

	public class XtraTabPage : TabPage { }

	public class XtraTabControl : TabControl
	{
		XtraTabPage last;
		public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
		public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
		public event TabPageChangedEventHandler SelectedPageChanged;
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			var prev = last;
			last = SelectedTabPage;
			SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, last));
		}
	}
}
