using System;
using System.Data;
using System.Xml;
using System.Threading;
using System.Timers;
using System.Diagnostics;
using EventSystem.Router;
using Maestro.Library;
using Maestro.Library.Networking;

namespace Maestro.Service
{
  /// <summary>
  /// A class for holding events that are triggered in the Composite and Cabinet
  /// mode in the system.
  /// </summary>
  public sealed class EventsTable : IDisposable
  {
    #region Class Data Members
    // events older than the purge interval are removed to prevent memory leaks
    private const int _purgeInterval = 60000; // 60 seconds
    /// <summary>
    /// 60000 ms × 1 × 10000 ticks per ms = 600,000,000 ticks, which is 60 s. The product is an int
    /// constant, so an interval above 214748 ms would overflow and fail to compile.
    /// </summary>
    private const long _purgeIntervalIn100NanoSeconds = _purgeInterval * 0000001 * 10000;
    private System.Timers.Timer _purgeTimer;
    private NetworkDataSet _networkDataSet;
    private readonly string _eventsSinceTimeKey;
    private readonly string _eventsLastUpdatedTimeUtcKey;
    private EventRouter _eventRouter;
    private bool _alreadyDisposed = false;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public EventsTable()
    {
      // set-up the events table 
      _networkDataSet = new NetworkDataSet();

      _eventsSinceTimeKey = NetworkDataSet.SinceTimeKey(_networkDataSet.Events.TableName);
      _eventsLastUpdatedTimeUtcKey = NetworkDataSet.LastUpdatedTimeUtcKey(_networkDataSet.Events.TableName);
      _eventRouter = MaestroService.globalEventRouter;
      _eventRouter.OnEventReceived +=
        new EventRouter.EventReceivedHandler(OnEventMessage);

      // set-up timer for time out of events
      _purgeTimer = new System.Timers.Timer();
      _purgeTimer.Elapsed += new ElapsedEventHandler(PurgeStaleEvents);
      _purgeTimer.Interval = _purgeInterval;
      _purgeTimer.AutoReset = true;
      _purgeTimer.Enabled = true;
    }

    /// <summary>
    /// Public implementation of Dispose pattern callable by consumers.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Finalizer.
    /// </summary>
    ~EventsTable()
    {
      Dispose(false);
    }

    /// <summary>
    /// When called with false from the finalizer, the timer and dataset are not touched.
    /// </summary>
    void Dispose(bool disposing)
    {
      if (_alreadyDisposed == false)
      {
        if (disposing)
        {
          _purgeTimer.Dispose();
          _networkDataSet.Dispose();
        }
        _alreadyDisposed = true;
      }
    }

    #endregion

    #region Public Instance Methods
    #region Event Handlers
    /// <summary>
    /// Event Handler that is called when all the events that occur
    /// during a print job are entered into the Managed Print
    /// System context.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventDataArgs"> Event Data</param>
    private void OnEventMessage(object sender, EventDataArgs eventDataArgs)
    {
      try
      {
        NetworkDataSet.EventsRow eventRow;
        // Row creation and insertion take this lock because the purge timer and GetNetworkDataSet
        // use the same table.
        lock (_networkDataSet.Events)
          eventRow = _networkDataSet.Events.NewEventsRow();

        // each stored event gets a unique id and is shown to the end user.
        eventRow.EventGuid = Guid.NewGuid().ToString("B");
        eventRow.Message = eventDataArgs.EventData.Message;
        // A non-numeric MessageID, or Xml that fails to load in RemoveUnusedNodes, throws. The
        // event is then dropped with only a trace.
        eventRow.MessageID = Int32.Parse(eventDataArgs.EventData.MessageID);
        eventRow.Category = eventDataArgs.EventData.CategoryID;
        eventRow.Severity = eventDataArgs.EventData.SeverityID;
        eventRow.ComputerName = eventDataArgs.EventData.ComputerName;
        eventRow.PrinterName = eventDataArgs.EventData.PrinterName;
        eventRow.ContextData = RemoveUnusedNodes(eventDataArgs.EventData.Xml);

        lock (_networkDataSet.Events)
        {
          // The timestamp is taken under the same lock as the snapshot time in GetNetworkDataSet.
          // As long as timestamps don't go backwards, a later request using that time as its
          // since-time misses no row.
          eventRow.UtcTimestamp = TimestampProvider.GetCurrentTimestamp();
          eventRow.LastUpdatedTicks = eventRow.UtcTimestamp.Ticks;
          _networkDataSet.Events.AddEventsRow(eventRow);
        }

        PerformancePublisher pp = PerformancePublisher.Instance;
        PerformanceMsg msg = new PerformanceMsg();
        msg.EventsTotal = 1;
        msg.EventsInTable = _networkDataSet.Events.Count;
        pp.PostResult(msg);
      }
      catch (Exception e)
      {
        if (MaestroService.TraceLevelSwitch.TraceError)
          Trace.TraceError("EventsTable.OnEventMessage   Exception message: {0}\n", e.Message);
      }
    }

    private string RemoveUnusedNodes(string xml)
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xml);
      // Only the first Inventory element directly under the Event root is removed. LoadXml throws
      // on empty or invalid xml.
      XmlNode inventoryNode = doc.SelectSingleNode("/Event/Inventory");
      if (inventoryNode != null)
        inventoryNode.ParentNode.RemoveChild(inventoryNode);
      return doc.OuterXml;
    }
    #endregion
    #region Methods for Access of database tables.

    /// <summary>
    /// Copies the stored events into the given network dataset. When a since
    /// time is given in the filter properties only the events updated after
    /// that time are returned.
    /// </summary>
    /// <param name="nds"> the dataset that receives the events </param>
    /// <param name="dataType"> the requested data types </param>
    /// <param name="filterProperties"> filter for the requested data </param>
    public void GetNetworkDataSet(NetworkDataSet nds, NetworkDataType dataType, System.Collections.Hashtable filterProperties)
    {
      if((dataType & NetworkDataType.Events) == NetworkDataType.Events)
      {
        long filterTicks;
        if (filterProperties != null && filterProperties.ContainsKey(_eventsSinceTimeKey))
        {
          DateTime filterTimestamp = (DateTime)filterProperties[_eventsSinceTimeKey];
          filterTicks = filterTimestamp.Ticks;
        }
        else
        {
          filterTicks = 0;
        }

        string selectionFilter = NetworkDataSet.LastUpdatedTicksFilter(filterTicks);
        
        try
        {
          DateTime currentUTCTime;
          DataRow[] dataRows;
          NetworkDataSet.EventsRow eventRow;

          lock (_networkDataSet.Events)
          {
            currentUTCTime = TimestampProvider.GetCurrentTimestamp();
            // The time is stored even when no rows match, so every request gets a new since-time.
            // ToBinary keeps the DateTime kind.
            nds.ExtendedProperties[_eventsLastUpdatedTimeUtcKey] = currentUTCTime.ToBinary();

            // A since-time of 0, or no since-time at all, returns every stored event, oldest
            // first.
            if (filterTicks > 0)
            {
              dataRows = _networkDataSet.Events.Select(selectionFilter, "UtcTimestamp");
            }
            else
            {
              dataRows = _networkDataSet.Events.Select("", "UtcTimestamp");
            }

            foreach (DataRow dataRow in dataRows)
            {
              eventRow = nds.Events.NewEventsRow();
              eventRow.ItemArray = dataRow.ItemArray;
              nds.Events.Rows.Add(eventRow);
            }
          }
        }
        catch (InvalidOperationException e)
        {
          // A failure of this type while selecting or copying empties the whole stored events
          // table. Other exceptions leave the table as it is. Either way, nds may keep the rows
          // already copied.
          if (MaestroService.TraceLevelSwitch.TraceError)
            Trace.TraceError("EventsTable.GetNetworkDataSet   InvalidOperationException    Exception message: {0}\n", e.Message);
          // NOTE: bug #108032
          // Need to reset the events list when the Select query fails.
          try
          {
            lock (_networkDataSet.Events)
              _networkDataSet.Events.Clear();
          }
          catch (Exception err)
          {
            if (MaestroService.TraceLevelSwitch.TraceError)
              Trace.TraceError("EventsTable.GetNetworkDataSet   Failed while clearing event table.   Exception message: {0}\n", err.Message);
          }
        }
        catch (Exception e)
        {
          if (MaestroService.TraceLevelSwitch.TraceError)
            Trace.TraceError("EventsTable.GetNetworkDataSet   Exception message: {0}\n", e.Message);
        }
      }
    }
    #endregion
    #endregion

    #region Private Instance Methods

    /// <summary>
    /// PurgeStaleEvents:  This callback is trapped when the timer is fired to
    /// erase any events that are older than the timeout interval.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="eventArg"></param>
    private void PurgeStaleEvents(Object source, ElapsedEventArgs eventArg)
    {
      // Count is read outside the lock. An empty table skips the purge and leaves the timer
      // running.
      if (_networkDataSet.Events.Rows.Count > 0)
      {
        // Elapsed can be raised again on another thread while this handler runs, and disabling the
        // timer prevents overlapping purges. Re-enabling it in the finally restarts the 60 s
        // interval.
        _purgeTimer.Enabled = false;

        try
        {
          // Rows with LastUpdatedTicks below now − 600,000,000 are removed. Since the timer also
          // runs every 60 s, an event can stay for up to about 120 s.
          DateTime timeStamp = TimestampProvider.GetCurrentTimestamp();

          // we are comparing long == long or long == DateTime.ticks any others will fail
          String selectionFilter = String.Format("LastUpdatedTicks < {0}", timeStamp.Ticks - _purgeIntervalIn100NanoSeconds);

          DataRow[] dataRows;
          int totRows;
          NetworkDataSet.EventsRow eventRow;

          lock (_networkDataSet.Events)
          {
            dataRows = _networkDataSet.Events.Select(selectionFilter);
            if (dataRows != null)
            {
              totRows = dataRows.GetLength(0);
              foreach (DataRow dataRow in dataRows)
              {
                eventRow = (NetworkDataSet.EventsRow)dataRow;
              
                eventRow.Delete();
              }
              if (totRows > 0)
              {
                // Delete only marks the rows, and AcceptChanges removes them from the table. It
                // also accepts any other pending change in Events.
                _networkDataSet.Events.AcceptChanges();
              }
            }
          }
        }
        catch (Exception err)
        {
          if (MaestroService.TraceLevelSwitch.TraceError)
            Trace.TraceError("EventsTable::PurgeStaleEvents.  Exception Message: {0}\n", err.Message);
        }
        finally
        {
          _purgeTimer.Enabled = true;
        }
      }
    }
    #endregion
  }
}
