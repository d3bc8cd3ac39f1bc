// Stands in for the outside UI suite's editors: each editor hosts the plain WinForms control that does its job
// (combo box, date/time picker, picture box, button); repository items hold editor settings and display texts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public interface IStyleController { }

	public class XtraUserControl : UserControl
	{
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
	}

	public abstract class BaseEdit : Control
	{
		public IStyleController StyleController { get; set; }
		public SuperToolTip SuperTip { get; set; }
		public abstract object EditValue { get; set; }
		public event EventHandler EditValueChanged;
		protected void OnEditValueChanged() { EditValueChanged?.Invoke(this, EventArgs.Empty); }
	}

	public class ComboBoxEdit : BaseEdit
	{
		readonly ComboBox box = new ComboBox { Dock = DockStyle.Fill };
		public ComboBoxEdit()
		{
			Controls.Add(box);
			Height = box.Height;
			Properties.Items.Changed += (s, e) => { box.Items.Clear(); box.Items.AddRange(Properties.Items.ToArray()); };
			box.SelectedIndexChanged += (s, e) => { SelectedIndexChanged?.Invoke(this, e); OnEditValueChanged(); };
		}
		public RepositoryItemComboBox Properties { get; } = new RepositoryItemComboBox();
		public int SelectedIndex { get => box.SelectedIndex; set => box.SelectedIndex = value; }
		public object SelectedItem { get => box.SelectedItem; set => box.SelectedItem = value; }
		public override object EditValue { get => box.SelectedItem ?? box.Text; set { if (Properties.Items.Contains(value)) box.SelectedItem = value; else box.Text = value?.ToString(); } }
		public override string Text { get => box.Text; set => box.Text = value; }
		public event EventHandler SelectedIndexChanged;
		protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); box.Enabled = Enabled; }
	}

	public class TimeEdit : BaseEdit
	{
		protected readonly DateTimePicker picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Time, ShowUpDown = true };
		public TimeEdit()
		{
			Controls.Add(picker);
			Height = picker.Height;
			picker.ValueChanged += (s, e) => OnEditValueChanged();
		}
		public RepositoryItemTimeEdit Properties { get; } = new RepositoryItemTimeEdit();
		public DateTime Time { get => picker.Value; set => picker.Value = value; }
		public override object EditValue { get => picker.Value; set => picker.Value = value is DateTime d ? d : DateTime.Now; }
	}

	public class DateEdit : TimeEdit
	{
		public DateEdit() { picker.Format = DateTimePickerFormat.Short; picker.ShowUpDown = false; }
		public new RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
		public DateTime DateTime { get => picker.Value; set => picker.Value = value; }
	}

	public class PictureEdit : BaseEdit
	{
		Image image;
		public PictureEdit() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }
		public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
		public Image Image { get => image; set { image = value; Invalidate(); OnEditValueChanged(); } }
		public override object EditValue { get => image; set => Image = value as Image; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (image == null) return;
			var r = ClientRectangle;
			float scale = Math.Min((float)r.Width / image.Width, (float)r.Height / image.Height);
			if (Properties.SizeMode == PictureSizeMode.Clip || (Properties.SizeMode == PictureSizeMode.Squeeze && scale > 1)) scale = 1;
			var s = new Size((int)(image.Width * scale), (int)(image.Height * scale));
			e.Graphics.DrawImage(image, new Rectangle(r.X + (r.Width - s.Width) / 2, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height));
		}
	}

	public class SimpleButton : Button
	{
		public IStyleController StyleController { get; set; }
		public SuperToolTip SuperTip { get; set; }
	}

	// A criteria text box: what is typed becomes FilterString on ApplyFilter.
	public class FilterControl : Control
	{
		readonly TextBox box = new TextBox { Dock = DockStyle.Fill, Multiline = true };
		string filterString = "";
		public FilterControl() { Controls.Add(box); }
		public Control SourceControl { get; set; }
		public string FilterString { get => filterString; set { filterString = value ?? ""; box.Text = filterString; } }
		public void ApplyFilter() { filterString = box.Text; }
	}

	public class NavigatorButton
	{
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public string Hint { get; set; }
	}

	public class NavigatorButtons
	{
		public NavigatorButton First { get; } = new NavigatorButton();
		public NavigatorButton Prev { get; } = new NavigatorButton();
		public NavigatorButton Next { get; } = new NavigatorButton();
		public NavigatorButton Last { get; } = new NavigatorButton();
		public NavigatorButton Append { get; } = new NavigatorButton();
		public NavigatorButton Remove { get; } = new NavigatorButton();
		public NavigatorButton Edit { get; } = new NavigatorButton();
		public NavigatorButton EndEdit { get; } = new NavigatorButton();
		public NavigatorButton CancelEdit { get; } = new NavigatorButton();
		public NavigatorButton PrevPage { get; } = new NavigatorButton();
		public NavigatorButton NextPage { get; } = new NavigatorButton();
		public int PageRecordCount { get; set; } = 10;
	}

	// Steps through the rows of its data source with back and forward buttons and a "{0} of {1}" text.
	public class DataNavigator : Control
	{
		readonly Button prev = new Button { Text = "<", Dock = DockStyle.Left, Width = 24 };
		readonly Button next = new Button { Text = ">", Dock = DockStyle.Right, Width = 24 };
		readonly Label text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
		object dataSource;
		int position;

		public DataNavigator()
		{
			Controls.Add(text); Controls.Add(prev); Controls.Add(next);
			prev.Click += (s, e) => Position--;
			next.Click += (s, e) => Position++;
			Height = 24;
		}
		public NavigatorButtons Buttons { get; } = new NavigatorButtons();
		public string TextStringFormat { get; set; } = "{0} of {1}";
		public bool ShowToolTips { get; set; }
		public object DataSource { get => dataSource; set { dataSource = value; position = 0; UpdateText(); PositionChanged?.Invoke(this, EventArgs.Empty); } }
		int Count => (dataSource == null ? null : ListBindingHelper.GetList(dataSource) as System.Collections.IList)?.Count ?? 0;
		public int Position
		{
			get => position;
			set
			{
				int p = Math.Max(0, Math.Min(value, Count - 1));
				if (p == position) return;
				position = p; UpdateText();
				PositionChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		public event EventHandler PositionChanged;
		void UpdateText()
		{
			text.Text = Count == 0 ? "" : string.Format(TextStringFormat, position + 1, Count);
			prev.Enabled = position > 0; next.Enabled = position < Count - 1;
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, OK, Delete, Undo, Redo, Minus, Plus, DropDown, Clear, Search }
	public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }
	public enum ShowDropDown { Never, SingleClick, DoubleClick }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum StringId { PictureEditSaveFileFilter, PictureEditSaveFileTitle }

	public class EditorButton
	{
		public EditorButton() { }
		public EditorButton(ButtonPredefines kind) { }
	}

	public class ImageComboBoxItem
	{
		public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
		public string Description { get; set; }
		public object Value { get; set; }
		public int ImageIndex { get; set; }
		public override string ToString() => Description;
	}

	// A list of editor items that tells the editor showing them when it changes.
	public class ItemCollection<T> : Collection<T>
	{
		public event EventHandler Changed;
		public void AddRange(IEnumerable<T> items) { foreach (var i in items) Items.Add(i); Changed?.Invoke(this, EventArgs.Empty); }
		protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
		protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
		protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
		public T[] ToArray() => Items.ToArray();
	}

	public class Localizer
	{
		public static Localizer Active { get; set; } = new Localizer();
		public virtual string GetLocalizedString(StringId id)
		{
			switch (id)
			{
				case StringId.PictureEditSaveFileFilter: return "Bitmap Files (*.bmp)|*.bmp|PNG Files (*.png)|*.png|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif";
				default: return "Save As";
			}
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public bool ReadOnly { get; set; }
		public string NullText { get; set; } = "";
		public ItemCollection<EditorButton> Buttons { get; } = new ItemCollection<EditorButton>();
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public FormatInfo EditFormat { get; } = new FormatInfo();
		public void BeginInit() { }
		public void EndInit() { }
		public virtual string GetDisplayText(object value) => value == null || value is DBNull ? NullText : DisplayFormat.GetDisplayText(value);
	}

	public class RepositoryItemComboBox : RepositoryItem
	{
		public ItemCollection<object> Items { get; } = new ItemCollection<object>();
		public TextEditStyles TextEditStyle { get; set; }
	}

	public class RepositoryItemImageComboBox : RepositoryItem
	{
		public ItemCollection<ImageComboBoxItem> Items { get; } = new ItemCollection<ImageComboBoxItem>();
		public object SmallImages { get; set; }
		public object LargeImages { get; set; }
		public override string GetDisplayText(object value)
		{
			var item = Items.FirstOrDefault(i => Equals(i.Value, value) || (i.Value != null && value != null && i.Value.ToString() == value.ToString()));
			return item != null ? item.Description : base.GetDisplayText(value);
		}
	}

	public class RepositoryItemMemoEdit : RepositoryItem
	{
		public ScrollBars ScrollBars { get; set; }
	}

	public class MaskProperties
	{
		public string EditMask { get; set; }
	}

	public class RepositoryItemMemoExEdit : RepositoryItemMemoEdit
	{
		public bool ShowIcon { get; set; } = true;
		public Size PopupStartSize { get; set; }
		public ShowDropDown ShowDropDown { get; set; }
	}

	public class RepositoryItemSpinEdit : RepositoryItem
	{
		public bool IsFloatValue { get; set; } = true;
		public MaskProperties Mask { get; } = new MaskProperties();
		public decimal MaxValue { get; set; }
	}

	public class RepositoryItemTimeEdit : RepositoryItem { }

	public class RepositoryItemDateEdit : RepositoryItem
	{
		public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
		public DefaultBoolean VistaDisplayMode { get; set; }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		public PictureSizeMode SizeMode { get; set; }
		public bool ShowMenu { get; set; } = true;
	}

	public class RepositoryItemImageEdit : RepositoryItemPictureEdit
	{
		public Size PopupStartSize { get; set; }
		public ShowDropDown ShowDropDown { get; set; }
	}

	public class RepositoryItemGridLookUpEdit : RepositoryItem
	{
		public DevExpress.XtraGrid.Views.Grid.GridView View { get; set; } = new DevExpress.XtraGrid.Views.Grid.GridView();
		public object DataSource { get; set; }
		public string DisplayMember { get; set; }
		public string ValueMember { get; set; }
		public override string GetDisplayText(object value)
		{
			var list = DataSource == null ? null : ListBindingHelper.GetList(DataSource) as System.Collections.IList;
			if (list != null && value != null && !string.IsNullOrEmpty(ValueMember) && !string.IsNullOrEmpty(DisplayMember))
			{
				var props = ListBindingHelper.GetListItemProperties(list);
				foreach (var row in list)
					if (Equals(props[ValueMember]?.GetValue(row), value)) return Convert.ToString(props[DisplayMember]?.GetValue(row));
			}
			return base.GetDisplayText(value);
		}
	}
}
