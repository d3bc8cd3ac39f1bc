using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;

namespace Maestro
{
	/// <summary>
	/// The data a print server shares with its peers and the console: computers, printers, jobs,
	/// events, event settings and inventory. Each row carries LastUpdatedTicks (UTC ticks of its
	/// last change), so a caller asks for the rows changed since its last request.
	/// </summary>
	[Serializable]
	public partial class NetworkDataSet : DataSet
	{
		private static readonly Stack<NetworkDataSet> _pool = new Stack<NetworkDataSet>();

		public NetworkDataSet()
		{
			InitClass();
		}

		// The tables are built here and only their rows travel (ExcludeSchema).
		protected NetworkDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context, false)
		{
			InitClass();
			GetSerializationData(info, context);
		}

		private void InitClass()
		{
			DataSetName = "NetworkDataSet";
			Tables.AddRange(new DataTable[] { new ComputersDataTable(), new ComputerStatusDataTable(), new DeletedComputersDataTable(),
				new PrintersDataTable(), new PrinterStatusDataTable(), new PrinterCapabilitiesDataTable(), new DeletedPrintersDataTable(),
				new JobsDataTable(), new JobStatusDataTable(), new EventsDataTable(), new EventSettingsDataTable(),
				new ItemDefinitionDataTable(), new ItemInventoryDataTable(), new ItemLocationDataTable(), new ItemTypeDataTable(),
				new ItemAssociationDataTable() });
			Relate("Computers_Printers", Computers, Printers, "ComputerGuid");
			Relate("Printers_PrinterStatus", Printers, PrinterStatus, "PrinterGuid");
			Relate("Printers_PrinterCapabilities", Printers, PrinterCapabilities, "PrinterGuid");
			Relate("Printers_Jobs", Printers, Jobs, "PrinterGuid");
			Relate("Jobs_JobStatus", Jobs, JobStatus, "JobGuid");
			Relate("ItemDefinition_ItemAssociation", ItemDefinition, ItemAssociation, "ItemGuid");
		}

		public override SchemaSerializationMode SchemaSerializationMode
		{
			get { return SchemaSerializationMode.ExcludeSchema; }
			set { }
		}

		// Relations only navigate: a child row may come before its parent, or without one.
		private void Relate(string name, DataTable parent, DataTable child, string column)
		{
			Relations.Add(new DataRelation(name, parent.Columns[column], child.Columns[column], false));
		}

		public ComputersDataTable Computers { get { return (ComputersDataTable)Tables["Computers"]; } }
		public ComputerStatusDataTable ComputerStatus { get { return (ComputerStatusDataTable)Tables["ComputerStatus"]; } }
		public DeletedComputersDataTable DeletedComputers { get { return (DeletedComputersDataTable)Tables["DeletedComputers"]; } }
		public PrintersDataTable Printers { get { return (PrintersDataTable)Tables["Printers"]; } }
		public PrinterStatusDataTable PrinterStatus { get { return (PrinterStatusDataTable)Tables["PrinterStatus"]; } }
		public PrinterCapabilitiesDataTable PrinterCapabilities { get { return (PrinterCapabilitiesDataTable)Tables["PrinterCapabilities"]; } }
		public DeletedPrintersDataTable DeletedPrinters { get { return (DeletedPrintersDataTable)Tables["DeletedPrinters"]; } }
		public JobsDataTable Jobs { get { return (JobsDataTable)Tables["Jobs"]; } }
		public JobStatusDataTable JobStatus { get { return (JobStatusDataTable)Tables["JobStatus"]; } }
		public EventsDataTable Events { get { return (EventsDataTable)Tables["Events"]; } }
		public EventSettingsDataTable EventSettings { get { return (EventSettingsDataTable)Tables["EventSettings"]; } }
		public ItemDefinitionDataTable ItemDefinition { get { return (ItemDefinitionDataTable)Tables["ItemDefinition"]; } }
		public ItemInventoryDataTable ItemInventory { get { return (ItemInventoryDataTable)Tables["ItemInventory"]; } }
		public ItemLocationDataTable ItemLocation { get { return (ItemLocationDataTable)Tables["ItemLocation"]; } }
		public ItemTypeDataTable ItemType { get { return (ItemTypeDataTable)Tables["ItemType"]; } }
		public ItemAssociationDataTable ItemAssociation { get { return (ItemAssociationDataTable)Tables["ItemAssociation"]; } }

		/// <summary>
		/// Key of a request's filter properties: the time (DateTime UTC) of the caller's last copy of
		/// the table; rows changed since then are returned.
		/// </summary>
		public static string SinceTimeKey(string tableName)
		{
			return tableName + ".SinceTime";
		}

		/// <summary>
		/// Key of the answer's ExtendedProperties: the time (DateTime.ToBinary) the table was
		/// copied, for the caller's next request.
		/// </summary>
		public static string LastUpdatedTimeUtcKey(string tableName)
		{
			return tableName + ".LastUpdatedTimeUTC";
		}

		public static string LastUpdatedTicksFilter(long sinceTimeTicks)
		{
			return "LastUpdatedTicks >= " + sinceTimeTicks;
		}

		/// <summary>
		/// A cleared data set from the pool; hand it back with Release.
		/// </summary>
		public static NetworkDataSet Obtain()
		{
			lock (_pool)
			{
				if (_pool.Count > 0)
					return _pool.Pop();
			}
			return new NetworkDataSet();
		}

		public static void Release(NetworkDataSet nds)
		{
			nds.Clear();
			nds.ExtendedProperties.Clear();
			lock (_pool)
			{
				_pool.Push(nds);
			}
		}

		/// <summary>
		/// Takes in the rows and extended properties of a data set from elsewhere (a peer or a
		/// client); rows with a known key replace the rows held.
		/// </summary>
		public void MergeExternal(DataSet dataSet)
		{
			foreach (System.Collections.DictionaryEntry entry in dataSet.ExtendedProperties)
				ExtendedProperties[entry.Key] = entry.Value;
			Merge(dataSet, false, MissingSchemaAction.Ignore);
		}

		public ComputersRow FindComputerByName(string computerName)
		{
			foreach (ComputersRow row in Computers.Rows)
			{
				if (row.RowState != DataRowState.Deleted && !row.IsNull("ComputerName") && row.ComputerName.EqualInvariantCultureIgnoreCase(computerName))
					return row;
			}
			return null;
		}

		public ComputersRow FindComputer(string computerGuid) { return Computers.FindByComputerGuid(computerGuid); }
		public ComputerStatusRow FindComputerStatus(string computerGuid) { return ComputerStatus.FindByComputerGuid(computerGuid); }
		public PrintersRow FindPrinter(string printerGuid) { return Printers.FindByPrinterGuid(printerGuid); }
		public PrinterStatusRow FindPrinterStatus(string printerGuid) { return PrinterStatus.FindByPrinterGuid(printerGuid); }
		public PrinterCapabilitiesRow FindPrinterCapabilities(string printerGuid) { return PrinterCapabilities.FindByPrinterGuid(printerGuid); }
		public JobsRow FindJob(string jobGuid) { return Jobs.FindByJobGuid(jobGuid); }
		public JobStatusRow FindJobStatus(string jobGuid) { return JobStatus.FindByJobGuid(jobGuid); }
		public EventsRow FindEvent(string eventGuid) { return Events.FindByEventGuid(eventGuid); }
		public PrintersRow[] FindPrinters(string computerGuid) { return Printers.FindRows(row => row.ComputerGuid == computerGuid); }
		public JobsRow[] FindJobs(string printerGuid) { return Jobs.FindRows(row => row.PrinterGuid == printerGuid); }

		/// <summary>
		/// A table of typed rows. Columns are given as "Name[:type] ..." (string when no type); the
		/// first columns up to the key count form the primary key.
		/// </summary>
		public abstract class NetworkDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
		{
			protected NetworkDataTable(string tableName, int keyColumns, string columns)
				: base(tableName)
			{
				foreach (string column in columns.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = column.Split(':');
					DataColumn added = Columns.Add(parts[0], parts.Length > 1 ? ColumnType(parts[1]) : typeof(string));
					if (added.DataType == typeof(bool))
						added.DefaultValue = false;
				}
				DataColumn[] key = new DataColumn[keyColumns];
				for (int i = 0; i < keyColumns; i++)
					key[i] = Columns[i];
				PrimaryKey = key;
			}

			private static Type ColumnType(string name)
			{
				switch (name)
				{
					case "int": return typeof(int);
					case "uint": return typeof(uint);
					case "long": return typeof(long);
					case "ushort": return typeof(ushort);
					case "bool": return typeof(bool);
					case "double": return typeof(double);
					case "DateTime": return typeof(DateTime);
				}
				throw new ArgumentException(name);
			}

			public int Count { get { return Rows.Count; } }
			public TRow this[int index] { get { return (TRow)Rows[index]; } }

			public IEnumerator<TRow> GetEnumerator()
			{
				foreach (TRow row in Rows)
					yield return row;
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

			protected override Type GetRowType() { return typeof(TRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
			}

			protected TRow FindByKey(params object[] key) { return (TRow)Rows.Find(key); }

			internal TRow[] FindRows(Predicate<TRow> match)
			{
				List<TRow> rows = new List<TRow>();
				foreach (TRow row in this)
				{
					if (row.RowState != DataRowState.Deleted && match(row))
						rows.Add(row);
				}
				return rows.ToArray();
			}
		}

		public abstract class NetworkDataRow : DataRow
		{
			protected NetworkDataRow(DataRowBuilder builder) : base(builder) { }

			protected T Get<T>(string column)
			{
				object value = this[column];
				if (value == DBNull.Value)
					throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, Table.TableName), null);
				return (T)value;
			}

			protected TChild[] Children<TChild>(string relation) where TChild : DataRow
			{
				return Array.ConvertAll(GetChildRows(relation), row => (TChild)row);
			}
		}

		public class ComputersDataTable : NetworkDataTable<ComputersRow>
		{
			public ComputersDataTable() : base("Computers", 1, "ComputerGuid ComputerName IpAddress Status Comment Domain DnsDomain DnsName Workgroup OsName OsVersion Processor ProcessorCount:ushort ProcessorName ServiceVersion ProtocolVersion ServiceStartTimeUTC:DateTime SystemStartTimeUTC:DateTime SettingsVersion:int DatabaseConnection ClusterGuid ClusterInfo LastUpdatedTicks:long") { }
			public ComputersRow NewComputersRow() { return (ComputersRow)NewRow(); }
			public void AddComputersRow(ComputersRow row) { Rows.Add(row); }
			public void RemoveComputersRow(ComputersRow row) { Rows.Remove(row); }
			public ComputersRow FindByComputerGuid(string computerGuid) { return FindByKey(computerGuid); }
		}

		public class ComputersRow : NetworkDataRow
		{
			internal ComputersRow(DataRowBuilder builder) : base(builder) { }
			public string ComputerGuid { get { return Get<string>("ComputerGuid"); } set { this["ComputerGuid"] = value; } }
			public string ComputerName { get { return Get<string>("ComputerName"); } set { this["ComputerName"] = value; } }
			public string IpAddress { get { return Get<string>("IpAddress"); } set { this["IpAddress"] = value; } }
			public string Status { get { return Get<string>("Status"); } set { this["Status"] = value; } }
			public string Comment { get { return Get<string>("Comment"); } set { this["Comment"] = value; } }
			public string Domain { get { return Get<string>("Domain"); } set { this["Domain"] = value; } }
			public string DnsDomain { get { return Get<string>("DnsDomain"); } set { this["DnsDomain"] = value; } }
			public string DnsName { get { return Get<string>("DnsName"); } set { this["DnsName"] = value; } }
			public string Workgroup { get { return Get<string>("Workgroup"); } set { this["Workgroup"] = value; } }
			public string OsName { get { return Get<string>("OsName"); } set { this["OsName"] = value; } }
			public string OsVersion { get { return Get<string>("OsVersion"); } set { this["OsVersion"] = value; } }
			public string Processor { get { return Get<string>("Processor"); } set { this["Processor"] = value; } }
			public ushort ProcessorCount { get { return Get<ushort>("ProcessorCount"); } set { this["ProcessorCount"] = value; } }
			public string ProcessorName { get { return Get<string>("ProcessorName"); } set { this["ProcessorName"] = value; } }
			public string ServiceVersion { get { return Get<string>("ServiceVersion"); } set { this["ServiceVersion"] = value; } }
			public string ProtocolVersion { get { return Get<string>("ProtocolVersion"); } set { this["ProtocolVersion"] = value; } }
			public DateTime ServiceStartTimeUTC { get { return Get<DateTime>("ServiceStartTimeUTC"); } set { this["ServiceStartTimeUTC"] = value; } }
			public DateTime SystemStartTimeUTC { get { return Get<DateTime>("SystemStartTimeUTC"); } set { this["SystemStartTimeUTC"] = value; } }
			public int SettingsVersion { get { return Get<int>("SettingsVersion"); } set { this["SettingsVersion"] = value; } }
			public string DatabaseConnection { get { return Get<string>("DatabaseConnection"); } set { this["DatabaseConnection"] = value; } }
			public string ClusterGuid { get { return Get<string>("ClusterGuid"); } set { this["ClusterGuid"] = value; } }
			public string ClusterInfo { get { return Get<string>("ClusterInfo"); } set { this["ClusterInfo"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsIpAddressNull() { return IsNull("IpAddress"); }
			public bool IsStatusNull() { return IsNull("Status"); }
			public bool IsCommentNull() { return IsNull("Comment"); }
			public bool IsDomainNull() { return IsNull("Domain"); }
			public bool IsDnsDomainNull() { return IsNull("DnsDomain"); }
			public bool IsDnsNameNull() { return IsNull("DnsName"); }
			public bool IsWorkgroupNull() { return IsNull("Workgroup"); }
			public bool IsOsNameNull() { return IsNull("OsName"); }
			public bool IsProcessorCountNull() { return IsNull("ProcessorCount"); }
			public bool IsProcessorNameNull() { return IsNull("ProcessorName"); }
			public bool IsServiceVersionNull() { return IsNull("ServiceVersion"); }
			public bool IsClusterGuidNull() { return IsNull("ClusterGuid"); }
			public bool IsClusterInfoNull() { return IsNull("ClusterInfo"); }
			public PrintersRow[] GetPrintersRows() { return Children<PrintersRow>("Computers_Printers"); }
		}

		public class ComputerStatusDataTable : NetworkDataTable<ComputerStatusRow>
		{
			public ComputerStatusDataTable() : base("ComputerStatus", 1, "ComputerGuid LastResponseTimeUTC:DateTime LastUpdatedTicks:long") { }
			public ComputerStatusRow NewComputerStatusRow() { return (ComputerStatusRow)NewRow(); }
			public void AddComputerStatusRow(ComputerStatusRow row) { Rows.Add(row); }
			public void RemoveComputerStatusRow(ComputerStatusRow row) { Rows.Remove(row); }
			public ComputerStatusRow FindByComputerGuid(string computerGuid) { return FindByKey(computerGuid); }
		}

		public class ComputerStatusRow : NetworkDataRow
		{
			internal ComputerStatusRow(DataRowBuilder builder) : base(builder) { }
			public string ComputerGuid { get { return Get<string>("ComputerGuid"); } set { this["ComputerGuid"] = value; } }
			public DateTime LastResponseTimeUTC { get { return Get<DateTime>("LastResponseTimeUTC"); } set { this["LastResponseTimeUTC"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsLastResponseTimeUTCNull() { return IsNull("LastResponseTimeUTC"); }
		}

		public class DeletedComputersDataTable : NetworkDataTable<DeletedComputersRow>
		{
			public DeletedComputersDataTable() : base("DeletedComputers", 1, "ComputerGuid LastUpdatedTicks:long") { }
			public DeletedComputersRow NewDeletedComputersRow() { return (DeletedComputersRow)NewRow(); }
			public void AddDeletedComputersRow(DeletedComputersRow row) { Rows.Add(row); }
			public DeletedComputersRow FindByComputerGuid(string computerGuid) { return FindByKey(computerGuid); }
		}

		public class DeletedComputersRow : NetworkDataRow
		{
			internal DeletedComputersRow(DataRowBuilder builder) : base(builder) { }
			public string ComputerGuid { get { return Get<string>("ComputerGuid"); } set { this["ComputerGuid"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
		}

		public class PrintersDataTable : NetworkDataTable<PrintersRow>
		{
			public PrintersDataTable() : base("Printers", 1, "PrinterGuid ComputerGuid ComputerName PrinterName ShareName PortName ModelName MonitorName Location DriverVersion DriverDate Attributes:uint Priority:int ScheduleStartTime ScheduleUntilTime SecurityDACL SecuritySACL SecurityOwner SecurityGroup LastUpdatedTicks:long") { }
			public DataColumn LocationColumn { get { return Columns["Location"]; } }
			public DataColumn PortNameColumn { get { return Columns["PortName"]; } }
			public DataColumn ShareNameColumn { get { return Columns["ShareName"]; } }
			public PrintersRow NewPrintersRow() { return (PrintersRow)NewRow(); }
			public void AddPrintersRow(PrintersRow row) { Rows.Add(row); }
			public void RemovePrintersRow(PrintersRow row) { Rows.Remove(row); }
			public PrintersRow FindByPrinterGuid(string printerGuid) { return FindByKey(printerGuid); }
		}

		public class PrintersRow : NetworkDataRow
		{
			internal PrintersRow(DataRowBuilder builder) : base(builder) { }
			public string PrinterGuid { get { return Get<string>("PrinterGuid"); } set { this["PrinterGuid"] = value; } }
			public string ComputerGuid { get { return Get<string>("ComputerGuid"); } set { this["ComputerGuid"] = value; } }
			public string ComputerName { get { return Get<string>("ComputerName"); } set { this["ComputerName"] = value; } }
			public string PrinterName { get { return Get<string>("PrinterName"); } set { this["PrinterName"] = value; } }
			public string ShareName { get { return Get<string>("ShareName"); } set { this["ShareName"] = value; } }
			public string PortName { get { return Get<string>("PortName"); } set { this["PortName"] = value; } }
			public string ModelName { get { return Get<string>("ModelName"); } set { this["ModelName"] = value; } }
			public string MonitorName { get { return Get<string>("MonitorName"); } set { this["MonitorName"] = value; } }
			public string Location { get { return Get<string>("Location"); } set { this["Location"] = value; } }
			public string DriverVersion { get { return Get<string>("DriverVersion"); } set { this["DriverVersion"] = value; } }
			public string DriverDate { get { return Get<string>("DriverDate"); } set { this["DriverDate"] = value; } }
			public uint Attributes { get { return Get<uint>("Attributes"); } set { this["Attributes"] = value; } }
			public int Priority { get { return Get<int>("Priority"); } set { this["Priority"] = value; } }
			public string ScheduleStartTime { get { return Get<string>("ScheduleStartTime"); } set { this["ScheduleStartTime"] = value; } }
			public string ScheduleUntilTime { get { return Get<string>("ScheduleUntilTime"); } set { this["ScheduleUntilTime"] = value; } }
			public string SecurityDACL { get { return Get<string>("SecurityDACL"); } set { this["SecurityDACL"] = value; } }
			public string SecuritySACL { get { return Get<string>("SecuritySACL"); } set { this["SecuritySACL"] = value; } }
			public string SecurityOwner { get { return Get<string>("SecurityOwner"); } set { this["SecurityOwner"] = value; } }
			public string SecurityGroup { get { return Get<string>("SecurityGroup"); } set { this["SecurityGroup"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public string FullPrinterName { get { return "\\\\" + ComputerName + "\\" + PrinterName; } }
			public PrinterStatusRow[] GetPrinterStatusRows() { return Children<PrinterStatusRow>("Printers_PrinterStatus"); }
			public PrinterCapabilitiesRow[] GetPrinterCapabilitiesRows() { return Children<PrinterCapabilitiesRow>("Printers_PrinterCapabilities"); }
			public JobsRow[] GetJobsRows() { return Children<JobsRow>("Printers_Jobs"); }
		}

		public class PrinterStatusDataTable : NetworkDataTable<PrinterStatusRow>
		{
			public PrinterStatusDataTable() : base("PrinterStatus", 1, "PrinterGuid Status StatusFlags:uint ExtendedStatusFlags:uint Comment JobCount:int OdometerPages:uint OdometerDistance:double LastUpdatedTicks:long") { }
			public DataColumn StatusColumn { get { return Columns["Status"]; } }
			public DataColumn StatusFlagsColumn { get { return Columns["StatusFlags"]; } }
			public DataColumn ExtendedStatusFlagsColumn { get { return Columns["ExtendedStatusFlags"]; } }
			public DataColumn CommentColumn { get { return Columns["Comment"]; } }
			public PrinterStatusRow NewPrinterStatusRow() { return (PrinterStatusRow)NewRow(); }
			public void AddPrinterStatusRow(PrinterStatusRow row) { Rows.Add(row); }
			public void RemovePrinterStatusRow(PrinterStatusRow row) { Rows.Remove(row); }
			public PrinterStatusRow FindByPrinterGuid(string printerGuid) { return FindByKey(printerGuid); }
		}

		public class PrinterStatusRow : NetworkDataRow
		{
			internal PrinterStatusRow(DataRowBuilder builder) : base(builder) { }
			public string PrinterGuid { get { return Get<string>("PrinterGuid"); } set { this["PrinterGuid"] = value; } }
			public string Status { get { return Get<string>("Status"); } set { this["Status"] = value; } }
			public uint StatusFlags { get { return Get<uint>("StatusFlags"); } set { this["StatusFlags"] = value; } }
			public uint ExtendedStatusFlags { get { return Get<uint>("ExtendedStatusFlags"); } set { this["ExtendedStatusFlags"] = value; } }
			public string Comment { get { return Get<string>("Comment"); } set { this["Comment"] = value; } }
			public int JobCount { get { return Get<int>("JobCount"); } set { this["JobCount"] = value; } }
			public uint OdometerPages { get { return Get<uint>("OdometerPages"); } set { this["OdometerPages"] = value; } }
			public double OdometerDistance { get { return Get<double>("OdometerDistance"); } set { this["OdometerDistance"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			// The printer's state as the console shows it, read from the status flags.
			public bool Error { get { return PrinterUtility.GetPrinterStatusSeverity(ExtendedStatusFlags) == PrinterUtility.PrinterStatusSeverity.Hard || PrinterUtility.IsPrinterStatusOffline(StatusFlags); } }
			public bool Warning { get { return PrinterUtility.GetPrinterStatusSeverity(ExtendedStatusFlags) == PrinterUtility.PrinterStatusSeverity.Soft; } }
			public bool Paused { get { return PrinterUtility.IsPrinterStatusPaused(StatusFlags); } }
		}

		public class PrinterCapabilitiesDataTable : NetworkDataTable<PrinterCapabilitiesRow>
		{
			public PrinterCapabilitiesDataTable() : base("PrinterCapabilities", 1, "PrinterGuid ActionCalibrate:uint ActionCut:uint ActionFeed:uint ActionFlushCache:uint ActionPrintConfiguration:uint ActionPrintFileList:uint ActionPrintFontList:uint ActionPrintFormatList:uint ActionPrintGraphicsList:uint ActionPrintSensorProfile:uint ActionPrintSupportedBarCodes:uint ActionPrintSupportedFonts:uint ActionReset:uint ActionSetLabelLength:uint ActionTestInternal:uint CanCollate:bool CanDuplex:bool CanStaple:bool MaximumCopies:uint MaximumResolution:uint MaximumPrintSpeed:uint MaximumPrintSpeedUnits SupportsColor:bool LastUpdatedTicks:long") { }
			public PrinterCapabilitiesRow NewPrinterCapabilitiesRow() { return (PrinterCapabilitiesRow)NewRow(); }
			public void AddPrinterCapabilitiesRow(PrinterCapabilitiesRow row) { Rows.Add(row); }
			public void RemovePrinterCapabilitiesRow(PrinterCapabilitiesRow row) { Rows.Remove(row); }
			public PrinterCapabilitiesRow FindByPrinterGuid(string printerGuid) { return FindByKey(printerGuid); }
		}

		public class PrinterCapabilitiesRow : NetworkDataRow
		{
			internal PrinterCapabilitiesRow(DataRowBuilder builder) : base(builder) { }
			public string PrinterGuid { get { return Get<string>("PrinterGuid"); } set { this["PrinterGuid"] = value; } }
			public uint ActionCalibrate { get { return Get<uint>("ActionCalibrate"); } set { this["ActionCalibrate"] = value; } }
			public uint ActionCut { get { return Get<uint>("ActionCut"); } set { this["ActionCut"] = value; } }
			public uint ActionFeed { get { return Get<uint>("ActionFeed"); } set { this["ActionFeed"] = value; } }
			public uint ActionFlushCache { get { return Get<uint>("ActionFlushCache"); } set { this["ActionFlushCache"] = value; } }
			public uint ActionPrintConfiguration { get { return Get<uint>("ActionPrintConfiguration"); } set { this["ActionPrintConfiguration"] = value; } }
			public uint ActionPrintFileList { get { return Get<uint>("ActionPrintFileList"); } set { this["ActionPrintFileList"] = value; } }
			public uint ActionPrintFontList { get { return Get<uint>("ActionPrintFontList"); } set { this["ActionPrintFontList"] = value; } }
			public uint ActionPrintFormatList { get { return Get<uint>("ActionPrintFormatList"); } set { this["ActionPrintFormatList"] = value; } }
			public uint ActionPrintGraphicsList { get { return Get<uint>("ActionPrintGraphicsList"); } set { this["ActionPrintGraphicsList"] = value; } }
			public uint ActionPrintSensorProfile { get { return Get<uint>("ActionPrintSensorProfile"); } set { this["ActionPrintSensorProfile"] = value; } }
			public uint ActionPrintSupportedBarCodes { get { return Get<uint>("ActionPrintSupportedBarCodes"); } set { this["ActionPrintSupportedBarCodes"] = value; } }
			public uint ActionPrintSupportedFonts { get { return Get<uint>("ActionPrintSupportedFonts"); } set { this["ActionPrintSupportedFonts"] = value; } }
			public uint ActionReset { get { return Get<uint>("ActionReset"); } set { this["ActionReset"] = value; } }
			public uint ActionSetLabelLength { get { return Get<uint>("ActionSetLabelLength"); } set { this["ActionSetLabelLength"] = value; } }
			public uint ActionTestInternal { get { return Get<uint>("ActionTestInternal"); } set { this["ActionTestInternal"] = value; } }
			public bool CanCollate { get { return Get<bool>("CanCollate"); } set { this["CanCollate"] = value; } }
			public bool CanDuplex { get { return Get<bool>("CanDuplex"); } set { this["CanDuplex"] = value; } }
			public bool CanStaple { get { return Get<bool>("CanStaple"); } set { this["CanStaple"] = value; } }
			public uint MaximumCopies { get { return Get<uint>("MaximumCopies"); } set { this["MaximumCopies"] = value; } }
			public uint MaximumResolution { get { return Get<uint>("MaximumResolution"); } set { this["MaximumResolution"] = value; } }
			public uint MaximumPrintSpeed { get { return Get<uint>("MaximumPrintSpeed"); } set { this["MaximumPrintSpeed"] = value; } }
			public string MaximumPrintSpeedUnits { get { return Get<string>("MaximumPrintSpeedUnits"); } set { this["MaximumPrintSpeedUnits"] = value; } }
			public bool SupportsColor { get { return Get<bool>("SupportsColor"); } set { this["SupportsColor"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsActionCalibrateNull() { return IsNull("ActionCalibrate"); }
			public bool IsActionCutNull() { return IsNull("ActionCut"); }
			public bool IsActionFeedNull() { return IsNull("ActionFeed"); }
			public bool IsActionFlushCacheNull() { return IsNull("ActionFlushCache"); }
			public bool IsActionPrintConfigurationNull() { return IsNull("ActionPrintConfiguration"); }
			public bool IsActionPrintFileListNull() { return IsNull("ActionPrintFileList"); }
			public bool IsActionPrintFontListNull() { return IsNull("ActionPrintFontList"); }
			public bool IsActionPrintFormatListNull() { return IsNull("ActionPrintFormatList"); }
			public bool IsActionPrintGraphicsListNull() { return IsNull("ActionPrintGraphicsList"); }
			public bool IsActionPrintSensorProfileNull() { return IsNull("ActionPrintSensorProfile"); }
			public bool IsActionPrintSupportedBarCodesNull() { return IsNull("ActionPrintSupportedBarCodes"); }
			public bool IsActionPrintSupportedFontsNull() { return IsNull("ActionPrintSupportedFonts"); }
			public bool IsActionResetNull() { return IsNull("ActionReset"); }
			public bool IsActionSetLabelLengthNull() { return IsNull("ActionSetLabelLength"); }
			public bool IsActionTestInternalNull() { return IsNull("ActionTestInternal"); }
			public bool IsCanCollateNull() { return IsNull("CanCollate"); }
			public bool IsCanDuplexNull() { return IsNull("CanDuplex"); }
			public bool IsCanStapleNull() { return IsNull("CanStaple"); }
			public bool IsMaximumResolutionNull() { return IsNull("MaximumResolution"); }
			public bool IsMaximumPrintSpeedNull() { return IsNull("MaximumPrintSpeed"); }
			public bool IsMaximumPrintSpeedUnitsNull() { return IsNull("MaximumPrintSpeedUnits"); }
			public bool IsSupportsColorNull() { return IsNull("SupportsColor"); }
		}

		public class DeletedPrintersDataTable : NetworkDataTable<DeletedPrintersRow>
		{
			public DeletedPrintersDataTable() : base("DeletedPrinters", 1, "PrinterGuid LastUpdatedTicks:long") { }
			public DeletedPrintersRow NewDeletedPrintersRow() { return (DeletedPrintersRow)NewRow(); }
			public void AddDeletedPrintersRow(DeletedPrintersRow row) { Rows.Add(row); }
			public DeletedPrintersRow FindByPrinterGuid(string printerGuid) { return FindByKey(printerGuid); }
		}

		public class DeletedPrintersRow : NetworkDataRow
		{
			internal DeletedPrintersRow(DataRowBuilder builder) : base(builder) { }
			public string PrinterGuid { get { return Get<string>("PrinterGuid"); } set { this["PrinterGuid"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
		}

		public class JobsDataTable : NetworkDataTable<JobsRow>
		{
			public JobsDataTable() : base("Jobs", 1, "JobGuid SpoolerID:int PrinterGuid PrinterName ComputerGuid ComputerName DocumentName UserName MachineName DataType PrintProcessor NotifyUser SubmittedTime:DateTime SchedulePriority:int ScheduleStartTime ScheduleUntilTime LastUpdatedTicks:long") { }
			public DataColumn DocumentNameColumn { get { return Columns["DocumentName"]; } }
			public DataColumn NotifyUserColumn { get { return Columns["NotifyUser"]; } }
			public JobsRow NewJobsRow() { return (JobsRow)NewRow(); }
			public void AddJobsRow(JobsRow row) { Rows.Add(row); }
			public void RemoveJobsRow(JobsRow row) { Rows.Remove(row); }
			public JobsRow FindByJobGuid(string jobGuid) { return FindByKey(jobGuid); }
		}

		public class JobsRow : NetworkDataRow
		{
			internal JobsRow(DataRowBuilder builder) : base(builder) { }
			public string JobGuid { get { return Get<string>("JobGuid"); } set { this["JobGuid"] = value; } }
			public int SpoolerID { get { return Get<int>("SpoolerID"); } set { this["SpoolerID"] = value; } }
			public string PrinterGuid { get { return Get<string>("PrinterGuid"); } set { this["PrinterGuid"] = value; } }
			public string PrinterName { get { return Get<string>("PrinterName"); } set { this["PrinterName"] = value; } }
			public string ComputerGuid { get { return Get<string>("ComputerGuid"); } set { this["ComputerGuid"] = value; } }
			public string ComputerName { get { return Get<string>("ComputerName"); } set { this["ComputerName"] = value; } }
			public string DocumentName { get { return Get<string>("DocumentName"); } set { this["DocumentName"] = value; } }
			public string UserName { get { return Get<string>("UserName"); } set { this["UserName"] = value; } }
			public string MachineName { get { return Get<string>("MachineName"); } set { this["MachineName"] = value; } }
			public string DataType { get { return Get<string>("DataType"); } set { this["DataType"] = value; } }
			public string PrintProcessor { get { return Get<string>("PrintProcessor"); } set { this["PrintProcessor"] = value; } }
			public string NotifyUser { get { return Get<string>("NotifyUser"); } set { this["NotifyUser"] = value; } }
			public DateTime SubmittedTime { get { return Get<DateTime>("SubmittedTime"); } set { this["SubmittedTime"] = value; } }
			public int SchedulePriority { get { return Get<int>("SchedulePriority"); } set { this["SchedulePriority"] = value; } }
			public string ScheduleStartTime { get { return Get<string>("ScheduleStartTime"); } set { this["ScheduleStartTime"] = value; } }
			public string ScheduleUntilTime { get { return Get<string>("ScheduleUntilTime"); } set { this["ScheduleUntilTime"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public JobStatusRow[] GetJobStatusRows() { return Children<JobStatusRow>("Jobs_JobStatus"); }
		}

		public class JobStatusDataTable : NetworkDataTable<JobStatusRow>
		{
			public JobStatusDataTable() : base("JobStatus", 1, "JobGuid Status StatusFlags:uint Errors:int Warnings:int PagesPrinted:uint PagesTotal:uint Size:uint Finalized:bool LastUpdatedTicks:long") { }
			public DataColumn PagesTotalColumn { get { return Columns["PagesTotal"]; } }
			public DataColumn SizeColumn { get { return Columns["Size"]; } }
			public JobStatusRow NewJobStatusRow() { return (JobStatusRow)NewRow(); }
			public void AddJobStatusRow(JobStatusRow row) { Rows.Add(row); }
			public void RemoveJobStatusRow(JobStatusRow row) { Rows.Remove(row); }
			public JobStatusRow FindByJobGuid(string jobGuid) { return FindByKey(jobGuid); }
		}

		public class JobStatusRow : NetworkDataRow
		{
			internal JobStatusRow(DataRowBuilder builder) : base(builder) { }
			public string JobGuid { get { return Get<string>("JobGuid"); } set { this["JobGuid"] = value; } }
			public string Status { get { return Get<string>("Status"); } set { this["Status"] = value; } }
			public uint StatusFlags { get { return Get<uint>("StatusFlags"); } set { this["StatusFlags"] = value; } }
			public int Errors { get { return Get<int>("Errors"); } set { this["Errors"] = value; } }
			public int Warnings { get { return Get<int>("Warnings"); } set { this["Warnings"] = value; } }
			public uint PagesPrinted { get { return Get<uint>("PagesPrinted"); } set { this["PagesPrinted"] = value; } }
			public uint PagesTotal { get { return Get<uint>("PagesTotal"); } set { this["PagesTotal"] = value; } }
			public uint Size { get { return Get<uint>("Size"); } set { this["Size"] = value; } }
			public bool Finalized { get { return Get<bool>("Finalized"); } set { this["Finalized"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
		}

		public class EventsDataTable : NetworkDataTable<EventsRow>
		{
			public EventsDataTable() : base("Events", 1, "EventGuid MessageID:int Message Category Severity ComputerName PrinterName ContextData UtcTimestamp:DateTime LastUpdatedTicks:long") { }
			public EventsRow NewEventsRow() { return (EventsRow)NewRow(); }
			public void AddEventsRow(EventsRow row) { Rows.Add(row); }
			public void RemoveEventsRow(EventsRow row) { Rows.Remove(row); }
			public EventsRow FindByEventGuid(string eventGuid) { return FindByKey(eventGuid); }
		}

		// A computer or printer name that an event does not carry reads as "".
		public class EventsRow : NetworkDataRow
		{
			internal EventsRow(DataRowBuilder builder) : base(builder) { }
			public string EventGuid { get { return Get<string>("EventGuid"); } set { this["EventGuid"] = value; } }
			public int MessageID { get { return Get<int>("MessageID"); } set { this["MessageID"] = value; } }
			public string Message { get { return Get<string>("Message"); } set { this["Message"] = value; } }
			public string Category { get { return Get<string>("Category"); } set { this["Category"] = value; } }
			public string Severity { get { return Get<string>("Severity"); } set { this["Severity"] = value; } }
			public string ComputerName { get { return IsNull("ComputerName") ? "" : (string)this["ComputerName"]; } set { this["ComputerName"] = value; } }
			public string PrinterName { get { return IsNull("PrinterName") ? "" : (string)this["PrinterName"]; } set { this["PrinterName"] = value; } }
			public string ContextData { get { return Get<string>("ContextData"); } set { this["ContextData"] = value; } }
			public DateTime UtcTimestamp { get { return Get<DateTime>("UtcTimestamp"); } set { this["UtcTimestamp"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsComputerNameNull() { return IsNull("ComputerName"); }
			public bool IsPrinterNameNull() { return IsNull("PrinterName"); }
			public bool IsContextDataNull() { return IsNull("ContextData"); }
		}

		public class EventSettingsDataTable : NetworkDataTable<EventSettingsRow>
		{
			public EventSettingsDataTable() : base("EventSettings", 1, "TargetName ChannelInformation Filter Enabled:bool Deleted:bool LastUpdatedTicks:long") { }
			public EventSettingsRow NewEventSettingsRow() { return (EventSettingsRow)NewRow(); }
			public void AddEventSettingsRow(EventSettingsRow row) { Rows.Add(row); }
			public EventSettingsRow FindByTargetName(string targetName) { return FindByKey(targetName); }
		}

		public class EventSettingsRow : NetworkDataRow
		{
			internal EventSettingsRow(DataRowBuilder builder) : base(builder) { }
			public string TargetName { get { return Get<string>("TargetName"); } set { this["TargetName"] = value; } }
			public string ChannelInformation { get { return Get<string>("ChannelInformation"); } set { this["ChannelInformation"] = value; } }
			public string Filter { get { return IsNull("Filter") ? null : (string)this["Filter"]; } set { this["Filter"] = value; } }
			public bool Enabled { get { return Get<bool>("Enabled"); } set { this["Enabled"] = value; } }
			public bool Deleted { get { return Get<bool>("Deleted"); } set { this["Deleted"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
		}
	}
}
