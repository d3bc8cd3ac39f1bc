/*
 * Maps a bound bool to a Visibility for WPF bindings in one direction only; true gives Visible,
 * false gives Hidden, so the element keeps its layout space, and a null value gives null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PrintStation.Converters
{
	class BoolToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;

			return ((bool)value) ? Visibility.Visible : Visibility.Hidden;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Binding back from Visibility to bool is not supported, so any two-way binding
			// through this converter throws here.
			throw new NotSupportedException();
		}
	}
}
