// Stands in for the object model of the ReportControl ActiveX (records and their items, columns, rows,
// group rows, selection, sort and group order, icons, paint and tooltip settings), as the suite's panes
// use it. Members that nothing in the suite calls throw NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XtremeReportControl;

namespace XtremeControls
{
	public class Record : ReportRecord
	{
		internal readonly List<RecordItem> Items = new List<RecordItem>();
		internal Row Row;

		public string PreviewText { get; set; }
		public object Tag { get; set; }
		public bool Visible { get; set; } = true;
		public ReportRecordItem this[int Index] => Items[Index];

		public ReportRecordItem AddItem(object Value)
		{
			RecordItem item = new RecordItem(this) { Value = Value };
			Items.Add(item);
			return item;
		}

		public IEnumerator GetEnumerator() => Items.GetEnumerator();
		public void DeleteAll() => Items.Clear();
	}

	public class RecordItem : ReportRecordItem
	{
		readonly Record record;
		EditOptions editOptions;
		bool isChecked;
		object value;

		internal RecordItem(Record record)
		{
			this.record = record;
		}

		public string Caption { get; set; }
		/// <summary>
		/// A check set from code shows at once in the record's row.
		/// </summary>
		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; record.Row?.ShowItems(); }
		}

		public bool Editable { get; set; } = true;
		public bool Focusable { get; set; } = true;
		public uint ForeColor { get; set; }
		public bool HasCheckbox { get; set; }
		public int Icon { get; set; } = -1;
		public ReportRecord Record => record;
		public int SortPriority { get; set; } = -1;
		public string Tooltip { get; set; }
		/// <summary>
		/// A value set from code shows at once in the record's row.
		/// </summary>
		public object Value
		{
			get { return value; }
			set { this.value = value; record.Row?.ShowItems(); }
		}

		public ReportRecordItemEditOptions EditOptions => editOptions;

		public void CreateEditOptions()
		{
			editOptions = new EditOptions();
		}

		/// <summary>
		/// The text shown: the caption where one is set, else the value.
		/// </summary>
		internal string Text => string.IsNullOrEmpty(Caption) ? Convert.ToString(Value) : Caption;
	}

	public class Records : ReportRecords
	{
		internal readonly List<Record> List = new List<Record>();

		public int Count => List.Count;
		public ReportRecord this[int Index] => List[Index];

		public ReportRecord Add() => Insert(List.Count);
		public void DeleteAll() => List.Clear();
		public void RemoveAt(int Index) => List.RemoveAt(Index);

		public ReportRecord Insert(int Index)
		{
			Record record = new Record();
			List.Insert(Index, record);
			return record;
		}

		public void InsertAt(int Index, ReportRecord Record) => List.Insert(Index, (Record)Record);
		public ReportRecordItem FindRecordItem(int StartRecord, int EndRecord, int StartColumn, int EndColumn, int Record, int Item, string Text, XTPReportTextSearchParms Flags) => throw new NotSupportedException();
		public IEnumerator GetEnumerator() => List.GetEnumerator();
	}

	public class Column : ReportColumn
	{
		readonly Columns columns;

		internal Column(Columns columns, int itemIndex, string caption, int width, bool resizable)
		{
			this.columns = columns;
			ItemIndex = itemIndex;
			Caption = caption;
			Width = width;
			Resizable = resizable;
		}

		public bool AllowRemove { get; set; } = true;
		public bool AutoSize { get; set; } = true;
		public string Caption { get; set; }
		public ReportRecordItemEditOptions EditOptions { get; } = new EditOptions();
		public bool Editable { get; set; } = true;
		public bool Groupable { get; set; } = true;
		public XTPColumnAlignment HeaderAlignment { get; set; }
		public int Icon { get; set; } = -1;
		public int Index => columns.List.IndexOf(this);
		public int ItemIndex { get; }
		public bool Resizable { get; set; }
		public bool ShowInFieldChooser { get; set; } = true;
		public bool SortAscending { get; set; } = true;
		public bool Sortable { get; set; } = true;
		public object Tag { get; set; }
		public bool Visible { get; set; } = true;
		public int Width { get; set; }

		/// <summary>
		/// Sizes the column to its widest text, as far as the hosting list view can tell.
		/// </summary>
		public void BestFit() => columns.Owner.BestFit(this);

		public void Move(int Index) => throw new NotSupportedException();
		public void EnsureVisible() => throw new NotSupportedException();
	}

	public class Columns : ReportColumns
	{
		internal readonly List<Column> List = new List<Column>();
		internal readonly ReportView Owner;

		internal Columns(ReportView owner)
		{
			Owner = owner;
		}

		public int Count => List.Count;
		public ReportColumn this[int Index] => List[Index];

		public ReportColumn Add(int ItemIndex, string Caption, int Width, bool Resizable)
		{
			Column column = new Column(this, ItemIndex, Caption, Width, Resizable);
			List.Add(column);
			return column;
		}

		public ReportColumn Find(int ItemIndex) => List.FirstOrDefault(c => c.ItemIndex == ItemIndex);
		public ReportColumn AddEx(int ItemIndex, string Caption, string InternalName, int Width, bool Resizable) => throw new NotSupportedException();
		public void DeleteAll() => throw new NotSupportedException();
		public IEnumerator GetEnumerator() => List.GetEnumerator();
	}

	/// <summary>
	/// The columns the records are sorted or grouped by, first column first.
	/// </summary>
	public class ColumnOrder : ReportColumnOrder
	{
		internal readonly List<Column> List = new List<Column>();

		public int Count => List.Count;
		public ReportColumn this[int Index] => List[Index];
		public ReportColumn get_Column(int Index) => List[Index];
		public void Add(ReportColumn Column) => List.Add((Column)Column);
		public void DeleteAll() => List.Clear();
		public int IndexOf(ReportColumn Column) => List.IndexOf((Column)Column);
		public void RemoveAt(int Index) => List.RemoveAt(Index);
		public IEnumerator GetEnumerator() => List.GetEnumerator();
	}

	/// <summary>
	/// A row shown for a record, or a group row heading the rows of one group.
	/// </summary>
	public class Row : ReportRow, ReportGroupRow
	{
		readonly ReportView owner;
		internal readonly Rows Children = new Rows();
		internal ListViewItem Item;
		bool expanded = true;

		internal Row(ReportView owner, Record record, string groupCaption)
		{
			this.owner = owner;
			Record = record;
			GroupCaption = groupCaption;
			if (record != null) record.Row = this;
		}

		public ReportRecord Record { get; }
		public string GroupCaption { get; }
		public bool GroupRow => Record == null;
		public ReportRows Childs => Children;
		public int Index => owner.RowList.List.IndexOf(this);

		/// <summary>
		/// Collapsing a group row hides its rows at once; expanding shows them again.
		/// </summary>
		public bool Expanded
		{
			get { return expanded; }
			set
			{
				bool changed = expanded != value;
				expanded = value;
				if (changed && GroupRow && Item != null) owner.Fill();
			}
		}

		public bool Selected
		{
			get { return Item != null && Item.Selected; }
			set { if (Item != null) Item.Selected = value; }
		}

		internal void ShowItems() => owner.ShowItems(this);
		public void EnsureVisible() => Item?.EnsureVisible();
		public void GetRect(ref int left, ref int top, ref int right, ref int bottom) => throw new NotSupportedException();
		public void GetItemRect(ReportRecordItem Item, ref int left, ref int top, ref int right, ref int bottom) => throw new NotSupportedException();
	}

	public class Rows : ReportRows
	{
		internal readonly List<Row> List = new List<Row>();

		public int Count => List.Count;
		public ReportRow this[int Index] => List[Index];
		public ReportRow FindRow(ReportRecord Record) => List.FirstOrDefault(r => r.Record == Record);
		public ReportRow FindRowInTree(ReportRecord Record) => throw new NotSupportedException();
		public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
	}

	/// <summary>
	/// The selected record rows, read from and written to the list view's selection.
	/// </summary>
	public class SelectedRows : ReportSelectedRows
	{
		readonly ReportView owner;

		internal SelectedRows(ReportView owner)
		{
			this.owner = owner;
		}

		List<Row> List => owner.RowList.List.Where(r => r.Selected).ToList();

		public int Count => List.Count;
		public ReportRow this[int Index] => List[Index];
		public ReportRow get_Row(int Index) => List[Index];
		public void Add(ReportRow Row) => Row.Selected = true;

		public void DeleteAll()
		{
			foreach (Row row in List)
			{
				row.Selected = false;
			}
		}

		public IEnumerator GetEnumerator() => List.GetEnumerator();
	}

	public class HitTestInfo : ReportHitTestInfo
	{
		internal HitTestInfo(XTPReportHitTestInfoCode ht, ReportRow row, ReportColumn column, ReportRecordItem item)
		{
			this.ht = ht;
			Row = row;
			Column = column;
			Item = item;
		}

		public ReportColumn Column { get; }
		public ReportRecordItem Item { get; }
		public ReportRow Row { get; }
		public XTPReportHitTestInfoCode ht { get; }
	}

	public class PaintManager : ReportPaintManager
	{
		public XTPReportColumnStyle ColumnStyle { get; set; }
		public uint GroupIndentColor { get; set; }
		public XTPReportGridStyle HorizontalGridStyle { get; set; }
		public string NoItemsText { get; set; }
		public bool ShadeSortColumn { get; set; }
		public XTPReportGridStyle VerticalGridStyle { get; set; }
		public void SetPreviewIndent(int left, int top, int right, int bottom) => throw new NotSupportedException();
		public void RefreshMetrics() => throw new NotSupportedException();
	}

	public class ToolTips : ToolTipContext
	{
		public XTPToolTipStyle Style { get; set; }
		public uint TipBkColor { get; set; }
		public void ShowTitleAndDescription(bool ShowTitleAndDescription, XTPToolTipIcon IconTitle) => throw new NotSupportedException();
		public bool IsBalloonStyleSupported() => throw new NotSupportedException();
		public void SetMargin(int left, int top, int right, int bottom) => throw new NotSupportedException();
		public void ShowImage(bool ShowImage, int ImageBase) => throw new NotSupportedException();
	}

	public class EditOptions : ReportRecordItemEditOptions
	{
		public bool SelectTextOnEdit { get; set; }
		public void AddComboButton() => throw new NotSupportedException();
		public void AddExpandButton() => throw new NotSupportedException();
		public void RemoveButtons() => throw new NotSupportedException();
		public ReportInplaceButton GetInplaceButton(int nIndex) => throw new NotSupportedException();
		public void AddSpinButton() => throw new NotSupportedException();
	}

	public class PrintPreviewOptions : XtremePrintPreviewOptions
	{
		public string Title { get; set; }
	}

	/// <summary>
	/// The icons by command id, kept in the image list the list view shows them from.
	/// </summary>
	public class Icons : ImageManagerIcons
	{
		internal readonly ImageList List = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

		/// <summary>
		/// On a 64-bit host the handle passed as an int has lost its upper half; no icon is read.
		/// </summary>
		public void AddIcon(int Handle, int Command, XTPImageState imageState)
		{
			if (IntPtr.Size == 4)
			{
				List.Images.Add(Command.ToString(), Icon.FromHandle(new IntPtr(Handle)).ToBitmap());
			}
		}

		public void LoadIcon(string Path, int Command, XTPImageState imageState)
		{
			using (Icon icon = new Icon(Path))
			{
				List.Images.Add(Command.ToString(), icon.ToBitmap());
			}
		}

		public void AddBitmap(int Handle, object Commands, XTPImageState imageState, bool Alpha) => throw new NotSupportedException();
		public void LoadBitmap(string Path, object Commands, XTPImageState imageState) => throw new NotSupportedException();
		public void LoadBitmapFromResource(int Module, int Resource, object Commands, XTPImageState imageState) => throw new NotSupportedException();
		public void LoadIconFromResource(int Module, int Resource, int Command, XTPImageState imageState) => throw new NotSupportedException();
		public void RemoveAll() => throw new NotSupportedException();
		public void AddIcons(ImageManagerIcons Icons) => throw new NotSupportedException();
		public void RemoveIcon(int Command) => throw new NotSupportedException();
		public void RefreshAll() => throw new NotSupportedException();
		public ImageManagerIcon GetImage(int Command, int Width) => throw new NotSupportedException();
		public void DoPropExchange(XtremeReportControl.PropExchange pPX) => throw new NotSupportedException();
	}

	/// <summary>
	/// The data of a drag over or a drop: the files dragged in, counted from 1.
	/// </summary>
	public class DropData : XtremeReportControl.DataObject, DataObjectFiles
	{
		readonly string[] files;

		internal DropData(IDataObject data)
		{
			files = data.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
		}

		public DataObjectFiles Files => this;
		public int Count => files.Length;
		public string this[int Index] => files[Index - 1];
		public IEnumerator GetEnumerator() => files.GetEnumerator();
		public bool GetFormat(int Format) => throw new NotSupportedException();
		public object GetData(int Format) => throw new NotSupportedException();
		public void SetData(object vValue, object Format) => throw new NotSupportedException();
		public void Clear() => throw new NotSupportedException();
	}
}
