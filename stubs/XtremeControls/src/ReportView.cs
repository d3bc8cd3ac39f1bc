// Stands in for the ReportControl ActiveX control: keeps the records, columns and sort and group order
// the suite gives it, and on Populate shows the rows in a details list view, group rows first in each
// group. Selection, focus, hit tests, editing a cell, check boxes, drag and drop, printing and the
// column layout exchange work through the same interfaces; the events go to the wrapper's sink.
// Settings nothing in the suite reads back are kept; methods nothing calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using XtremeReportControl;

namespace XtremeControls
{
	[Guid("363652b5-e61c-4696-9d4c-38858145a119")]
	public class ReportView : UserControl, ReportControl, IEventSource
	{
		readonly ListView list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, Dock = DockStyle.Fill };
		readonly Records records = new Records();
		readonly Columns columns;
		readonly ColumnOrder sortOrder = new ColumnOrder();
		readonly ColumnOrder groupsOrder = new ColumnOrder();
		readonly PaintManager paintManager = new PaintManager();
		readonly Icons icons = new Icons();
		readonly PrintDocument printDocument = new PrintDocument();
		internal readonly Rows RowList = new Rows();
		List<Row> allRows = new List<Row>();
		_DReportControlEvents sink;
		string dragFormat;
		XTPReportDragDrop dragDrop;
		OLEDropConstants oleDropMode;
		FieldChooserView fieldChooser;
		bool filling;

		public ReportView()
		{
			columns = new Columns(this);
			list.SmallImageList = icons.List;
			Controls.Add(list);
			list.SelectedIndexChanged += (s, e) => { if (!filling) sink?.SelectionChanged(); };
			list.ItemChecked += List_ItemChecked;
			list.ColumnClick += List_ColumnClick;
			list.ColumnWidthChanged += (s, e) => { if (!filling) ((Column)list.Columns[e.ColumnIndex].Tag).Width = list.Columns[e.ColumnIndex].Width; };
			list.MouseUp += (s, e) => sink?.MouseUp(Button(e.Button), Shift(), e.X, e.Y);
			list.Resize += (s, e) => SizeColumns();
			// Mono's list view passes no mouse event on from its column header: the header's own are.
			if (typeof(ListView).GetField("header_control", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(list) is Control header)
			{
				header.MouseUp += (s, e) => sink?.MouseUp(Button(e.Button), Shift(), header.Left + e.X, header.Top + e.Y);
			}
			list.MouseDoubleClick += List_MouseDoubleClick;
			list.KeyDown += (s, e) => e.Handled = Key(e, true);
			list.KeyUp += (s, e) => e.Handled = Key(e, false);
			list.ItemDrag += List_ItemDrag;
			list.DragEnter += List_DragOver;
			list.DragOver += List_DragOver;
			list.DragDrop += List_DragDrop;
			printDocument.PrintPage += PrintDocument_PrintPage;
		}

		Type IEventSource.Events => typeof(_DReportControlEvents);
		object IEventSource.Sink { set { sink = (_DReportControlEvents)value; } }

		public ReportRecords Records => records;
		public ReportColumns Columns => columns;
		public ReportRows Rows => RowList;
		public ReportSelectedRows SelectedRows => new SelectedRows(this);
		public ReportColumnOrder SortOrder => sortOrder;
		public ReportColumnOrder GroupsOrder => groupsOrder;
		public ReportPaintManager PaintManager => paintManager;
		public ImageManagerIcons Icons { get { return icons; } set { throw new NotSupportedException(); } }
		public ToolTipContext ToolTipContext { get; } = new ToolTips();
		public XtremePrintPreviewOptions PrintPreviewOptions { get; } = new PrintPreviewOptions();
		public bool AllowColumnRemove { get; set; } = true;
		public bool AllowColumnResize { get; set; } = true;
		public bool AutoColumnSizing { get; set; } = true;
		public bool EditOnClick { get; set; }
		public bool EnableMarkup { get; set; }
		public bool MultiSelectionMode { get; set; }
		public bool PreviewMode { get; set; }
		public bool SendContextMenuForWholeHeaderArea { get; set; }
		public bool ShowGroupBox { get; set; }

		public bool AllowColumnReorder
		{
			get { return list.AllowColumnReorder; }
			set { list.AllowColumnReorder = value; }
		}

		public bool MultipleSelection
		{
			get { return list.MultiSelect; }
			set { list.MultiSelect = value; }
		}

		public bool ShowHeader
		{
			get { return list.HeaderStyle != ColumnHeaderStyle.None; }
			set { list.HeaderStyle = value ? ColumnHeaderStyle.Clickable : ColumnHeaderStyle.None; }
		}

		XTPReportBorderStyle _DReportControl.BorderStyle
		{
			get { return list.BorderStyle == System.Windows.Forms.BorderStyle.None ? XTPReportBorderStyle.xtpBorderNone : XTPReportBorderStyle.xtpBorderFlat; }
			set { list.BorderStyle = value == XTPReportBorderStyle.xtpBorderNone ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		public OLEDropConstants OLEDropMode
		{
			get { return oleDropMode; }
			set { oleDropMode = value; list.AllowDrop = value != 0; }
		}

		public FieldChooser FieldChooser
		{
			get { return fieldChooser; }
			set { fieldChooser = (FieldChooserView)value; fieldChooser.Report = this; }
		}

		public ReportRow FocusedRow
		{
			get { return list.FocusedItem?.Tag as Row; }
			set
			{
				ListViewItem item = ((Row)value)?.Item;
				if (item != null)
				{
					item.Focused = true;
					item.Selected = true;
					item.EnsureVisible();
				}
			}
		}

		public int TopRowIndex
		{
			get { return list.TopItem == null ? 0 : list.TopItem.Index; }
			set { if (value >= 0 && value < list.Items.Count) list.TopItem = list.Items[value]; }
		}

		/// <summary>
		/// Rebuilds the rows from the visible records: sorted by the group columns, then by the sort
		/// columns, with a group row before the rows of each group.
		/// </summary>
		public void Populate()
		{
			IEnumerable<Record> data = records.List.Where(r => r.Visible);
			IOrderedEnumerable<Record> sorted = null;
			foreach (Column column in groupsOrder.List.Concat(sortOrder.List))
			{
				Column c = column;
				Comparer<Record> comparer = Comparer<Record>.Create((a, b) => (c.SortAscending ? 1 : -1) * Compare(Item(a, c), Item(b, c)));
				sorted = sorted == null ? data.OrderBy(r => r, comparer) : sorted.ThenBy(r => r, comparer);
			}
			allRows = new List<Row>();
			Row group = null;
			foreach (Record record in sorted ?? data)
			{
				if (groupsOrder.Count > 0)
				{
					string caption = string.Join(", ", groupsOrder.List.Select(c => c.Caption + ": " + Item(record, c)?.Text));
					if (group == null || group.GroupCaption != caption)
					{
						group = new Row(this, null, caption);
						allRows.Add(group);
					}
				}
				Row row = new Row(this, record, null);
				group?.Children.List.Add(row);
				allRows.Add(row);
			}
			Fill();
		}

		public void Redraw() => Fill();

		public void UpdateRecord(ReportRecord Record, bool UpdateChildren) => Fill();

		public bool RemoveRecordEx(ReportRecord Record)
		{
			allRows.RemoveAll(r => r.Record == Record);
			bool removed = records.List.Remove((Record)Record);
			Fill();
			return removed;
		}

		/// <summary>
		/// Shows the rows of expanded groups in the list view, keeping the selected records selected.
		/// </summary>
		internal void Fill()
		{
			HashSet<object> selected = new HashSet<object>(RowList.List.Where(r => r.Selected).Select(r => (object)r.Record ?? r.GroupCaption));
			object focused = list.FocusedItem?.Tag is Row f ? (object)f.Record ?? f.GroupCaption : null;
			filling = true;
			list.BeginUpdate();
			list.Items.Clear();
			list.Columns.Clear();
			List<Column> visible = columns.List.Where(c => c.Visible).ToList();
			foreach (Column column in visible)
			{
				list.Columns.Add(new ColumnHeader { Text = column.Caption, Width = column.Width, Tag = column });
			}
			list.CheckBoxes = records.List.Any(r => r.Items.Any(i => i.HasCheckbox));
			list.GridLines = paintManager.HorizontalGridStyle != XTPReportGridStyle.xtpGridNoLines || paintManager.VerticalGridStyle != XTPReportGridStyle.xtpGridNoLines;
			RowList.List.Clear();
			bool expanded = true;
			foreach (Row row in allRows)
			{
				row.Item = null;
				if (row.GroupRow)
				{
					expanded = row.Expanded;
				}
				else if (!expanded)
				{
					continue;
				}
				row.Item = list.Items.Add(NewItem(row, visible));
				row.Item.Selected = selected.Contains((object)row.Record ?? row.GroupCaption);
				row.Item.Focused = Equals(focused, (object)row.Record ?? row.GroupCaption);
				RowList.List.Add(row);
			}
			SizeColumns();
			list.EndUpdate();
			filling = false;
			fieldChooser?.Fill();
		}

		// AutoColumnSizing shares the view's width among the visible columns in proportion to their widths.
		void SizeColumns()
		{
			int total = list.Columns.Cast<ColumnHeader>().Sum(h => ((Column)h.Tag).Width);
			bool wasFilling = filling;
			filling = true;
			foreach (ColumnHeader header in list.Columns)
				header.Width = AutoColumnSizing && total > 0 ? ((Column)header.Tag).Width * (list.ClientSize.Width - 4) / total : ((Column)header.Tag).Width;
			filling = wasFilling;
		}

		ListViewItem NewItem(Row row, List<Column> visible)
		{
			ListViewItem item = new ListViewItem { Tag = row };
			if (row.GroupRow)
			{
				item.Text = (row.Expanded ? "- " : "+ ") + row.GroupCaption;
				item.Font = new Font(list.Font, FontStyle.Bold);
				item.BackColor = paintManager.GroupIndentColor == 0 ? SystemColors.Control : ColorTranslator.FromOle((int)paintManager.GroupIndentColor);
				return item;
			}
			Record record = (Record)row.Record;
			for (int i = 0; i < visible.Count; i++)
			{
				string text = Item(record, visible[i])?.Text ?? "";
				if (EnableMarkup)
				{
					text = Regex.Replace(text, "<[^>]*>", "");
				}
				if (i == 0) item.Text = text; else item.SubItems.Add(text);
			}
			RecordItem first = visible.Count > 0 ? Item(record, visible[0]) : null;
			RecordItem icon = first != null && first.Icon >= 0 ? first : record.Items.FirstOrDefault(i => i.Icon >= 0);
			item.ImageKey = icon?.Icon.ToString();
			item.Checked = first != null && first.Checked;
			RecordItem colored = record.Items.FirstOrDefault(i => i.ForeColor != 0);
			if (colored != null)
			{
				item.ForeColor = ColorTranslator.FromOle((int)colored.ForeColor);
			}
			item.ToolTipText = string.Join("\n", record.Items.Select(i => i.Tooltip).Concat(new[] { PreviewMode ? record.PreviewText : null }).Where(t => !string.IsNullOrEmpty(t)));
			return item;
		}

		static RecordItem Item(Record record, Column column)
		{
			return column.ItemIndex < record.Items.Count ? record.Items[column.ItemIndex] : null;
		}

		static int Compare(RecordItem a, RecordItem b)
		{
			if (a == null || b == null)
			{
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			}
			if (a.SortPriority != -1 || b.SortPriority != -1)
			{
				return a.SortPriority.CompareTo(b.SortPriority);
			}
			if (a.Value is IComparable value && a.Value.GetType() == b.Value?.GetType())
			{
				return value.CompareTo(b.Value);
			}
			return string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase);
		}

		internal void BestFit(Column column)
		{
			int width = TextRenderer.MeasureText(column.Caption ?? "", list.Font).Width;
			foreach (Record record in records.List)
			{
				width = Math.Max(width, TextRenderer.MeasureText(Item(record, column)?.Text ?? "", list.Font).Width);
			}
			column.Width = width + 12;
			Fill();
		}

		public ReportHitTestInfo HitTest(int x, int y)
		{
			Column column = null;
			int right = 0;
			foreach (ColumnHeader header in list.Columns.Cast<ColumnHeader>().OrderBy(h => h.DisplayIndex))
			{
				right += header.Width;
				if (x < right)
				{
					column = (Column)header.Tag;
					break;
				}
			}
			Row row = list.GetItemAt(x, y)?.Tag as Row;
			if (row != null)
			{
				return new HitTestInfo(XTPReportHitTestInfoCode.xtpHitTestReportArea, row, column, row.GroupRow || column == null ? null : Item((Record)row.Record, column));
			}
			int headerBottom = list.TopItem != null ? list.TopItem.Bounds.Top : ShowHeader ? list.Font.Height + 8 : 0;
			return new HitTestInfo(y < headerBottom ? XTPReportHitTestInfoCode.xtpHitTestHeader : XTPReportHitTestInfoCode.xtpHitTestReportArea, null, column, null);
		}

		/// <summary>
		/// Edits the cell in a text box over it: Enter keeps the text if ValueChanging lets it,
		/// Escape cancels the edit.
		/// </summary>
		public void EditItem(ReportRow Row, ReportColumn Column)
		{
			Row row = (Row)Row;
			Column column = (Column)Column;
			int index = list.Columns.Cast<ColumnHeader>().ToList().FindIndex(h => h.Tag == column);
			if (row?.Item == null || row.GroupRow || index < 0)
			{
				return;
			}
			RecordItem item = Item((Record)row.Record, column);
			TextBox box = new TextBox { Bounds = row.Item.SubItems[index].Bounds, Text = item.Text };
			bool committing = false;
			Action close = () => { list.Controls.Remove(box); box.Dispose(); list.Focus(); };
			Action commit = () =>
			{
				committing = true;
				object value = box.Text;
				bool cancel = false;
				sink?.ValueChanging(row, column, item, ref value, ref cancel);
				if (cancel)
				{
					committing = false;
					box.Focus();
					return;
				}
				item.Value = value;
				close();
				Fill();
				sink?.ValueChanged(row, column, item);
			};
			box.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Enter) commit();
				if (e.KeyCode == Keys.Escape) { committing = true; close(); sink?.EditCanceled(row, column, item); }
			};
			box.LostFocus += (s, e) => { if (!committing && !box.IsDisposed) commit(); };
			list.Controls.Add(box);
			box.Focus();
			if (item.EditOptions != null && ((EditOptions)item.EditOptions).SelectTextOnEdit) box.SelectAll();
		}

		/// <summary>
		/// Shows the record's values and check, set from code, in its row.
		/// </summary>
		internal void ShowItems(Row row)
		{
			if (row.Item == null || list.Columns.Count == 0)
			{
				return;
			}
			bool wasFilling = filling;
			filling = true;
			ListViewItem shown = NewItem(row, list.Columns.Cast<ColumnHeader>().Select(h => (Column)h.Tag).ToList());
			for (int i = 0; i < shown.SubItems.Count; i++)
			{
				row.Item.SubItems[i].Text = shown.SubItems[i].Text;
			}
			row.Item.Checked = shown.Checked;
			filling = wasFilling;
		}

		void List_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			Row row = (Row)e.Item.Tag;
			if (filling || row.GroupRow || columns.List.All(c => !c.Visible))
			{
				return;
			}
			RecordItem item = Item((Record)row.Record, columns.List.First(c => c.Visible));
			item.Checked = e.Item.Checked;
			sink?.ItemCheck(row, item);
		}

		void List_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Column column = (Column)list.Columns[e.Column].Tag;
			if (!column.Sortable)
			{
				return;
			}
			if (sortOrder.Count > 0 && sortOrder.List[0] == column)
			{
				column.SortAscending = !column.SortAscending;
			}
			sortOrder.List.Remove(column);
			sortOrder.List.Insert(0, column);
			Populate();
			sink?.SortOrderChanged();
		}

		void List_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ReportHitTestInfo hit = HitTest(e.X, e.Y);
			if (hit.Row is Row row && row.GroupRow)
			{
				row.Expanded = !row.Expanded;
			}
			else if (hit.Row != null)
			{
				sink?.RowDblClick(hit.Row, hit.Item);
			}
		}

		bool Key(KeyEventArgs e, bool down)
		{
			short code = (short)e.KeyCode;
			if (down) sink?.KeyDown(ref code, Shift()); else sink?.KeyUp(ref code, Shift());
			return code == 0;
		}

		static short Button(MouseButtons button)
		{
			return (short)((button & MouseButtons.Left) != 0 ? 1 : (button & MouseButtons.Right) != 0 ? 2 : (button & MouseButtons.Middle) != 0 ? 4 : 0);
		}

		static short Shift()
		{
			return (short)(((ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 2 : 0) | ((ModifierKeys & Keys.Alt) != 0 ? 4 : 0));
		}

		public int EnableDragDrop(string ClipboardString, XTPReportDragDrop dragDrop)
		{
			dragFormat = ClipboardString;
			this.dragDrop = dragDrop;
			list.AllowDrop |= (dragDrop & XTPReportDragDrop.xtpReportAllowDrop) != 0;
			return 0;
		}

		void List_ItemDrag(object sender, ItemDragEventArgs e)
		{
			DragDropEffects effects = ((dragDrop & XTPReportDragDrop.xtpReportAllowDragCopy) != 0 ? DragDropEffects.Copy : 0) | ((dragDrop & XTPReportDragDrop.xtpReportAllowDragMove) != 0 ? DragDropEffects.Move : 0);
			if (effects == 0)
			{
				return;
			}
			Records dragged = new Records();
			dragged.List.AddRange(RowList.List.Where(r => r.Selected && !r.GroupRow).Select(r => (Record)r.Record));
			sink?.BeginDrag(dragged);
			list.DoDragDrop(new System.Windows.Forms.DataObject(dragFormat, dragFormat), effects);
		}

		void List_DragOver(object sender, DragEventArgs e)
		{
			Point point = list.PointToClient(new Point(e.X, e.Y));
			int effect = (int)((e.AllowedEffect & DragDropEffects.Copy) != 0 ? DragDropEffects.Copy : e.AllowedEffect & DragDropEffects.Move);
			if (oleDropMode != 0)
			{
				sink?.OLEDragOver(new DropData(e.Data), ref effect, Button(MouseButtons), Shift(), point.X, point.Y, 2);
			}
			e.Effect = (DragDropEffects)effect;
		}

		void List_DragDrop(object sender, DragEventArgs e)
		{
			Point point = list.PointToClient(new Point(e.X, e.Y));
			int effect = (int)e.Effect;
			if (oleDropMode != 0)
			{
				sink?.OLEDragDrop(new DropData(e.Data), ref effect, Button(MouseButtons), Shift(), point.X, point.Y);
			}
		}

		public void PrintReport2(bool ShowPrintDialog)
		{
			using (PrintDialog dialog = new PrintDialog { Document = printDocument })
			{
				if (!ShowPrintDialog || dialog.ShowDialog(this) == DialogResult.OK)
				{
					printDocument.Print();
				}
			}
		}

		public void PrintPreview(bool ShowPrintDialog)
		{
			using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = printDocument, Text = PrintPreviewOptions.Title })
			{
				dialog.ShowDialog(this);
			}
		}

		public bool ShowPrintPageSetup()
		{
			using (PageSetupDialog dialog = new PageSetupDialog { Document = printDocument })
			{
				return dialog.ShowDialog(this) == DialogResult.OK;
			}
		}

		void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			float y = e.MarginBounds.Top;
			IEnumerable<string> lines = new[] { string.Join("\t", list.Columns.Cast<ColumnHeader>().Select(h => h.Text)) }
				.Concat(list.Items.Cast<ListViewItem>().Select(i => string.Join("\t", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
			foreach (string line in lines)
			{
				e.Graphics.DrawString(line, list.Font, Brushes.Black, e.MarginBounds.Left, y);
				y += list.Font.GetHeight(e.Graphics);
			}
		}

		/// <summary>
		/// Exchanges the column layout: each column's width and visibility, and the sort and group
		/// columns with their direction.
		/// </summary>
		public void DoPropExchange(XtremeReportControl.PropExchange pPX)
		{
			foreach (Column column in columns.List)
			{
				int width = column.Width, visible = column.Visible ? 1 : 0, ascending = column.SortAscending ? 1 : 0;
				Exchange(pPX, "Column" + column.ItemIndex + ".Width", ref width);
				Exchange(pPX, "Column" + column.ItemIndex + ".Visible", ref visible);
				Exchange(pPX, "Column" + column.ItemIndex + ".Ascending", ref ascending);
				column.Width = width;
				column.Visible = visible != 0;
				column.SortAscending = ascending != 0;
			}
			Exchange(pPX, "Sort", sortOrder);
			Exchange(pPX, "Group", groupsOrder);
		}

		/// <summary>
		/// Loading keeps the value where none was stored; saving always stores it.
		/// </summary>
		static void Exchange(XtremeReportControl.PropExchange pPX, string name, ref int value)
		{
			pPX.ExchangeInt(name, ref value, pPX.Loading ? value : -1);
		}

		void Exchange(XtremeReportControl.PropExchange pPX, string name, ColumnOrder order)
		{
			int count = order.Count;
			Exchange(pPX, name + "Count", ref count);
			List<Column> loaded = new List<Column>();
			for (int i = 0; i < count; i++)
			{
				int itemIndex = i < order.Count ? order.List[i].ItemIndex : -1;
				Exchange(pPX, name + i, ref itemIndex);
				loaded.AddRange(columns.List.Where(c => c.ItemIndex == itemIndex));
			}
			order.List.Clear();
			order.List.AddRange(loaded);
		}

		public ReportRecord AddRecord() => records.Add();
		public ReportRecord InsertRecord(int Index) => records.Insert(Index);
		public void SetImageList(object ImageList) => throw new NotSupportedException();
		public string SaveSettings() => throw new NotSupportedException();
		public void LoadSettings(string Profile) => throw new NotSupportedException();
		public void SetVirtualMode(int RowCount) => throw new NotSupportedException();
		public void EnableToolTips(bool Enable) => throw new NotSupportedException();
		public void SetCustomDraw(XTPReportCustomDraw Flags) => throw new NotSupportedException();
		public void PrintReport(int lHDC) => throw new NotSupportedException();
		public bool RemoveRowEx(ReportRow Row) => throw new NotSupportedException();
		public void Cut() => throw new NotSupportedException();
		public void Copy() => throw new NotSupportedException();
		public void Paste() => throw new NotSupportedException();
		public ReportRecords CreateRecordsFromDropArray(object ByteArray) => throw new NotSupportedException();
		public ReportRecords CreateRecords() => throw new NotSupportedException();
		public int DragRecords(ReportRecords Records) => throw new NotSupportedException();
		public void SetFieldChooserHandle(int hWnd) => throw new NotSupportedException();
		public void SetScrollBars(int hScrollBar, int vScrollBar) => throw new NotSupportedException();
		public void AboutBox() => throw new NotSupportedException();
		public bool SetWatermarkBitmap(int Handle, int Transparency) => throw new NotSupportedException();
		public bool SetWatermarkBitmapFromFile(string Path, int Transparency) => throw new NotSupportedException();
		public void AddRecordEx(ReportRecord Record) => throw new NotSupportedException();
		public void AddRecordEx2(ReportRecord Record, ReportRecord pParentRecord) => throw new NotSupportedException();
		public void AddRecordEx3(ReportRecord Record, ReportRecord pParentRecord, object ChildIndex) => throw new NotSupportedException();
		public void GetElementRect(XTPReportElementRect Flags, ref int left, ref int top, ref int right, ref int bottom) => throw new NotSupportedException();
		public void PopulateHeaderRows() => throw new NotSupportedException();
		public void PopulateFooterRows() => throw new NotSupportedException();
		public object CreatePrintView() => throw new NotSupportedException();

		public int hWnd { get; set; }
		public bool ShowItemsInGroups { get; set; }
		public bool AllowColumnSort { get; set; }
		public bool SkipGroupsFocus { get; set; }
		public bool AllowEdit { get; set; }
		public bool FocusSubItems { get; set; }
		public string FilterText { get; set; }
		public ReportColumn FocusedColumn { get; set; }
		public bool ShowFooter { get; set; }
		bool _DReportControl.RightToLeft { get; set; }
		public bool RightToLeftReading { get; set; }
		public int FreezeColumnsCount { get; set; }
		public int SortLocale { get; set; }
		public bool ReleaseOnDestroy { get; set; }
		public bool FullColumnScrolling { get; set; }
		public int HScrollStep { get; set; }
		public int AutoVScrollTimerResolution { get; set; }
		public bool SortRecordChildren { get; set; }
		public bool ReactivateOnSetFocus { get; set; }
		public bool FilterHiddenColumns { get; set; }
		public bool ShowItemsInGroupsPXDefault { get; set; }
		public bool ShowHeaderRows { get; set; }
		public bool ShowFooterRows { get; set; }
		public bool PinFooterRows { get; set; }
		public bool HeaderRowsAllowEdit { get; set; }
		public bool FooterRowsAllowEdit { get; set; }
		public bool SelectionEnable { get; set; }
		public bool ShowRowFocus { get; set; }
		public bool HeaderRowsAllowAccess { get; set; }
		public bool FooterRowsAllowAccess { get; set; }
		public XTPReportWatermarkAlignment WatermarkAlignment { get; set; }
		public bool HeaderRowsEnableSelection { get; set; }
		public bool FooterRowsEnableSelection { get; set; }
		public int DisableReorderColumnsCount { get; set; }
		public ReportDataManager DataManager { get; set; }
		public XTPReportFilterMode RecordsTreeFilterMode { get; set; }
		public ReportNavigator Navigator => throw new NotSupportedException();
		public ReportPrintOptions PrintOptions => throw new NotSupportedException();
		public bool CanCut => throw new NotSupportedException();
		public bool CanCopy => throw new NotSupportedException();
		public bool CanPaste => throw new NotSupportedException();
		public int PopulatedRecordsCount => throw new NotSupportedException();
		public bool EditMode => list.Controls.OfType<TextBox>().Any();
		public int InplaceEditHwnd => throw new NotSupportedException();
		public ReportRecords HeaderRecords => throw new NotSupportedException();
		public ReportRecords FooterRecords => throw new NotSupportedException();
		public ReportRows HeaderRows => throw new NotSupportedException();
		public ReportRows FooterRows => throw new NotSupportedException();
	}
}
