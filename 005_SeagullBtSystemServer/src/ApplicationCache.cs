/*
 * Converts application rows into in-memory ApplicationInfo records and resolves an application's
 * database ID by matching all six of its name and version fields. ApplicationCache is a single
 * process-wide instance built once in its static constructor. CopyItem turns an ApplicationsEntity
 * into an ApplicationInfo for the base cache. FindId builds a probe ApplicationInfo and a matching
 * probe entity, and hands the probe's MatchAll to the base Find as the test for a hit. A miss
 * returns int.MinValue, which is also the ID a fresh ApplicationInfo holds before an ID is
 * assigned.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	//==================================================================================
	internal class ApplicationInfo
	{
		//-----------------------------------------------------------------------------
		private int     m_ID                        = int.MinValue;
		/// <summary>
		/// The string.Empty defaults let MatchAll call Equals on an instance made with the
		/// parameterless constructor. The other constructor and the setters can still store null,
		/// and MatchAll then throws a NullReferenceException on the receiving side.
		/// </summary>
		private string  m_name                      = string.Empty;
		private string  m_version                   = string.Empty;
		/// <summary>
		/// The numeric version parts default to 0, so an ApplicationInfo built with the
		/// parameterless constructor only matches entries whose version numbers are all zero.
		/// </summary>
		private int     m_versionId                 = 0;
		private int     m_versionMajor              = 0;
		private int     m_versionMinor              = 0;
		private int     m_versionBuild              = 0;

		//-----------------------------------------------------------------------------
		public int ID
		{
			get { return m_ID; }
			// The ID is not a constructor argument, so CopyItem sets it afterwards. It does not
			// take part in MatchAll.
			set { m_ID = value; }
		}

		//-----------------------------------------------------------------------------
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		//-----------------------------------------------------------------------------
		public string Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

		//-----------------------------------------------------------------------------
		public int VersionId
		{
			get { return m_versionId; }
			set { m_versionId = value; }
		}

		//-----------------------------------------------------------------------------
		public int VersionMajor
		{
			get { return m_versionMajor; }
			set { m_versionMajor = value; }
		}

		//-----------------------------------------------------------------------------
		public int VersionMinor
		{
			get { return m_versionMinor; }
			set { m_versionMinor = value; }
		}

		//-----------------------------------------------------------------------------
		public int VersionBuild
		{
			get { return m_versionBuild; }
			set { m_versionBuild = value; }
		}

		//-----------------------------------------------------------------------------
		public ApplicationInfo()
		{
		}

		//-----------------------------------------------------------------------------
		public ApplicationInfo(string name, string version,
							   int versionId, int versionMajor, int versionMinor, int versionBuild)
		{
			m_name = name;
			m_version = version;
			m_versionId = versionId;
			m_versionMajor = versionMajor;
			m_versionMinor = versionMinor;
			m_versionBuild = versionBuild;
		}

		//-----------------------------------------------------------------------------
		public bool MatchAll(ApplicationInfo info)
		{
			// All six identifying fields must be equal, and ID is ignored. The string comparisons
			// are ordinal and case-sensitive, so "1.0" and "1.00", or "App" and "app", do not
			// match. A null argument throws.
			if (m_name.Equals(info.m_name) &&
				m_version.Equals(info.m_version) &&
				(m_versionId == info.m_versionId) &&
				(m_versionMajor == info.m_versionMajor) &&
				(m_versionMinor == info.m_versionMinor) &&
				(m_versionBuild == info.m_versionBuild))
				return true;
			return false;
		}
	}

	//==================================================================================
	internal class ApplicationCache : EntitySourcedCache<ApplicationInfo>
	{
		//-----------------------------------------------------------------------------
		private static readonly ApplicationCache m_Instance;

		//-----------------------------------------------------------------------------
		public static ApplicationCache Instance { get { return m_Instance; } }

		//-----------------------------------------------------------------------------
		static ApplicationCache()
		{
			// The static constructor runs once, before the first use of Instance, so every caller
			// shares this one cache and its load mode.
			m_Instance = new ApplicationCache(ECacheLoadMethod.OneAtAtTime);
		}

		//-----------------------------------------------------------------------------
		private ApplicationCache(ECacheLoadMethod loadMethod) : base(loadMethod)
		{
		}

		//-----------------------------------------------------------------------------
		protected override ApplicationInfo CopyItem(IDataEntity iEntity)
		{
			// A null entity yields null instead of an ApplicationInfo.
			if (iEntity == null)
			{
				return null;
			}

			// Any entity that is not an ApplicationsEntity also yields null, so only application
			// rows become cache items.
			ApplicationsEntity appEntity = iEntity as ApplicationsEntity;
			if (appEntity == null)
			{
				return null;
			}

			ApplicationInfo appInfo = new ApplicationInfo(appEntity.Name, appEntity.Version,
														  appEntity.VersionId, appEntity.VersionMajor,
														  appEntity.VersionMinor, appEntity.VersionBuild);
			// The database key is copied separately because the constructor does not take it. This
			// is what FindId later returns.
			appInfo.ID = appEntity.ApplicationID;
			return appInfo;
		}

		//-----------------------------------------------------------------------------
		public int FindId(string appName, string appVersion, int appVersionId,
						  int appVersionMajor, int appVersionMinor, int appVersionBuild,
						  EntityConnection connection)
		{
			// This probe exists only to supply MatchAll as the predicate. Its own ID stays at
			// int.MinValue.
			ApplicationInfo appInfo = new ApplicationInfo(appName, appVersion, appVersionId,
														  appVersionMajor, appVersionMinor, appVersionBuild);
			// The entity carries the same six values as the probe and is passed to Find together
			// with the predicate and ETableLockType.NoLock.
			ApplicationsEntity appEntity = EntityFactory.CreateEntity<ApplicationsEntity>(connection);
			appEntity.Name = appName;
			appEntity.Version = appVersion;
			appEntity.VersionId = appVersionId;
			appEntity.VersionMajor = appVersionMajor;
			appEntity.VersionMinor = appVersionMinor;
			appEntity.VersionBuild = appVersionBuild;
			ApplicationInfo foundAppInfo = Find<ApplicationsEntity>(appInfo.MatchAll, appEntity, ETableLockType.NoLock);
			// int.MinValue signals "not found", and callers must check for it before using the
			// result as a key.
			if (foundAppInfo != null)
				return foundAppInfo.ID;
			else
				return int.MinValue;
		}
	}
}
