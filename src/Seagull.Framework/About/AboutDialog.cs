using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Seagull.Framework.About
{
	/// <summary>
	/// The about box: the about graphic, the program's title and subtitle, and the data CollectData
	/// gathers (version, copyright, system and the loaded components) for support.
	/// </summary>
	public class AboutDialog : Form
	{
		private readonly Label titleLabel = new Label();
		private readonly Label subTitleLabel = new Label();
		private readonly TextBox details = new TextBox();
		private readonly Button okButton = new Button();

		public AboutDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 430);
			PictureBox graphic = new PictureBox();
			graphic.Image = ProductData.Graphic();
			graphic.SizeMode = PictureBoxSizeMode.StretchImage;
			graphic.SetBounds(0, 0, 480, 120);
			titleLabel.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
			titleLabel.SetBounds(12, 130, 456, 28);
			subTitleLabel.SetBounds(12, 160, 456, 20);
			details.Multiline = details.ReadOnly = true;
			details.ScrollBars = ScrollBars.Vertical;
			details.TabStop = false;
			details.SetBounds(12, 188, 456, 196);
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(393, 395, 75, 25);
			Controls.AddRange(new Control[] { graphic, titleLabel, subTitleLabel, details, okButton });
			AcceptButton = CancelButton = okButton;
		}

		/// <summary>
		/// The culture of the dialog's own texts; the current UI culture when not set.
		/// </summary>
		public CultureInfo Culture { get; set; }

		public string Title
		{
			get { return titleLabel.Text; }
			set { titleLabel.Text = value; }
		}

		public string SubTitle
		{
			get { return subTitleLabel.Text; }
			set { subTitleLabel.Text = value; }
		}

		public void CollectData()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine(ProductData.VersionText(Culture));
			text.AppendLine(ProductData.Copyright);
			text.AppendLine(Environment.OSVersion.VersionString);
			text.AppendLine(".NET " + Environment.Version);
			text.AppendLine();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				text.AppendLine(assembly.GetName().Name + " " + assembly.GetName().Version);
			details.Text = text.ToString();
		}

		/// <summary>
		/// Places the dialog centred on the owner's bounds (screen coordinates), for owners that
		/// are not Windows Forms windows.
		/// </summary>
		public void CenterOnOwner(int left, int top, int width, int height)
		{
			StartPosition = FormStartPosition.Manual;
			Location = new Point(left + (width - Width) / 2, top + (height - Height) / 2);
		}

		protected override void OnLoad(EventArgs e)
		{
			Text = string.Format(ProductData.GetString("About", Culture), Title);
			okButton.Text = ProductData.GetString("OK", Culture);
			base.OnLoad(e);
		}
	}
}
