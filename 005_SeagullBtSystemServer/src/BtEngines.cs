/*
 * Runs each request synchronously against engines that a subclass supplies through the
 * OnStartEngines, OnExecute, OnAbort and OnStopEngines hooks. Execute registers the request in a
 * shared controller under its GUID, starts the engines and hands the request off. It then polls
 * until the request reports Completed, and it treats a request timeout, or the request's removal
 * from the controller, as failure. Abort and StopAndAbortAll cancel requests by removing them from
 * that controller. Failures come back as messages in the result rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.Server
{
  /// <summary>
  /// BtEngines class.
  /// </summary>
  public abstract class BtEngines
  {
    protected static readonly string BtDataMember1 = "<DATA_MEMBER_1>";
    protected static readonly string BtDataMember2 = "<DATA_MEMBER_2>";

    private BtRequestsController<BtRequest> m_controller = null;
    /// <summary>
    /// These are defaults only; the constructor replaces both interval and timeout from the service
    /// settings.
    /// </summary>
    private int m_pollingInterval = 200;
    private object m_executeLock = new object();
    private double m_timeout = 60 * 1000;
    protected bool m_useTimeout = true;
    protected bool m_allowParallelRequests = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="BtEngines"/> class.
    /// </summary>
    public BtEngines()
    {
      m_timeout = ServiceProperties.DataServiceSettings.EngineTimeout;
      m_allowParallelRequests = ServiceProperties.DataServiceSettings.AllowParallelRequests;
      m_pollingInterval = ServiceProperties.DataServiceSettings.RequestPollingInterval;

      // A non-positive EngineTimeout, e.g. 0, turns timeout sharing off, so Execute serializes
      // every request under the lock and stops the engines after each one.
      m_useTimeout = (m_timeout > 0D);

      // Clamped to at least 1 ms so the polling sleep in Execute is never given zero or a negative
      // value.
      if (m_pollingInterval < 1)
        m_pollingInterval = 1;

      m_controller = new BtRequestsController<BtRequest>(m_timeout);
      // When the controller raises IdleTimeout, the engines are shut down through StopEngines.
      m_controller.IdleTimeout += new EventHandler(m_controller_IdleTimeout);
    }

    /// <summary>
    /// Calls the executable to run the request.
    /// </summary>
    /// <param name="xml">The xml containing the request.</param>
    /// <param name="requestGuid">The GUID used to track the requests.</param>
    /// <returns>The result.</returns>
    public BtRequestResult Execute(string xml, Guid requestGuid)
    {
      BtRequestResult result = null;
      bool bLockTaken = false;

      try
      {
        BtRequest request = CreateRequest(xml);
        // The request is registered before waiting for the lock, so Abort or StopAndAbortAll can
        // cancel a request that is still queued; the Contains checks below then skip it.
        m_controller.Add(requestGuid, request);

        //We use the lock to gurantee exclusivity unless parallel requests are allowed
        //while sharing the Engines via the timeout mechansim
        if (!m_useTimeout || !m_allowParallelRequests)
        {
          // The lock is held until the finally block; with timeouts on and parallel requests
          // allowed, several callers run at once.
          Monitor.Enter(m_executeLock);
          bLockTaken = true;
        }
        try
        {
          if (m_controller.Contains(requestGuid) && !request.TimedOut)
            OnStartEngines();

        }
        catch (Exception ex)
        {
          // A ServiceException already carries a message number and passes through unchanged; any
          // other exception is traced and wrapped.
          if (ex is ServiceException)
            throw;

          string strError = string.Format(BtStrings.IDS_START_ENGINES_ERROR, BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER) + " " +
            DataServiceTrace.ExceptionCompositeMessage(ex);
          DataServiceTrace.TraceVerbose(MsgNum.eMsgNumStartEnginesError, DataServiceTrace.CategoryBtSystemService, strError);
          throw new ServiceException(strError, MsgNum.eMsgNumStartEnginesError);
        }

        try
        {
          if (m_controller.Contains(requestGuid) && !request.TimedOut)
          {
            OnExecute(request);
            // Executing is set only after OnExecute returns, so OnAbort below is called only for
            // requests that were actually handed to the engines.
            request.Executing = true;
          }

          // Nothing in this method sets Completed; the loop waits for another thread to set it.
          while (!request.Completed)
          {
            bool bTimedOut = request.TimedOut;
            // A missing GUID means the request was removed from the controller, as Abort and
            // StopAndAbortAll do.
            bool bAborted = !m_controller.Contains(requestGuid);

            if (bTimedOut || bAborted)
            {
              if (request.Executing)
              {
                try
                {
                  // Errors from OnAbort are swallowed so the timeout or abort exception below
                  // still reaches the caller.
                  OnAbort(request);
                }
                catch
                {
                }
              }

              if (bTimedOut)
                throw new ServiceException(string.Format(BtStrings.IDS_REQUEST_TIMED_OUT, BtStrings.IDS_BARTENDER), MsgNum.eMsgNumRequestTimedOut);
              else
                throw new ServiceException(BtStrings.IDS_REQUEST_ABORTED, MsgNum.eMsgNumRequestAborted);
            }

            // Completion is noticed up to one interval late; at 200 ms, a request that finishes
            // just after a check waits about 200 ms more.
            Thread.Sleep(m_pollingInterval);
          }

          OnComplete(request);
        }
        catch (Exception ex)
        {
          if (ex is ServiceException)
            throw;

          string strMessage = string.Format(BtStrings.IDS_REQUEST_FAILED, BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER) + ": " +
            DataServiceTrace.ExceptionCompositeMessage(ex);
          throw new ServiceException(strMessage, MsgNum.eMsgNumRequestFailed);
        }

        result = request.Result;

        if (!m_useTimeout)
          StopEngines();
      }
      catch (Exception ex)
      {
        // result is still null if the failure happened before it was assigned, so a fresh result
        // is created to carry the error.
        if (result == null)
          result = new BtRequestResult();

        ServiceException serviceException = ex as ServiceException;

        if (serviceException != null)
          result.Messages = new PmtMessage[] { serviceException.PmtMessage };
        else
        {
          string s = string.Format(BtStrings.IDS_REQUEST_FAILED, BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER) + ": " +
            DataServiceTrace.ExceptionCompositeMessage(ex);
          // Exceptions that are not ServiceExceptions, such as those from CreateRequest or the
          // controller, are reported under the request-XML message number.
          result.Messages = new PmtMessage[] { Support.CreateError(s, MsgNum.eMsgNumRequestXmlFileException) };
        }
      }
      finally
      {
        if (bLockTaken)
          Monitor.Exit(m_executeLock);

        m_controller.Remove(requestGuid);
      }

      return result;
    }

    /// <summary>
    /// Aborts running or pending requests.
    /// </summary>
    /// <param name="requestGuid">The GUID used to track the requests.</param>
    public void Abort(Guid requestGuid)
    {
      // This only unregisters the request; the polling loop in Execute sees the missing GUID,
      // calls OnAbort if the request was executing, and returns an aborted message.
      m_controller.Remove(requestGuid);
    }

    /// <summary>
    /// Aborts all running or pending requests and stops the engines.
    /// </summary>
    public void StopAndAbortAll()
    {
      try
      {
        // Clearing first lets every waiting Execute see its request as aborted before the engines
        // stop.
        m_controller.Clear();
        OnStopEngines();
      }
      catch (Exception ex)
      {
        // Failures are traced, not thrown, so callers of shutdown never get an exception.
        string s = String.Format(BtStrings.IDS_STOP_ENGINES_ERROR, BtStrings.IDS_BARTENDER) + ": " +
          DataServiceTrace.ExceptionCompositeMessage(ex);
        DataServiceTrace.TraceVerbose(MsgNum.eMsgNumStopAndAbortAllError, DataServiceTrace.CategoryBtSystemService, s);
      }
    }

    /// <summary>
    /// Stops background engines.
    /// </summary>
    public void StopEngines()
    {
      try
      {
        OnStopEngines();
      }
      catch (Exception ex)
      {
        string s = String.Format(BtStrings.IDS_STOP_ENGINES_ERROR, BtStrings.IDS_BARTENDER) + ": " +
          DataServiceTrace.ExceptionCompositeMessage(ex);
        DataServiceTrace.TraceVerbose(MsgNum.eMsgNumStopEnginesError, DataServiceTrace.CategoryBtSystemService, s);
      }
    }

    /// <summary>
    /// OnStartEngines is called before every request that is still registered, even while engines
    /// from an earlier request are still running.
    /// </summary>
    protected abstract void OnStartEngines();

    protected abstract void OnStopEngines();

    protected abstract void OnExecute(BtRequest request);

    protected abstract void OnAbort(BtRequest request);

    /// <summary>
    /// Called when ready to create the request.
    /// </summary>
    /// <param name="xml">The xml containing the request from the outside world.</param>
    /// <returns>The result.</returns>
    public virtual BtRequest CreateRequest(string xml)
    {
      // A subclass can override this to return a derived BtRequest, which its OnExecute and
      // OnComplete then receive.
      return new BtRequest(xml);
    }

    /// <summary>
    /// Called when ready to complete the request.
    /// </summary>
    /// <param name="request">The request.</param>
    protected virtual void OnComplete(BtRequest request)
    {
    }

    void m_controller_IdleTimeout(object sender, EventArgs e)
    {
      StopEngines();
    }

  }
}
