/*
 * Base user control for wizard pages. It holds a page's title, its first and last flags, and a
 * controller that every page shares. It also drives the controller's navigation buttons. Activate
 * leaves wait mode and resets the buttons through PrepareButtons. OnIdle then calls UpdateButtons,
 * which hides Back on the first page and relabels Next as Finish on the last, and sends only the
 * changes it made. Subclasses override these virtual hooks, and every button call is skipped while
 * no controller is set.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Wizard.LogDb
{
	public class BaseWizardPage : UserControl, IWizardPage
	{
		/// <summary>
		/// This field is static, so all pages share one controller. Any constructor that takes a
		/// controller replaces it for every page, and the other constructors leave it as it was.
		/// </summary>
		protected static IWizardController				m_parent;
		internal WizardConfiguration					m_config;
		protected string								m_sTitle;
		protected bool									m_bFirstPage;
		protected bool									m_bLastPage;
		protected NavigationButtonMessage				m_nextMessage;
		protected NavigationButtonMessage				m_backMessage;
		protected NavigationButtonMessage				m_cancelMessage;
		protected NavigationButtonEventArgs				m_navEventArgs;

		public virtual string Title
		{
			get
			{
				return m_sTitle;
			}
			set
			{
				m_sTitle = value;
			}
		}

		public bool IsFirst
		{
			get
			{
				return m_bFirstPage;
			}
			set
			{
				m_bFirstPage = value;
			}
		}

		public bool IsLast
		{
			get
			{
				return m_bLastPage;
			}
			set
			{
				m_bLastPage = value;
			}
		}

		public IWizardController Controller
		{
			get
			{
				return m_parent;
			}
		}

		/// <summary>
		/// Created on first read and reused afterwards, so a Visible or Text value set on the
		/// message stays on it for later UpdateButtons passes.
		/// </summary>
		protected NavigationButtonMessage NextButtonMessage
		{
			get
			{
				if ( m_nextMessage == null )
				{
					m_nextMessage = new NavigationButtonMessage( ENavigationButtons.Forward );
				}
				return m_nextMessage;
			}
		}

		protected NavigationButtonMessage BackButtonMessage
		{
			get
			{
				if ( m_backMessage == null )
				{
					m_backMessage = new NavigationButtonMessage( ENavigationButtons.Backward );
				}
				return m_backMessage;
			}
		}

		protected NavigationButtonMessage CancelButtonMessage
		{
			get
			{
				if ( m_cancelMessage == null )
				{
					m_cancelMessage = new NavigationButtonMessage( ENavigationButtons.Cancel );
				}
				return m_cancelMessage;
			}
		}

		/// <summary>
		/// One args object is reused for every pass, and UpdateButtons clears it before adding
		/// messages.
		/// </summary>
		protected NavigationButtonEventArgs NavigationEventArgs
		{
			get
			{
				if ( m_navEventArgs == null )
				{
					m_navEventArgs = new NavigationButtonEventArgs( null );
				}
				return m_navEventArgs;
			}
		}

		/// <summary>
		/// Leaves the title null, both flags false and the shared controller untouched.
		/// </summary>
		public BaseWizardPage()
		{
		}

		internal BaseWizardPage( string sTitle )
		{
			m_sTitle = sTitle;
		}

		internal BaseWizardPage( IWizardController parent )
		{
			m_parent = parent;
		}

		internal BaseWizardPage( string sTitle, bool bIsStartPage, bool bIsEndPage )
			: this( sTitle )
		{
			m_bFirstPage = bIsStartPage;
			m_bLastPage = bIsEndPage;
		}

		internal BaseWizardPage( string sTitle, IWizardController parent, WizardConfiguration config )
			: this( sTitle )
		{
			m_parent = parent;
			m_config = config;
		}

		internal BaseWizardPage( string sTitle, bool bIsStartPage, bool bIsEndPage, IWizardController parent, WizardConfiguration config )
			: this( sTitle, bIsStartPage, bIsEndPage )
		{
			m_parent = parent;
			m_config = config;
		}

		/// <summary>
		/// Turns off the controller's wait mode and then resets the buttons. This base version
		/// returns true in every case.
		/// </summary>
		public virtual bool Activate( ENavigation direction, bool bRefresh )
		{
			if ( m_parent != null ) m_parent.ShowWaitMode( false );

			PrepareButtons();

			return true;
		}

		public virtual bool Deactivate( ENavigation direction )
		{
			return true;
		}

		public virtual void OnIdle()
		{
			UpdateButtons();
		}

		public virtual void OnProgressUpdate( ProgressChangedEventArgs args )
		{
		}

		protected virtual void PrepareButtons()
		{
			if ( m_parent == null ) return;

			m_parent.ResetNavigationButtons();
		}

		/// <summary>
		/// Adds a message only for each flag that is set. A middle page with both flags false sends
		/// nothing, so its buttons keep the state from the last reset.
		/// </summary>
		protected virtual void UpdateButtons()
		{
			if ( m_parent == null ) return;

			NavigationButtonEventArgs navArgs = NavigationEventArgs;
			navArgs.Clear();

			if ( m_bFirstPage )
			{
				NavigationButtonMessage backMessage = BackButtonMessage;
				backMessage.Visible = false;
				navArgs.Messages.Add( backMessage );
			}

			if ( m_bLastPage )
			{
				NavigationButtonMessage nextMessage = NextButtonMessage;
				nextMessage.Text = BtStrings.IDS_FINISH;
				navArgs.Messages.Add( nextMessage );
			}

			if ( navArgs.Messages.Count > 0 ) m_parent.UpdateNavigationButtons( navArgs );
		}

		 /// <summary>
		 /// Explicit interface implementation that maps IWizardPage.Name onto the control's own
		 /// Name.
		 /// </summary>
		 string IWizardPage.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}		
	}
}
