using System.Collections.Generic;


namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Strategy class for deciding on the order of wizard pages.  It requires a came to start
    /// that specifies the first "Step" in the wizard.  Each wizard step then decides for itself
    /// what steps follow - this is something like the template method pattern.  The paginator itself
    /// just keeps track of the getting steps that should go forwards or back.
    /// </summary>
    class WizardPaginator
    {
        IWizardStep m_startStep;
        IWizardStep m_currentStep;

        /// <summary>
        /// Steps already passed going forward; the top is the step before the current one.
        /// </summary>
        Stack<IWizardStep> m_history = new Stack<IWizardStep>();

        #region outside
        public IWizardStep Current
        {
            get { return m_currentStep; }
        }

        /// <summary>
        /// Are we at the end of the pagination sequence?
        /// </summary>
        /// <returns>yes/no</returns>
        public bool AtEnd
        {
            get
            {
                if (null == m_currentStep)
                {
                    return false;
                }

                return m_currentStep.IsLast;
            }
        }

        /// <summary>
        /// Are we at the start of the pagination sequence?
        /// </summary>
        /// <returns>yes/no</returns>
        public bool AtStart
        {
            get
            {
                if (null == m_currentStep)
                {
                    return false;
                }

                return m_currentStep == m_startStep;
            }
        }

        /// <summary>
        /// Figure out the start step and initialize the paginator
        /// </summary>
        /// <param name="first">The start step.</param>
        public WizardPaginator(IWizardStep first)
        {
            m_startStep = first;
            m_currentStep = first;
        }

        /// <summary>
        /// Start the navigation.  Very first page.
        /// </summary>
        /// <returns>yes/no</returns>
        public bool Begin()
        {
            // Begin works only while the current step is the start step.
            if (null == m_currentStep) { return false; }
            if (m_currentStep != m_startStep) { return false; }

            if (!m_currentStep.OnEnter(ENavigation.Forward, false)) { return false; }
            
            return true;
        }


        /// <summary>
        /// Calculate where the next wizard step goes.  Call OnEnter for the next step
        /// and OnLeave for the current step.
        /// </summary>
        /// <returns>yes/no</returns>
        public bool Next()
        {
            if (m_currentStep == null)
            {
                return false;
            }
            if (m_currentStep.IsLast)
            {
                return false;
            }

            // If the current step refuses to leave, it stays current and is re-entered with a
            // refresh.
            if (!m_currentStep.OnLeave(ENavigation.Forward))
            {
                // failed to go forward, but may have changed the
                // advertised next page, so call page OnEnter refresh
                m_currentStep.OnEnter(ENavigation.Forward, true);

                return false;
            }

            // record our transition
            m_history.Push(m_currentStep);

            m_currentStep = m_currentStep.CalculateNext();
            if (m_currentStep == null)
            {
                // With no next step, the step just left becomes current again and is refreshed.
                m_currentStep = m_history.Pop();
                m_currentStep.OnEnter(ENavigation.Forward, true);
                return false;
            }

            // ask the next page if we can go there
            if (!m_currentStep.OnEnter(ENavigation.Forward, false))
            {
                // The restored step gets no OnEnter call here, although its OnLeave has already
                // run.
                m_currentStep = m_history.Pop();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Go back to the last page.  Call OnLeave for the current page
        /// and OnEnter for the previous page.
        /// </summary>
        /// <returns>yes/no</returns>
        public bool Previous()
        {
            // Back is never allowed from the start step.
            if (m_currentStep != null && m_currentStep == m_startStep)
            {
                return false;
            }

            if (m_history.Count == 0)
            {
                return false;
            }

            IWizardStep current = m_currentStep;

            if (null == m_currentStep)
            {
                // must be at the end of the list
                // pop off first page, but restore later
                m_currentStep = m_history.Peek();
            }
            else
            {
                if (!m_currentStep.OnLeave(ENavigation.Backward))
                {
                    // failed to go back, but may have changed the
                    // advertised next page, so call page OnEnter refresh
                    m_currentStep.OnEnter(ENavigation.Forward, true);

                    return false;
                }

                // peek at the previous step and go there
                m_currentStep = m_history.Peek();
            }

            // On refusal the step that was current (possibly null) is restored and the history is
            // left unchanged.
            if (!m_currentStep.OnEnter(ENavigation.Backward, false))
            {
                m_currentStep = current;
                return false;
            }

            // go back one page and restore histories
            // current is previous
            m_history.Pop();

            return true;
        }
        #endregion

        /// <summary>
        /// Reset the paginator.  Current and history are cleared.
        /// </summary>
        public void Reset()
        {
            // No OnLeave or OnEnter runs here; Begin must be called again to enter the start step.
            m_currentStep = m_startStep;

            m_history.Clear();
        }
    }
}
