using System;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	internal class PrinterInfo
	{
		public int ID = int.MinValue;
		public string Name;
		public string Model;
		public string Host;
		public string Port;
		public string Comment;
		public int ServerID;

		public bool MatchAll(PrinterInfo info)
		{
			return ServerID == info.ServerID && Name == info.Name && Model == info.Model
				&& Host == info.Host && Port == info.Port && Comment == info.Comment;
		}
	}

	/// <summary>
	/// Printers table IDs by printer name, model, host, port, comment and computer; a printer not
	/// yet in the table is added.
	/// </summary>
	internal class PrinterCache : EntitySourcedCache<PrinterInfo>
	{
		private static readonly PrinterCache m_Instance = new PrinterCache(ECacheLoadMethod.Triggered);
		public static PrinterCache Instance { get { return m_Instance; } }

		private PrinterCache(ECacheLoadMethod loadMethod) : base(loadMethod)
		{
			m_capacity = 50;
		}

		protected override PrinterInfo CopyItem(IDataEntity iEntity)
		{
			PrintersEntity entity = iEntity as PrintersEntity;
			if (entity == null)
				return null;

			PrinterInfo info = new PrinterInfo();
			info.ID = entity.PrinterID;
			info.Name = entity.Name;
			info.Model = entity.Model;
			info.Host = entity.Host;
			info.Port = entity.Port;
			info.Comment = entity.Comment;
			info.ServerID = entity.ComputerId;
			return info;
		}

		public int FindId(string name, string model, string host, string port, string comment, int serverId, EntityConnection connection)
		{
			PrinterInfo info = new PrinterInfo();
			info.Name = name;
			info.Model = model;
			info.Host = host;
			info.Port = port;
			info.Comment = comment;
			info.ServerID = serverId;

			PrintersEntity entity = EntityFactory.CreateEntity<PrintersEntity>(connection);
			entity.Name = name;
			entity.Model = model;
			entity.Host = host;
			entity.Port = port;
			entity.Comment = comment;
			entity.ComputerId = serverId;

			PrinterInfo found = Find<PrintersEntity>(info.MatchAll, entity);
			return found != null ? found.ID : int.MinValue;
		}
	}

	/// <summary>
	/// Label format file name IDs (BtFormatFileNames), keyed by a hash of the name.
	/// </summary>
	internal class FormatNameCache : StringIdCache
	{
		private static readonly FormatNameCache m_Instance = new FormatNameCache(ECacheLoadMethod.RoundRobin);
		public static FormatNameCache Instance { get { return m_Instance; } }

		private FormatNameCache(ECacheLoadMethod loadMethod) : base(loadMethod)
		{
			m_capacity = 50;
		}

		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			BtFormatFileNamesEntity entity = iEntity as BtFormatFileNamesEntity;
			if (entity == null)
				return null;

			return new StringKeyInfo(entity.FileNameID, entity.Name);
		}

		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtFormatFileNamesEntity entity = iEntity as BtFormatFileNamesEntity;
			if (entity == null)
				return;

			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.Name = sText;
		}
	}
}
