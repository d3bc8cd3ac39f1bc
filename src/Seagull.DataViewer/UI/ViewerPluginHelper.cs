using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace Seagull.DataViewer
{
	/// <summary>
	/// What the plug-ins' views share: the time span filter, its toolbar combo and the view title.
	/// </summary>
	public static class ViewerPluginHelper
	{
		/// <summary>
		/// The criteria keeping the rows whose time (DateTime ticks, UTC) in the field lies within the span;
		/// empty for All.
		/// </summary>
		public static string CreateFilterString(TimeSpans timeSpan, string field)
		{
			DateTime now = DateTime.UtcNow;
			DateTime from;
			switch (timeSpan)
			{
				case TimeSpans.Last24Hours:
					from = now.AddDays(-1);
					break;
				case TimeSpans.LastWeek:
					from = now.AddDays(-7);
					break;
				case TimeSpans.LastMonth:
					from = now.AddMonths(-1);
					break;
				default:
					return "";
			}
			return "[" + field + "] >= " + from.Ticks;
		}

		/// <summary>
		/// Takes the time span chosen in the toolbar combo into the plug-in and shows its view again.
		/// </summary>
		public static void UpdateTimeSpan(IViewerPlugin plugin, RepositoryItemComboBox items, BarEditItem item)
		{
			int index = items.Items.IndexOf(item.EditValue);
			if (index < 0 || !Enum.IsDefined(typeof(TimeSpans), index))
				return;
			plugin.CurrentTimeSpan = (TimeSpans)index;
			plugin.Populate();
		}

		public static void UpdateViewTitle(IViewerPlugin plugin, BarStaticItem title)
		{
			title.Caption = plugin.CurrentFilterName;
		}
	}
}
