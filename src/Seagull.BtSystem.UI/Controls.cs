using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
	/// <summary>
	/// Implemented by views that switch language at run time.
	/// </summary>
	public interface ILocalizable
	{
		void Localize(CultureInfo culture);
		void NonResourceManagerLocalize();
	}

	/// <summary>
	/// A NumericUpDown that keeps typed text it can't accept (empty, not a number, out of range)
	/// instead of silently replacing it, so that its owner can check Text and tell the user.
	/// </summary>
	public class NumericUpDownEx : NumericUpDown
	{
		protected override void ValidateEditText()
		{
			decimal value;
			if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value >= Minimum && value <= Maximum)
				base.ValidateEditText();
		}
	}

	public static class DateTimeExtensions
	{
		/// <summary>
		/// Date and time stamp appended to file names to make them unique.
		/// </summary>
		public const string cnFileDateTime = "_yyyyMMdd_HHmmss";
	}

	/// <summary>
	/// Internet Explorer feature control for the web browser controls of this process.
	/// </summary>
	public static class InternetFeaturesHelper
	{
		private const int FEATURE_DISABLE_NAVIGATION_SOUNDS = 21;
		private const int SET_FEATURE_ON_PROCESS = 0x2;

		[DllImport("urlmon.dll")]
		private static extern int CoInternetSetFeatureEnabled(int featureEntry, int dwFlags, bool fEnable);

		/// <summary>
		/// Stops the click sound on navigation; where there is no urlmon (no such sound) it does nothing.
		/// </summary>
		public static void DisableSound()
		{
			try
			{
				CoInternetSetFeatureEnabled(FEATURE_DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS, true);
			}
			catch (DllNotFoundException)
			{
			}
			catch (EntryPointNotFoundException)
			{
			}
		}
	}
}

// Namespaces that callers import without using a member of them.
namespace Seagull.BtSystem.UI.Component { internal static class NamespaceMarker { } }
namespace Seagull.BtSystem.UI.FunctorLibrary { internal static class NamespaceMarker { } }
