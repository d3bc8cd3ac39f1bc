// Stands in for the outside UI suite's toolbars: a bar manager builds each bar as a plain ToolStrip in its top dock control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
	public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
	public enum BarItemLinkAlignment { Default, Left, Right }
	public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4, FixedWidth = 8 }
	public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
	public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
		public BarItem Item { get; }
		public BarItemLink Link { get; }
	}

	public class BarShortcut
	{
		public BarShortcut(Keys key) { Key = key; }
		public Keys Key { get; }
	}

	public class BarItem : Component
	{
		string caption;
		bool enabled = true;
		BarItemVisibility visibility;
		internal readonly List<ToolStripItem> views = new List<ToolStripItem>();

		public string Name { get; set; }
		public int Id { get; set; }
		public string Caption { get => caption; set { caption = value; Update(); } }
		public bool Enabled { get => enabled; set { enabled = value; Update(); } }
		public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }
		public string Hint { get; set; }
		public SuperToolTip SuperTip { get; set; }
		public int ImageIndex { get; set; } = -1;
		public int ImageIndexDisabled { get; set; } = -1;
		public int LargeImageIndex { get; set; } = -1;
		public int LargeImageIndexDisabled { get; set; } = -1;
		public Image Glyph { get; set; }
		public BarShortcut ItemShortcut { get; set; }
		public BarItemPaintStyle PaintStyle { get; set; }
		public BarItemLinkAlignment Alignment { get; set; }
		public event ItemClickEventHandler ItemClick;
		internal BarManager Manager { get; set; }

		public void PerformClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this, null)); }

		internal virtual ToolStripItem CreateView(int width) => new ToolStripButton();

		internal void Update()
		{
			foreach (var v in views)
			{
				if (!(v is ToolStripControlHost)) v.Text = caption;
				v.Enabled = enabled;
				v.Visible = visibility != BarItemVisibility.Never;
				v.ToolTipText = SuperTip?.ToString() ?? Hint;
				v.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
				var images = Manager?.Images as ImageCollection;
				if (images != null && ImageIndex >= 0 && ImageIndex < images.Images.Count) v.Image = images.Images[ImageIndex];
				else if (Glyph != null) v.Image = Glyph;
				UpdateView(v);
			}
		}

		internal virtual void UpdateView(ToolStripItem view) { }
	}

	public class BarButtonItem : BarItem
	{
		bool down;
		public BarButtonStyle ButtonStyle { get; set; }
		public bool Down { get => down; set { down = value; Update(); } }
		internal override ToolStripItem CreateView(int width)
		{
			var b = new ToolStripButton();
			b.Click += (s, e) => { if (ButtonStyle == BarButtonStyle.Check) Down = !Down; PerformClick(); };
			return b;
		}
		internal override void UpdateView(ToolStripItem view)
		{
			((ToolStripButton)view).Checked = down;
			view.DisplayStyle = view.Image != null && PaintStyle != BarItemPaintStyle.CaptionGlyph && PaintStyle != BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
		}
	}

	public class BarStaticItem : BarItem
	{
		public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
		public StringAlignment TextAlignment { get; set; }
		internal override ToolStripItem CreateView(int width) => new ToolStripLabel();
	}

	// A toolbar editor: a combo box editor shows as a drop-down list, any other as a text box.
	public class BarEditItem : BarItem
	{
		object editValue;
		public RepositoryItem Edit { get; set; }
		public int Width { get; set; } = 100;
		public object EditValue { get => editValue; set { if (Equals(editValue, value)) return; editValue = value; Update(); EditValueChanged?.Invoke(this, EventArgs.Empty); } }
		public event EventHandler EditValueChanged;

		internal override ToolStripItem CreateView(int width)
		{
			width = width > 0 ? width : Width;
			if (Edit is RepositoryItemComboBox combo)
			{
				var c = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = width };
				c.Items.AddRange(combo.Items.ToArray());
				combo.Items.Changed += (s, e) => { c.Items.Clear(); c.Items.AddRange(combo.Items.ToArray()); c.SelectedItem = editValue; };
				c.SelectedIndexChanged += (s, e) => EditValue = c.SelectedItem;
				return c;
			}
			var t = new ToolStripTextBox { AutoSize = false, Width = width };
			t.TextChanged += (s, e) => EditValue = t.Text;
			return t;
		}

		internal override void UpdateView(ToolStripItem view)
		{
			if (view is ToolStripComboBox c) { if (!Equals(c.SelectedItem, editValue)) c.SelectedItem = editValue; }
			else if (view.Text != Convert.ToString(editValue)) view.Text = Convert.ToString(editValue);
		}
	}

	public class BarItemLink
	{
		internal ToolStripItem View;
		internal BarItemLink(BarItem item) { Item = item; }
		public BarItem Item { get; }
		public void Focus() { View?.Select(); }
	}

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
			: this(item, beginGroup) { Width = width; }
		public BarItem Item { get; }
		public bool BeginGroup { get; }
		public int Width { get; }
	}

	public class BarOptions
	{
		public bool AllowQuickCustomization { get; set; } = true;
		public bool DisableClose { get; set; }
		public bool DisableCustomization { get; set; }
		public bool DrawDragBorder { get; set; } = true;
		public bool RotateWhenVertical { get; set; } = true;
		public bool UseWholeRow { get; set; }
	}

	public class Bar : Component
	{
		public string BarName { get; set; }
		public string Text { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarOptions OptionsBar { get; } = new BarOptions();
		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
		public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();

		internal ToolStrip Build(BarManager manager)
		{
			var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			ItemLinks.Clear();
			foreach (var info in LinksPersistInfo)
			{
				if (info.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
				var view = info.Item.CreateView(info.Width);
				info.Item.Manager = manager;
				info.Item.views.Add(view);
				info.Item.Update();
				strip.Items.Add(view);
				ItemLinks.Add(new BarItemLink(info.Item) { View = view });
			}
			return strip;
		}
	}

	public class BarDockControl : Control
	{
		public BarDockControl() { Height = 0; }
	}

	public class BarManager : Component, ISupportInitialize
	{
		public BarManager() { }
		public BarManager(IContainer container) { container?.Add(this); }
		public List<Bar> Bars { get; } = new List<Bar>();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public Control Form { get; set; }
		public object Images { get; set; }
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; } = true;
		public bool AllowMoveBarOnToolbar { get; set; } = true;
		public bool AllowQuickCustomization { get; set; } = true;
		public bool AllowShowToolbarsPopup { get; set; } = true;
		public bool ShowFullMenusAfterDelay { get; set; }
		public bool ShowShortcutInScreenTips { get; set; } = true;
		public bool UseAltKeyForMenu { get; set; } = true;
		public bool UseF10KeyForMenu { get; set; } = true;

		public void BeginInit() { }

		public void EndInit()
		{
			foreach (var i in Items) i.Manager = this;
			foreach (var bar in Bars)
			{
				var strip = bar.Build(this);
				var dock = DockControls.FirstOrDefault(d => d.Dock == (bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top));
				strip.Dock = DockStyle.Top;
				if (dock != null) { dock.Controls.Add(strip); dock.Height = dock.Controls.Cast<Control>().Sum(c => c.Height); }
				else Form?.Controls.Add(strip);
			}
		}
	}
}
