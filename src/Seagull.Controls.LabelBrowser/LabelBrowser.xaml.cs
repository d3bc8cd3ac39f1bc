using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Seagull.Controls.LabelBrowser.Core;

namespace Seagull.Controls.LabelBrowser
{
	/// <summary>
	/// Shows the files its site finds in LabelFolder as thumbnails or tiles, and runs an item's
	/// ExecuteCommand on a click (SingleClickToPrint) or a double click. Thumbnails and comments are
	/// made on a worker thread.
	/// </summary>
	public partial class LabelBrowser : UserControl
	{
		public enum BrowserView
		{
			Thumbnails,
			Tiles
		}

		public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom", typeof(double), typeof(LabelBrowser), new UIPropertyMetadata(1.0, ZoomChanged));

		private readonly BlockingCollection<BrowserItem> _backgroundWork = new BlockingCollection<BrowserItem>();
		private Dictionary<FileItem, BrowserItem> _items = new Dictionary<FileItem, BrowserItem>();
		private BrowserView _view;
		private int _tileViewColumns = 2;
		private DateTime _lastExecute = DateTime.MinValue;

		public LabelBrowser()
		{
			InitializeComponent();
			this.Site = new BrowserSite();
			this.Site.Changed += Site_Changed;
			this.View = BrowserView.Thumbnails;
			Thread worker = new Thread(DoBackgroundWork);
			worker.IsBackground = true;
			worker.Start();
		}

		public BrowserSite Site { get; private set; }

		public double Zoom
		{
			get { return (double)GetValue(ZoomProperty); }
			set { SetValue(ZoomProperty, value); }
		}

		/// <summary>
		/// Clicks this soon after an item's command ran are ignored, so one click runs it once.
		/// </summary>
		public int ClickWaitMilliseconds { get; set; }

		public bool SingleClickToPrint { get; set; }

		public bool HasError
		{
			get { return this.Site.HasError; }
		}

		public BrowserView View
		{
			get { return _view; }
			set { _view = value; ApplyView(); }
		}

		public int TileViewColumns
		{
			get { return _tileViewColumns; }
			set { _tileViewColumns = value; ApplyView(); }
		}

		public string LabelFolder
		{
			get { return this.Site.Folder; }
			set { this.Site.Folder = value; Invalidate(); }
		}

		/// <summary>
		/// Shows the site's files again in its sort order; a new or changed file gets a new item whose
		/// thumbnail is queued for the worker.
		/// </summary>
		public void Invalidate()
		{
			Dictionary<FileItem, BrowserItem> items = new Dictionary<FileItem, BrowserItem>();
			List<BrowserItem> shown = new List<BrowserItem>();
			foreach (FileItem file in this.Site.GetSortedFiles())
			{
				BrowserItem item;
				if (file.Changed || !_items.TryGetValue(file, out item))
				{
					file.Changed = false;
					item = new BrowserItem(file.FileInfo, file.FileType);
					if (!_backgroundWork.IsAddingCompleted)
						_backgroundWork.Add(item);
				}
				items[file] = item;
				shown.Add(item);
			}
			_items = items;
			_list.ItemsSource = shown;
			_errorText.Text = this.Site.ErrorMessage;
			_errorText.Visibility = this.HasError ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Stops the folder watchers and the thumbnail worker.
		/// </summary>
		public void Shutdown()
		{
			this.Site.Close();
			_backgroundWork.CompleteAdding();
		}

		private void ApplyView()
		{
			FrameworkElementFactory panel;
			if (_view == BrowserView.Tiles)
			{
				panel = new FrameworkElementFactory(typeof(UniformGrid));
				panel.SetValue(UniformGrid.ColumnsProperty, _tileViewColumns);
				panel.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
			}
			else
			{
				panel = new FrameworkElementFactory(typeof(WrapPanel));
			}
			_list.ItemsPanel = new ItemsPanelTemplate(panel);
			_list.ItemTemplate = (DataTemplate)FindResource(_view == BrowserView.Tiles ? "TileTemplate" : "ThumbnailTemplate");
		}

		private void DoBackgroundWork()
		{
			foreach (BrowserItem item in _backgroundWork.GetConsumingEnumerable())
			{
				try
				{
					item.ExecuteBackgroundWork();
				}
				catch (Exception ex)
				{
					Trace.WriteLine("LabelBrowser thumbnail: " + ex.Message);
				}
			}
		}

		private void Site_Changed(object sender, EventArgs e)
		{
			Dispatcher.BeginInvoke(new Action(Invalidate));
		}

		private static void ZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			LabelBrowser browser = (LabelBrowser)d;
			browser._scale.ScaleX = (double)e.NewValue;
			browser._scale.ScaleY = (double)e.NewValue;
		}

		private void List_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (this.SingleClickToPrint)
				Execute(e);
		}

		private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (!this.SingleClickToPrint)
				Execute(e);
		}

		private void Execute(MouseButtonEventArgs e)
		{
			ListBoxItem container = ItemsControl.ContainerFromElement(_list, e.OriginalSource as DependencyObject) as ListBoxItem;
			if (container == null || (DateTime.Now - _lastExecute).TotalMilliseconds < this.ClickWaitMilliseconds)
				return;
			BrowserItem item = (BrowserItem)container.Content;
			if (item.FileType.ExecuteCommand != null)
			{
				item.FileType.ExecuteCommand.Execute(item);
				_lastExecute = DateTime.Now;
			}
		}
	}
}
