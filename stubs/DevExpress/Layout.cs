// Stands in for the outside UI suite's layout control: items host their controls at the designed places; rows that
// reach the right edge follow the control's width; a group with an expand button folds its items away.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout.Utils
{
	public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

	public class Padding
	{
		public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
		public int Left { get; }
		public int Right { get; }
		public int Top { get; }
		public int Bottom { get; }
	}
}

namespace DevExpress.XtraLayout
{
	public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
	public enum TextAlignModeItem { UseParentOptions, AlignInLayout, AutoSize, CustomSize }

	public class BaseLayoutItem : Component, ISupportInitialize
	{
		LayoutVisibility visibility;
		public string Name { get; set; }
		public string Text { get; set; }
		public Point Location { get; set; }
		public Size Size { get; set; }
		public Size MinSize { get; set; }
		public Size MaxSize { get; set; }
		public SizeConstraintsType SizeConstraintsType { get; set; }
		public Size TextSize { get; set; }
		public Locations TextLocation { get; set; }
		public virtual bool TextVisible { get; set; } = true;
		public int TextToControlDistance { get; set; } = 5;
		public TextAlignModeItem TextAlignMode { get; set; }
		public Padding Padding { get; set; } = new Padding(2, 2, 2, 2);
		public Padding Spacing { get; set; } = new Padding(0, 0, 0, 0);
		public LayoutVisibility Visibility { get => visibility; set { visibility = value; Owner?.PerformLayout(); Owner?.Invalidate(); } }
		internal LayoutControl Owner;
		internal Rectangle Bounds { get; set; }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class LayoutControlItem : BaseLayoutItem
	{
		public Control Control { get; set; }
	}

	public class EmptySpaceItem : BaseLayoutItem
	{
		public override bool TextVisible { get; set; }
	}

	public class SimpleSeparator : BaseLayoutItem
	{
		public override bool TextVisible { get; set; }
	}

	public class LayoutControlGroup : BaseLayoutItem
	{
		bool expanded = true;
		public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
		public bool GroupBordersVisible { get; set; } = true;
		public bool ExpandButtonVisible { get; set; }
		public bool Expanded { get => expanded; set { expanded = value; Owner?.PerformLayout(); Owner?.Invalidate(); } }
		internal bool HasCaption => TextVisible && GroupBordersVisible;
	}

	public class LayoutControl : Control, IStyleController, ISupportInitialize
	{
		const int CaptionHeight = 20;
		LayoutControlGroup root;
		public LayoutControl() { SetStyle(ControlStyles.ResizeRedraw, true); }
		public LayoutControlGroup Root { get => root; set { root = value; PerformLayout(); } }
		public bool AllowCustomizationMenu { get; set; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public void BeginInit() { }
		public void EndInit() { PerformLayout(); }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (root == null) return;
			Arrange(root, new Rectangle(Point.Empty, new Size(ClientSize.Width, root.Size.Height)), true, ClientSize.Width - root.Size.Width);
		}

		void Arrange(BaseLayoutItem item, Rectangle bounds, bool shown, int dw)
		{
			item.Owner = this;
			item.Bounds = bounds;
			shown = shown && item.Visibility != LayoutVisibility.Never;
			if (item is LayoutControlItem lci && lci.Control != null)
			{
				var r = bounds;
				if (lci.TextVisible)
				{
					int t = (lci.TextSize.Width > 0 ? lci.TextSize.Width : TextRenderer.MeasureText(lci.Text ?? "", Font).Width) + lci.TextToControlDistance;
					if (lci.TextLocation == Locations.Top) { r.Y += Font.Height + lci.TextToControlDistance; r.Height -= Font.Height + lci.TextToControlDistance; }
					else { r.X += t; r.Width -= t; }
				}
				var p = lci.Padding;
				lci.Control.Bounds = new Rectangle(r.X + p.Left, r.Y + p.Top, Math.Max(0, r.Width - p.Left - p.Right), Math.Max(0, r.Height - p.Top - p.Bottom));
				lci.Control.Visible = shown;
			}
			if (item is LayoutControlGroup g)
			{
				int top = g.HasCaption ? CaptionHeight : 0;
				shown = shown && g.Expanded;
				foreach (var child in g.Items)
				{
					var r = new Rectangle(bounds.X + child.Location.X, bounds.Y + top + child.Location.Y, child.Size.Width, child.Size.Height);
					int childDw = 0;
					if (child.Location.X + child.Size.Width >= g.Size.Width - 2 * (g.HasCaption ? 1 : 0))
					{
						if (child.Location.X == 0 || child is EmptySpaceItem || child is LayoutControlGroup) { r.Width += dw; childDw = dw; }
						else r.X += dw;
					}
					Arrange(child, r, shown, childDw);
				}
			}
		}

		IEnumerable<BaseLayoutItem> All(BaseLayoutItem item)
		{
			yield return item;
			if (item is LayoutControlGroup g && g.Expanded && g.Visibility != LayoutVisibility.Never)
				foreach (var c in g.Items.SelectMany(All)) yield return c;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (root == null) return;
			foreach (var item in All(root).Where(i => i.Visibility != LayoutVisibility.Never))
			{
				if (item is LayoutControlGroup g && g.HasCaption)
				{
					var cap = new Rectangle(g.Bounds.X, g.Bounds.Y, g.Bounds.Width, CaptionHeight);
					e.Graphics.FillRectangle(SystemBrushes.Control, cap);
					TextRenderer.DrawText(e.Graphics, (g.ExpandButtonVisible ? (g.Expanded ? "▾ " : "▸ ") : "") + g.Text, Font, cap, ForeColor, TextFormatFlags.VerticalCenter);
				}
				else if (item is LayoutControlItem lci && lci.TextVisible && lci.Control != null)
					TextRenderer.DrawText(e.Graphics, lci.Text, Font, lci.TextLocation == Locations.Top ? new Rectangle(lci.Bounds.Location, new Size(lci.Bounds.Width, Font.Height)) : new Rectangle(lci.Bounds.X, lci.Bounds.Y, lci.Control.Left - lci.Bounds.X, lci.Bounds.Height), ForeColor, TextFormatFlags.VerticalCenter);
				else if (item is SimpleSeparator)
					e.Graphics.DrawLine(SystemPens.ControlDark, item.Bounds.Left, item.Bounds.Top + item.Bounds.Height / 2, item.Bounds.Right, item.Bounds.Top + item.Bounds.Height / 2);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (root == null) return;
			var g = All(root).OfType<LayoutControlGroup>().FirstOrDefault(x => x.ExpandButtonVisible && x.HasCaption && new Rectangle(x.Bounds.X, x.Bounds.Y, x.Bounds.Width, CaptionHeight).Contains(e.Location));
			if (g != null) g.Expanded = !g.Expanded;
		}
	}
}
