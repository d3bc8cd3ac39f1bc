// Stands in for the outside UI suite's shared helpers: appearances, image collections, tooltips, menus, look and feel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { Default, True, False }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum Locations { Default, Left, Top, Right, Bottom }
	public enum GroupElementLocation { Default, BeforeText, AfterText }
	public enum FormatType { None, Numeric, DateTime, Custom }

	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";
		public string GetDisplayText(object value)
		{
			if (value == null) return "";
			if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f)
				return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
			return value.ToString();
		}
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
	}

	public class AppearanceObject
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
	}

	public class ImageCollectionStreamer
	{
	}

	public class ImageCollection : Component, ISupportInitialize
	{
		public ImageCollection() { }
		public ImageCollection(IContainer container) { container?.Add(this); }
		public List<Image> Images { get; } = new List<Image>();
		public ImageCollectionStreamer ImageStream { get; set; }
		public void AddImage(Image image) { Images.Add(image); }
		public void Clear() { Images.Clear(); }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class ToolTipItem
	{
		public string Text { get; set; }
		public int LeftIndent { get; set; }
	}

	public class ToolTipTitleItem : ToolTipItem
	{
	}

	public class SuperToolTip
	{
		public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
		public override string ToString()
		{
			var lines = new List<string>();
			foreach (var i in Items) if (!string.IsNullOrEmpty(i.Text)) lines.Add(i.Text);
			return string.Join(Environment.NewLine, lines);
		}
	}
}

namespace DevExpress.Utils.Menu
{
	public class DXMenuItem
	{
		public DXMenuItem() { }
		public DXMenuItem(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public bool Enabled { get; set; } = true;
		public System.Drawing.Image Image { get; set; }
		public object Tag { get; set; }
		public event EventHandler Click;
		internal void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
	}
}

namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public bool UseWindowsXPTheme { get; set; }
		public string SkinName { get; set; }
	}
}
