using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Seagull.Framework.About
{
	/// <summary>
	/// The window a program shows while it starts: the about graphic with its title, subtitle,
	/// version and the loading step it has reached. One per process; once closed, Instance gives a
	/// new one. It paints itself in one window, as the starting program pumps no messages.
	/// </summary>
	public class Splash : Form
	{
		private static Splash instance;

		private string title = string.Empty;
		private string subTitle = string.Empty;
		private string version = string.Empty;
		private string loadingProgressText = string.Empty;

		public static Splash Instance
		{
			get
			{
				if (instance == null || instance.IsDisposed)
					instance = new Splash();
				return instance;
			}
		}

		private Splash()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			BackgroundImage = ProductData.Graphic();
			BackgroundImageLayout = ImageLayout.None;
			ClientSize = BackgroundImage.Size;
		}

		public string Title
		{
			get { return title; }
			set { title = value ?? string.Empty; Text = title; Repaint(); }
		}

		public string SubTitle
		{
			get { return subTitle; }
			set { subTitle = value ?? string.Empty; Repaint(); }
		}

		public string LoadingProgressText
		{
			get { return loadingProgressText; }
			set { loadingProgressText = value ?? string.Empty; Repaint(); }
		}

		/// <summary>
		/// Reads the running program's version for the splash.
		/// </summary>
		public void CollectData()
		{
			version = ProductData.VersionText(CultureInfo.CurrentUICulture);
			Repaint();
		}

		public new void Show()
		{
			base.Show();
			Refresh();
		}

		private void Repaint()
		{
			if (Visible)
			{
				using (Graphics graphics = CreateGraphics())
					Draw(graphics);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw(e.Graphics);
		}

		private void Draw(Graphics graphics)
		{
			graphics.DrawImage(BackgroundImage, 0, 0);
			using (Font titleFont = new Font(Font.FontFamily, 20f, FontStyle.Bold))
			using (Font subTitleFont = new Font(Font.FontFamily, 11f))
			{
				graphics.DrawString(title, titleFont, Brushes.Black, 24, 60);
				graphics.DrawString(subTitle, subTitleFont, Brushes.Black, 24, 110);
			}
			graphics.DrawString(version, Font, Brushes.Black, 24, 150);
			graphics.DrawString(loadingProgressText, Font, Brushes.DimGray, 24, ClientSize.Height - 40);
		}
	}
}
