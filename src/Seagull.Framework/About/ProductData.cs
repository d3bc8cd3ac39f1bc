using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Seagull.Framework.About
{
	/// <summary>
	/// What the splash and about windows show of the running program: its version, copyright, the
	/// about graphic and their own texts.
	/// </summary>
	internal static class ProductData
	{
		private static readonly ResourceManager strings = new ResourceManager("Seagull.Framework.About.AboutStrings", typeof(ProductData).Assembly);

		internal static Assembly Product
		{
			get { return Assembly.GetEntryAssembly() ?? typeof(ProductData).Assembly; }
		}

		internal static string GetString(string name, CultureInfo culture)
		{
			return strings.GetString(name, culture);
		}

		internal static string VersionText(CultureInfo culture)
		{
			return string.Format(GetString("Version", culture), Product.GetName().Version);
		}

		internal static string Copyright
		{
			get
			{
				AssemblyCopyrightAttribute attribute = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Product, typeof(AssemblyCopyrightAttribute));
				return attribute == null ? string.Empty : attribute.Copyright;
			}
		}

		internal static Image Graphic()
		{
			return new Bitmap(typeof(ProductData).Assembly.GetManifestResourceStream("Seagull.Framework.About.Graphic.png"));
		}
	}
}
