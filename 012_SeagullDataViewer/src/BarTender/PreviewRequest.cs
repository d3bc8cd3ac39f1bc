/*
 * Data holders for previews: PreviewRequest is a cache entry pairing a LabelPreview with an
 * Accessed flag, LabelPreview holds an image or a failure result, and PreviewReadyEventArgs
 * carries them to PreviewReady handlers.
 */
using System.Drawing;

namespace Seagull.DataViewer.BarTender
{
	internal class PreviewRequest
	{
		public LabelPreview Preview
		{
			get { return m_preview; }
			set { m_preview = value; }
		}

		/// <summary>
		/// Reads set this; cleanup clears it each tick and evicts entries still clear at the next,
		/// so unread previews survive one to two intervals.
		/// </summary>
		public bool Accessed
		{
			get { return m_accessed; }
			set { m_accessed = value; }
		}

		private LabelPreview m_preview;
		private bool m_accessed;
	}

	internal class LabelPreview
	{
		public Image Image
		{
			get { return m_image; }
			set { m_image = value; }
		}

		public string Message
		{
			get { return m_message; }
			set { m_message = value; }
		}

		public BtSystem.Server.PmtResult Result
		{
			get { return m_result; }
			set { m_result = value; }
		}

		private Image m_image;
		private string m_message;
		private BtSystem.Server.PmtResult m_result;
	}

	internal class PreviewReadyEventArgs
	{
		public DataAccess.Label Label
		{
			get { return m_label; }
			set { m_label = value; }
		}

		public LabelPreview Preview
		{
			get { return m_preview; }
			set { m_preview = value; }
		}

		/// <summary>
		/// When true, the cache entry is removed and no failure message is added.
		/// </summary>
		public bool RetryRequest
		{
			get { return m_retryRequest; }
			set { m_retryRequest = value; }
		}

		private DataAccess.Label m_label;
		private LabelPreview m_preview;
		private bool m_retryRequest;
	}
}
