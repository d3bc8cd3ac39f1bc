using System;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.DataViewer
{
	/// <summary>
	/// The viewer's frame around one plug-in: its main control above, its details and preview panes below,
	/// each pane under a caption with the plug-in's pane name.
	/// </summary>
	public class PluginControl : UserControl
	{
		private readonly IViewerPlugin m_plugin;
		private readonly SplitContainer m_mainSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
		private readonly SplitContainer m_paneSplit = new SplitContainer { Dock = DockStyle.Fill };
		private readonly Label m_detailsCaption = Caption();
		private readonly Label m_previewCaption = Caption();
		private bool m_detailsVisible = true;
		private bool m_previewVisible = true;

		public PluginControl(IViewerPlugin plugin)
		{
			m_plugin = plugin;
			Dock = DockStyle.Fill;
			Controls.Add(m_mainSplit);
			m_mainSplit.Panel1.Controls.Add(Fill(plugin.MainControl));
			m_mainSplit.Panel2.Controls.Add(m_paneSplit);
			m_paneSplit.Panel1.Controls.Add(Fill(plugin.DetailControl));
			m_paneSplit.Panel1.Controls.Add(m_detailsCaption);
			m_paneSplit.Panel2.Controls.Add(Fill(plugin.PreviewControl));
			m_paneSplit.Panel2.Controls.Add(m_previewCaption);
			UpdatePanes();
			plugin.MyPluginControl = this;
			UpdatePanelNames();
		}

		public IViewerPlugin Plugin
		{
			get { return m_plugin; }
		}

		public bool DetailsVisible
		{
			get { return m_detailsVisible; }
			set { m_detailsVisible = value; UpdatePanes(); }
		}

		public bool PreviewVisible
		{
			get { return m_previewVisible; }
			set { m_previewVisible = value; UpdatePanes(); }
		}

		/// <summary>
		/// Shows the plug-in's current names of its details and preview panes.
		/// </summary>
		public void UpdatePanelNames()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(UpdatePanelNames));
				return;
			}
			m_detailsCaption.Text = m_plugin.DetailsName;
			m_previewCaption.Text = m_plugin.PreviewName;
		}

		/// <summary>
		/// The preview control's minimum size changed: the preview pane is widened to hold it.
		/// </summary>
		public void PreviewMinSizeChanged()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(PreviewMinSizeChanged));
				return;
			}
			Control preview = m_plugin.PreviewControl;
			if (preview == null)
				return;
			int width = preview.MinimumSize.Width;
			if (width > 0 && width < m_paneSplit.Width - m_paneSplit.Panel1MinSize - m_paneSplit.SplitterWidth)
			{
				m_paneSplit.Panel2MinSize = width;
				if (m_paneSplit.Width - m_paneSplit.SplitterDistance - m_paneSplit.SplitterWidth < width)
					m_paneSplit.SplitterDistance = m_paneSplit.Width - width - m_paneSplit.SplitterWidth;
			}
		}

		private void UpdatePanes()
		{
			bool details = m_detailsVisible && m_plugin.DetailControl != null;
			bool preview = m_previewVisible && m_plugin.PreviewControl != null;
			m_mainSplit.Panel2Collapsed = !details && !preview;
			if (details || preview)
			{
				m_paneSplit.Panel1Collapsed = !details;
				m_paneSplit.Panel2Collapsed = !preview;
			}
		}

		private static Label Caption()
		{
			return new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
		}

		private static Control Fill(Control control)
		{
			if (control == null)
				return new Panel();
			control.Dock = DockStyle.Fill;
			return control;
		}
	}
}
