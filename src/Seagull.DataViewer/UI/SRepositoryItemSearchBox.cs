using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace Seagull.DataViewer.DevExpressUtil
{
	/// <summary>
	/// The toolbar search box of a searchable view: its button searches for the text typed, and clears the
	/// search once it found rows.
	/// </summary>
	public class SRepositoryItemSearchBox : RepositoryItem
	{
		private ISupportSearch m_plugin;
		private BarEditItem m_box;
		private BarButtonItem m_button;
		private int m_searchImage;
		private int m_clearImage;
		private bool m_searching;

		/// <summary>
		/// The text the empty box shows.
		/// </summary>
		public string IdleText
		{
			get { return NullText; }
			set { NullText = value; }
		}

		/// <summary>
		/// Raised when the box should take the focus (the search failed).
		/// </summary>
		public event EventHandler QueryFocus;

		public void Initialize(ISupportSearch plugin, BarEditItem box, BarButtonItem button, int searchImageIndex, int clearImageIndex)
		{
			m_plugin = plugin;
			m_box = box;
			m_button = button;
			m_searchImage = searchImageIndex;
			m_clearImage = clearImageIndex;
			m_button.ImageIndex = m_searchImage;
			m_button.ItemClick += OnButtonClick;
			plugin.SuccessfulSearch += s => SetSearching(true);
			plugin.FailedSearch += s => { SetSearching(false); QueryFocus?.Invoke(this, EventArgs.Empty); };
		}

		private void OnButtonClick(object sender, ItemClickEventArgs e)
		{
			if (m_searching)
			{
				m_plugin.ClearSearch();
				m_box.EditValue = null;
				SetSearching(false);
			}
			else
				m_plugin.Search(Convert.ToString(m_box.EditValue));
		}

		private void SetSearching(bool searching)
		{
			m_searching = searching;
			m_button.ImageIndex = searching ? m_clearImage : m_searchImage;
			m_button.Enabled = true;
		}
	}
}
