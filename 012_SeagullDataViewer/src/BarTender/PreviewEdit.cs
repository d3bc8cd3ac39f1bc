/*
 * Displays a label preview image and, when no image is set, draws its own "no data" feedback. In
 * that case it overlays a centered text label and, for a failed result that has messages, a link
 * that opens a results dialog. The paint handler measures, places and reveals these two child
 * controls. Setting NullText or NullTextDisplayRectangle hides them again, so the next paint lays
 * them out afresh. Save and copy do nothing without an image, and language changes may arrive off
 * the UI thread, so they are marshalled onto it.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing;
using Seagull.BtSystem.UI;
using System.IO;
using System.Drawing.Imaging;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Reprint;
using Seagull.DataViewer.BarTender.Reprint;
using System.Globalization;

namespace Seagull.DataViewer.BarTender
{
	public class PreviewEdit : PictureEdit, ILocalizable
	{
		private LinkLabel m_detailsLink;
		private Label m_nullText;
		/// <summary>
		/// Result whose success flag and messages decide whether the details link is shown and what
		/// the details dialog displays.
		/// </summary>
		private PmtResult m_result;


		/// <summary>
		/// Area whose width is used to center the overlays horizontally; when it is empty, the
		/// paint handler fills it from the control's bounds.
		/// </summary>
		private Rectangle m_displayRectangle;

		public PmtResult Result
		{
			get
			{
				return m_result;
			}
			set
			{
				m_result = value;
			}
		}

		public Rectangle NullTextDisplayRectangle
		{
			get
			{
				return m_displayRectangle;
			}
			set
			{
				m_displayRectangle = value;

				// Hiding both overlays makes the next paint reposition them against the new
				// rectangle, because the paint handler lays out only overlays that are not
				// visible.
				m_nullText.Visible = false;
				m_detailsLink.Visible = false;
			}
		}

		public string NullText
		{
			get
			{
				return m_nullText.Text;
			}
			set
			{
				m_nullText.Text = value;
				// Hidden so the next paint re-measures the new text and re-centers it.
				m_nullText.Visible = false;
			}
		}

		public PreviewEdit()
		{
			m_displayRectangle = new Rectangle();

			m_detailsLink = new LinkLabel();
			m_detailsLink.Text = BtStrings.IDS_CLICK_FOR_DETAILS;
			m_detailsLink.BackColor = Color.Transparent;
			m_detailsLink.LinkColor = Color.Navy;
			m_detailsLink.ActiveLinkColor = Color.Blue;
			// Tag points back to this edit so the click handler can reach Result from the sender
			// alone.
			m_detailsLink.Tag = this;
			this.Controls.Add( m_detailsLink );

			m_nullText = new Label();
			m_nullText.Text = BtStrings.IDS_NODATA;
			m_nullText.Tag = this;
			m_nullText.AutoSize = false;
			this.Controls.Add( m_nullText );

			// The base editor's null text is a single space, leaving the visible message to
			// m_nullText.
			this.Properties.NullText = " ";
			this.Paint += new PaintEventHandler( PreviewEdit_Paint );
			m_detailsLink.Click += new EventHandler( m_detailsLink_Click );
			// Keeps the link caption in step with the application language.
			GeneralPreferences.LanguageChanging += Localize;
		}

		public void SavePreview()
		{
			if ( this.Image == null )
			{
				return;
			}

			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = DevExpress.XtraEditors.Controls.Localizer.Active.GetLocalizedString( DevExpress.XtraEditors.Controls.StringId.PictureEditSaveFileFilter );
			dialog.Title = DevExpress.XtraEditors.Controls.Localizer.Active.GetLocalizedString( DevExpress.XtraEditors.Controls.StringId.PictureEditSaveFileTitle );
			// FilterIndex is one-based; 3 preselects the third filter entry, which the switch
			// below saves as JPEG.
			dialog.FilterIndex = 3;
			
			if ( dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				FileInfo oFile = new FileInfo( dialog.FileName );
				FileStream stream = null;
				ImageFormat format = null;

				try
				{
					// Any existing file is deleted before FileMode.Create reopens the path.
					if ( oFile.Exists )
					{
						oFile.Delete();
					}

					stream = new FileStream( dialog.FileName, FileMode.Create );

					// The format comes from the chosen filter, not the typed extension: 1 gives
					// BMP, 2 gives GIF, and any other index gives JPEG.
					switch ( dialog.FilterIndex )
					{
						case 1:
							format = ImageFormat.Bmp;
							break;
						case 2:
							format = ImageFormat.Gif;
							break;
						default:
							format = ImageFormat.Jpeg;
							break;
					}

					this.Image.Save( stream, format );
				}
				finally
				{
					// The stream is closed even when Save throws; the exception still reaches the
					// caller.
					if ( stream != null )
					{
						stream.Close();
					}
				}
			}
		}


		public void CopyPreview()
		{
			if ( this.Image == null )
			{
				return;
			}

			Clipboard.SetDataObject( this.Image );
		}

		private void m_detailsLink_Click( object sender, EventArgs e )
		{
			LinkLabel link = sender as LinkLabel;
			// Relies on the Tag set in the constructor; the dialog opens only when a result is
			// present.
			PreviewEdit edit = link.Tag as PreviewEdit;

			if ( edit.Result != null )
			{
				PreviewResultsDialog dialog = new PreviewResultsDialog( edit.Result );
				dialog.ShowDialog();
			}
		}

		private void PreviewEdit_Paint( object sender, PaintEventArgs e )
		{
			try
			{
				// If the image is not null, make sure other null
				// feedback is off then get out.
				if ( this.Image != null )
				{
					m_nullText.Visible = false;
					m_detailsLink.Visible = false;
					return;
				}

				// Make sure we have a size
				if ( m_displayRectangle.IsEmpty )
				{
					// The sender is this edit, and only the Width of its Bounds is used for
					// centering.
					PictureEdit sourceObj = sender as PictureEdit;

					if ( sourceObj != null )
					{
						m_displayRectangle = sourceObj.Bounds;
					}
				}

				// Get the dimension of the text
				SizeF nullSize;
				int horizontalPosition;

				// Null feedback to show
				if ( m_nullText != null && !m_nullText.Visible && m_nullText.Text != string.Empty )
				{
					// Laid out only while hidden and non-empty, so once shown the label keeps its
					// place until a setter hides it.
					nullSize = e.Graphics.MeasureString( m_nullText.Text, this.Font );
					// Centers the text, e.g. width 200 with text 120 wide gives 40; text wider
					// than the area gives a negative value, clamped to 0 below.
					horizontalPosition = System.Convert.ToInt32( ( m_displayRectangle.Width - nullSize.Width ) / 2 );

					if ( horizontalPosition < 0 )
					{
						horizontalPosition = 0;
					}

					// AutoSize is off, so the width is set to the measured text plus 10 pixels.
					m_nullText.Width = ( int ) nullSize.Width + 10;
					// Puts the text two text heights above the vertical middle, while the link
					// sits one text height below it, so the two never overlap.
					m_nullText.Top = System.Convert.ToInt32( ( this.Height / 2 ) - ( nullSize.Height * 2 ) );
					m_nullText.Left = System.Convert.ToInt32( horizontalPosition );
					m_nullText.Visible = true;
				}

				// Details Links
				if ( !m_detailsLink.Visible )
				{
					nullSize = e.Graphics.MeasureString( m_detailsLink.Text, this.Font );
					horizontalPosition = System.Convert.ToInt32( ( m_displayRectangle.Width - nullSize.Width ) / 2 );

					if ( horizontalPosition < 0 )
					{
						horizontalPosition = 0;
					}

					m_detailsLink.Width = ( int ) nullSize.Width + 10;
					m_detailsLink.Top = ( this.Height / 2 ) + ( ( int ) nullSize.Height );
					m_detailsLink.Left = System.Convert.ToInt32( horizontalPosition );
					// The link is positioned on every paint while hidden, but shown only for a
					// failed result with at least one message.
					m_detailsLink.Visible = ( this.Image == null && this.Result != null && !this.Result.Success && this.Result.Messages != null && this.Result.Messages.Length > 0 );
				}
			}
			catch
			{ }
		}

		public void Localize( CultureInfo culture )
		{
			try
			{
				// Localize may be raised from another thread; Invoke runs the update synchronously
				// on the control's thread, and any failure is ignored.
				if ( !this.InvokeRequired )
				{
					LocalizeInvoked( culture );
				}
				else
				{
					this.Invoke( new DelegateCulture( LocalizeInvoked ), culture );
				}
			}
			catch
			{ }
		}

		private void LocalizeInvoked( CultureInfo culture )
		{
			// The culture argument is not read; the text comes from BtStrings as it currently
			// resolves.
			m_detailsLink.Text = BtStrings.IDS_CLICK_FOR_DETAILS;
		}

		public void NonResourceManagerLocalize()
		{ }
	}
}
