using System;
using System.Collections;
using System.Data;
using Maestro.Library.Networking;

namespace Maestro.Application
{
    /// <summary>
    /// One computer whose Maestro service the NetworkDataCollector polls. Each answer holds only
    /// what changed since the service's time of the previous answer; the collector merges it into
    /// NetworkDataSet, which MainForm hands on to the DataManager.
    /// </summary>
    class NetworkPeer
    {
        private string _name;
        private string _ip;
        private bool _isLocal;
        private volatile bool _canQuery;
        private volatile bool _queryRunning;
        private PeerStatus _peerStatus = PeerStatus.Unknown;
        private DateTime _lastResponseTimeUpdatedAt = DateTime.MinValue;
        private DateTime _previousQueryCompletionTime = DateTime.MinValue;
        private DateTime _sinceTime = DateTime.MinValue;
        private NetworkDataSet _networkDataSet = new NetworkDataSet();

        public NetworkPeer(string name, string ip) : this(name, ip, false)
        {
        }

        public NetworkPeer(string name, string ip, bool isLocal)
        {
            _name = name;
            _ip = ip;
            _isLocal = isLocal;
        }

        public string Name { get { return _name; } set { _name = value; } }
        public string IP { get { return _ip; } set { _ip = value; } }
        public bool IsLocal { get { return _isLocal; } }
        public bool CanQuery { get { return _canQuery; } set { _canQuery = value; } }
        public bool QueryRunning { get { return _queryRunning; } set { _queryRunning = value; } }
        public PeerStatus PeerStatus { get { return _peerStatus; } set { _peerStatus = value; } }
        public DateTime LastResponseTimeUpdatedAt { get { return _lastResponseTimeUpdatedAt; } set { _lastResponseTimeUpdatedAt = value; } }
        public DateTime PreviousQueryCompletionTime { get { return _previousQueryCompletionTime; } set { _previousQueryCompletionTime = value; } }

        /// <summary>
        /// The data received and not yet taken by MainForm; lock it while reading or writing.
        /// </summary>
        public NetworkDataSet NetworkDataSet { get { return _networkDataSet; } }

        /// <summary>
        /// Asks the peer's service for everything changed since its previous answer (everything
        /// after ResetTimestamp). "serverName" lets the service tell a mixed-up name.
        /// </summary>
        public DataSet GetNetworkDataSet()
        {
            Hashtable filter = new Hashtable();
            filter["serverName"] = _name;
            if (_sinceTime != DateTime.MinValue)
            {
                filter["sinceTime"] = _sinceTime;
            }

            PrintManagerProxy proxy = new PrintManagerProxy(String.IsNullOrEmpty(_ip) ? _name : _ip);
            DataSet dataSet = proxy.GetNetworkDataSet(NetworkDataType.All, filter);
            if (dataSet != null && dataSet.ExtendedProperties.Contains("LastUpdatedTimeUTC"))
            {
                _sinceTime = DateTime.FromBinary((long)dataSet.ExtendedProperties["LastUpdatedTimeUTC"]);
            }
            return dataSet;
        }

        public void ResetTimestamp()
        {
            _sinceTime = DateTime.MinValue;
        }
    }
}
