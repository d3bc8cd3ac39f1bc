using System.Threading;

namespace Seagull.BtSystem.Server
{
  public class BtRequest
  {
    protected object m_lock = new object();
    private string m_xml;
    private bool m_executing = false;
    private bool m_completed = false;
    private BtRequestResult m_result = new BtRequestResult();
    private bool m_timedOut = false;
    private System.Timers.Timer m_timer;

    /// <summary>
    /// Used by the receiver thread to indicae that the request is being executed.
    /// </summary>
    /// <value></value>
    public bool Executing
    {
      get
      {
        lock (m_lock)
        {
          return m_executing;
        }
      }
      set
      {
        lock (m_lock)
        {
          m_executing = value;
        }
      }
    }

    /// <summary>
    /// Used by the receiver thread to indicae that the request is completed.
    /// </summary>
    /// <value></value>
    public bool Completed
    {
      get
      {
        lock (m_lock)
        {
          return m_completed;
        }
      }
      set
      {
        lock (m_lock)
        {
          if (value)
          {
            // Setting false is ignored, so once completed a request stays completed; this also
            // stops the timeout timer.
            m_completed = value;
            if (m_timer != null)
              m_timer.Stop();
          }
        }
      }
    }

    /// <summary>
    /// Indicates that the request has timed out.
    /// </summary>
    /// <value></value>
    public bool TimedOut
    {
      get
      {
        lock (m_lock)
        {
          return m_timedOut;
        }
      }
    }

    /// <summary>
    /// Gets the XML.
    /// </summary>
    /// <value>The XML.</value>
    public string Xml
    {
      get
      {
        lock (m_lock)
        {
          return m_xml;
        }
      }
    }

    /// <summary>
    /// The result.
    /// </summary>
    /// <value>The result.</value>
    public BtRequestResult Result
    {
      get
      {
        lock (m_lock)
        {
          return m_result;
        }
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BtRequest"/> class.
    /// </summary>
    /// <param name="xml">The XML.</param>
    public BtRequest(string xml)
    {
      m_xml = xml;

      // Each request has its own timer, separate from the engine timeout given to the controller;
      // a zero or negative setting means the request never times out on its own.
      if (ServiceProperties.DataServiceSettings.RequestTimeout > 0)
      {
        m_timer = new System.Timers.Timer(ServiceProperties.DataServiceSettings.RequestTimeout);
        m_timer.Elapsed += new System.Timers.ElapsedEventHandler(m_timer_Elapsed);
        m_timer.Start();
      }

    }

    public bool IsCompleted()
    {
      lock (m_lock)
      {
        // A timed-out request also counts as finished here, unlike Completed.
        return m_completed || m_timedOut;
      }
    }

    void m_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      lock (m_lock)
      {
        // The timer is stopped under the lock, so it fires at most once and the timeout is set
        // alongside the completion flag.
        m_timer.Stop();
        m_timedOut = true;
      }
    }

  }
}
