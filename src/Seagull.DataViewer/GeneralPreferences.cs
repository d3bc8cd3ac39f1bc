using System;
using System.Drawing;
using System.Globalization;
using Microsoft.Win32;
using Seagull.BtSystem.UI;

namespace Seagull.DataViewer
{
	public delegate Image DelegateRetImage();
	public delegate Icon DelegateRetIcon();

	/// <summary>
	/// The viewer's settings: the language, how it runs (viewer or reprint console), the label image
	/// source, units, and the hooks a program sets for its own about graphic and icon.
	/// </summary>
	public static class GeneralPreferences
	{
		public enum LabelImageSources
		{
			DatabaseLabelImage,
			GeneratedLabelImage,
			SaveAndGenerateLabelImage
		}

		private const string LabelImageSourceValue = "LabelImageSource";

		private static CultureInfo m_currentCulture = CultureInfo.CurrentCulture;
		private static LabelImageSources? m_labelImageSource;

		/// <summary>
		/// Raised after the language changed, for the views to load their texts again.
		/// </summary>
		public static event DelegateCulture LanguageChanging;

		public static event DelegateRetImage QueryAboutGraphic;
		public static event DelegateRetIcon QueryAppIcon;

		/// <summary>
		/// Raised by DoAutoRefresh; the viewer refreshes its current view.
		/// </summary>
		internal static event EventHandler AutoRefresh;

		static GeneralPreferences()
		{
			try
			{
				CultureInfo culture = UiHelper.ReadRegistryLanguagePath();
				if (culture != null)
					CurrentCulture = culture;
			}
			catch
			{
			}
			DevExpress.XtraGrid.Localization.GridLocalizer.Active = new Seagull.BtSystem.DevExpressUtil.SGridLocalizer();
			DevExpress.XtraEditors.Controls.Localizer.Active = new Seagull.BtSystem.DevExpressUtil.SLocalizer();
		}

		/// <summary>
		/// Set by the reprint console before the viewer starts: only the reprint plug-in loads.
		/// </summary>
		public static bool RunAsReprintConsole { get; set; }

		public static string DecimalSeparator
		{
			get { return m_currentCulture.NumberFormat.NumberDecimalSeparator; }
		}

		public static CultureInfo CurrentCulture
		{
			get { return m_currentCulture; }
			set
			{
				bool changed = m_currentCulture.LCID != value.LCID;
				m_currentCulture = value;
				System.Threading.Thread.CurrentThread.CurrentUICulture = value;
				System.Threading.Thread.CurrentThread.CurrentCulture = value;
				Seagull.BtSystem.BtStringResources.BtStrings.Culture = value;
				if (changed && LanguageChanging != null)
					LanguageChanging(value);
			}
		}

		/// <summary>
		/// Where the preview takes label images from; kept under the viewer's registry path.
		/// </summary>
		public static LabelImageSources LabelImageSource
		{
			get
			{
				if (m_labelImageSource == null)
				{
					m_labelImageSource = LabelImageSources.DatabaseLabelImage;
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Viewer.RegistryPath))
					{
						object value = key == null ? null : key.GetValue(LabelImageSourceValue);
						if (value is int && Enum.IsDefined(typeof(LabelImageSources), value))
							m_labelImageSource = (LabelImageSources)value;
					}
				}
				return m_labelImageSource.Value;
			}
			set
			{
				m_labelImageSource = value;
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Viewer.RegistryPath))
					key.SetValue(LabelImageSourceValue, (int)value, RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// True while the viewer refreshes its view on its own (DoAutoRefresh) rather than for the user.
		/// </summary>
		public static bool AutoRefreshing { get; private set; }

		/// <summary>
		/// Refreshes the current view, as after a reprint.
		/// </summary>
		public static void DoAutoRefresh()
		{
			AutoRefreshing = true;
			try
			{
				AutoRefresh?.Invoke(null, EventArgs.Empty);
			}
			finally
			{
				AutoRefreshing = false;
			}
		}

		/// <summary>
		/// A label size in thousandths of an inch, in the units of the current region (mm or inches).
		/// </summary>
		public static string GetUnitString(int value)
		{
			bool metric;
			try
			{
				metric = new RegionInfo(m_currentCulture.LCID).IsMetric;
			}
			catch (ArgumentException)
			{
				metric = RegionInfo.CurrentRegion.IsMetric;
			}
			if (metric)
				return (value * 0.0254).ToString("0.##", m_currentCulture) + " mm";
			return (value / 1000.0).ToString("0.###", m_currentCulture) + " in";
		}

		internal static Image AboutGraphic
		{
			get { return QueryAboutGraphic == null ? null : QueryAboutGraphic(); }
		}

		internal static Icon AppIcon
		{
			get { return QueryAppIcon == null ? null : QueryAppIcon(); }
		}
	}
}
