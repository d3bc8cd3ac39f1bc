using System;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Microsoft.Win32;
using Seagull.BtSystem.DevExpressUtil;

namespace Seagull.DataViewer
{
	/// <summary>
	/// The filter panel of a view: a view combo (one entry is the custom view, with its criteria box), a
	/// time span combo whose last entry is a range of dates and times, and the panel's height in each state.
	/// </summary>
	public class CustomFilterManager
	{
		private readonly LayoutControl m_layout;
		private readonly LayoutControlGroup m_group;
		private readonly LayoutControlItem m_dateFrom, m_dateTo, m_timeFrom, m_timeTo, m_view, m_timeSpan, m_filter;
		private readonly string m_timeField;
		private bool m_allowCustomFilter = true;

		public CustomFilterManager(LayoutControl layout, LayoutControlGroup group, LayoutControlItem dateFrom, LayoutControlItem dateTo,
			LayoutControlItem timeFrom, LayoutControlItem timeTo, LayoutControlItem view, LayoutControlItem timeSpan, LayoutControlItem filter, string timeField)
		{
			m_layout = layout;
			m_group = group;
			m_dateFrom = dateFrom;
			m_dateTo = dateTo;
			m_timeFrom = timeFrom;
			m_timeTo = timeTo;
			m_view = view;
			m_timeSpan = timeSpan;
			m_filter = filter;
			m_timeField = timeField;
			ViewCombo.SelectedIndexChanged += (s, e) => { Update(); ViewChanged?.Invoke(this, EventArgs.Empty); FilterUpdateNeeded?.Invoke(this, EventArgs.Empty); };
			TimeSpanCombo.SelectedIndexChanged += (s, e) => { Update(); FilterUpdateNeeded?.Invoke(this, EventArgs.Empty); };
		}

		/// <summary>
		/// Raised when the chosen view or time span changed the rows to show.
		/// </summary>
		public event EventHandler FilterUpdateNeeded;

		public event EventHandler ViewChanged;

		/// <summary>
		/// The view combo's entry of the custom view.
		/// </summary>
		public int CustomViewIndex { get; set; } = -1;

		public int HeightCustomFilter { get; set; }
		public int HeightGroupHidden { get; set; }
		public int HeightTimeSpanCustom { get; set; }
		public int HeightTimeSpanNoCustom { get; set; }

		public bool IsCustomFilterMode
		{
			get { return ViewCombo.SelectedIndex == CustomViewIndex; }
		}

		/// <summary>
		/// Whether the filter panel shows (the plug-in's custom link); it is hidden otherwise.
		/// </summary>
		public bool AllowCustomFilter
		{
			get { return m_allowCustomFilter; }
			set { m_allowCustomFilter = value; Update(); }
		}

		private ComboBoxEdit ViewCombo => (ComboBoxEdit)m_view.Control;
		private ComboBoxEdit TimeSpanCombo => (ComboBoxEdit)m_timeSpan.Control;
		private bool IsTimeRange => TimeSpanCombo.SelectedIndex == (int)TimeSpans.All + 1;

		/// <summary>
		/// The criteria of the time span chosen in the panel on the view's time field (UTC ticks).
		/// </summary>
		public string TimeFilterString
		{
			get
			{
				int index = TimeSpanCombo.SelectedIndex;
				if (!IsTimeRange)
					return index < 0 ? "" : ViewerPluginHelper.CreateFilterString((TimeSpans)index, m_timeField);
				DateTime from = Moment(m_dateFrom, m_timeFrom);
				DateTime to = Moment(m_dateTo, m_timeTo);
				if (from > to)
				{
					DateTime swap = from;
					from = to;
					to = swap;
				}
				return "[" + m_timeField + "] >= " + from.ToUniversalTime().Ticks + " And [" + m_timeField + "] <= " + to.ToUniversalTime().Ticks;
			}
		}

		private static DateTime Moment(LayoutControlItem date, LayoutControlItem time)
		{
			return ((DateEdit)date.Control).DateTime.Date + ((TimeEdit)time.Control).Time.TimeOfDay;
		}

		/// <summary>
		/// Shows the panel's items for the chosen view and time span, at the panel's height for that state.
		/// </summary>
		public void Update()
		{
			bool custom = m_allowCustomFilter && IsCustomFilterMode;
			bool range = m_allowCustomFilter && IsTimeRange;
			m_group.Visibility = m_allowCustomFilter ? LayoutVisibility.Always : LayoutVisibility.Never;
			m_filter.Visibility = custom ? LayoutVisibility.Always : LayoutVisibility.Never;
			foreach (LayoutControlItem item in new[] { m_dateFrom, m_dateTo, m_timeFrom, m_timeTo })
				item.Visibility = range ? LayoutVisibility.Always : LayoutVisibility.Never;
			int height = !m_allowCustomFilter ? HeightGroupHidden : custom ? HeightCustomFilter : range ? HeightTimeSpanCustom : HeightTimeSpanNoCustom;
			if (height > 0)
				m_layout.Height = height;
			m_layout.PerformLayout();
			m_layout.Invalidate();
		}

		public void LoadFromRegistry(RegistryKey key)
		{
			ViewCombo.SelectedIndex = (int)key.GetValue("View", ViewCombo.SelectedIndex);
			TimeSpanCombo.SelectedIndex = (int)key.GetValue("TimeSpan", TimeSpanCombo.SelectedIndex);
			object value;
			if ((value = key.GetValue("DateFromFT")) is long)
				((DateEdit)m_dateFrom.Control).DateTime = DateTime.FromFileTime((long)value);
			if ((value = key.GetValue("DateToFT")) is long)
				((DateEdit)m_dateTo.Control).DateTime = DateTime.FromFileTime((long)value);
			if ((value = key.GetValue("TimeFromFT")) is long)
				((TimeEdit)m_timeFrom.Control).Time = DateTime.FromFileTime((long)value);
			if ((value = key.GetValue("TimeToFT")) is long)
				((TimeEdit)m_timeTo.Control).Time = DateTime.FromFileTime((long)value);
			if ((value = key.GetValue("FilterExpanded")) is string)
				m_group.Expanded = bool.Parse((string)value);
			if ((value = key.GetValue("Filter")) is string && m_filter.Control is SFilterControl)
				((SFilterControl)m_filter.Control).FilterString = (string)value;
			Update();
		}

		public void SaveToRegistry(RegistryKey key)
		{
			key.SetValue("View", ViewCombo.SelectedIndex);
			key.SetValue("TimeSpan", TimeSpanCombo.SelectedIndex);
			key.SetValue("DateFromFT", ((DateEdit)m_dateFrom.Control).DateTime.ToFileTime(), RegistryValueKind.QWord);
			key.SetValue("DateToFT", ((DateEdit)m_dateTo.Control).DateTime.ToFileTime(), RegistryValueKind.QWord);
			key.SetValue("TimeFromFT", ((TimeEdit)m_timeFrom.Control).Time.ToFileTime(), RegistryValueKind.QWord);
			key.SetValue("TimeToFT", ((TimeEdit)m_timeTo.Control).Time.ToFileTime(), RegistryValueKind.QWord);
			key.SetValue("FilterExpanded", m_group.Expanded.ToString());
			if (m_filter.Control is SFilterControl filter)
				key.SetValue("Filter", filter.FilterString);
		}
	}
}
