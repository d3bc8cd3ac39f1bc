/*
 * Maps a BtFormats row to thirteen typed fields that BaseDataEntity reaches through m_dbFields,
 * with FormatID first in the constructor's list. BaseFileNameID and FileNameID are plain ints, and
 * nothing in this class looks them up in BtFormatFileNames. Each public method stores the
 * base-class result in FormatID before returning, so the key is current after a lookup or save.
 */
using System;

using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtFormats table of the database.
/// </summary>
public class BtFormatsEntity : BaseDataEntity
{
	// Constructors
	public BtFormatsEntity() :
		base("BtFormats")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_formatID,
			m_baseFileNameID,
			m_bTVersion,
			m_checksumAll,
			m_checksumPageSetup,
			m_checksumPCMActions,
			m_checksumPCMScript,
			m_checksumPrintMethod,
			m_checksumRegionalSettings,
			m_fileNameID,
			m_flags,
			m_formatGUID,
			m_modifiedDateTime
		};
	}

	// Fields in database table BtFormats.
	private DbField<int>		m_formatID = new DbField<int>("FormatID", int.MinValue, 1);
	private DbField<int>		m_baseFileNameID = new DbField<int>("BaseFileNameID", 0);
	private DbField<int>		m_bTVersion = new DbField<int>("BTVersion", 0);
	/// <summary>
	/// The six checksum columns are plain ints; nothing in this class computes or checks them, it
	/// only carries the values callers set.
	/// </summary>
	private DbField<int>		m_checksumAll = new DbField<int>("ChecksumAll", 0);
	private DbField<int>		m_checksumPageSetup = new DbField<int>("ChecksumPageSetup", 0);
	private DbField<int>		m_checksumPCMActions = new DbField<int>("ChecksumPCMActions", 0);
	private DbField<int>		m_checksumPCMScript = new DbField<int>("ChecksumPCMScript", 0);
	private DbField<int>		m_checksumPrintMethod = new DbField<int>("ChecksumPrintMethod", 0);
	private DbField<int>		m_checksumRegionalSettings = new DbField<int>("ChecksumRegionalSettings", 0);
	private DbField<int>		m_fileNameID = new DbField<int>("FileNameID", 0);
	/// <summary>
	/// Flags is a single byte, so whatever it holds must fit in 0 to 255.
	/// </summary>
	private DbField<byte>		m_flags = new DbField<byte>("Flags", 0);
	/// <summary>
	/// FormatGUID is a Guid column, and BtFormatBlobsEntity has a column of the same name and type.
	/// </summary>
	private DbField<Guid>		m_formatGUID = new DbField<Guid>("FormatGUID", 0);
	/// <summary>
	/// ModifiedDateTime is held as a DateTime, while BtImageBlobs and SystemData keep their
	/// modified times as long values.
	/// </summary>
	private DbField<DateTime>	m_modifiedDateTime = new DbField<DateTime>("ModifiedDateTime", 0);

	// Properties
	public int FormatID
	{
		get { return m_formatID.Val; }
		set { m_formatID.Val = value; }
	}

	public int BaseFileNameID
	{
		get { return m_baseFileNameID.Val; }
		set { m_baseFileNameID.Val = value; }
	}

	public int BTVersion
	{
		get { return m_bTVersion.Val; }
		set { m_bTVersion.Val = value; }
	}

	public int ChecksumAll
	{
		get { return m_checksumAll.Val; }
		set { m_checksumAll.Val = value; }
	}

	public int ChecksumPageSetup
	{
		get { return m_checksumPageSetup.Val; }
		set { m_checksumPageSetup.Val = value; }
	}

	public int ChecksumPCMActions
	{
		get { return m_checksumPCMActions.Val; }
		set { m_checksumPCMActions.Val = value; }
	}

	public int ChecksumPCMScript
	{
		get { return m_checksumPCMScript.Val; }
		set { m_checksumPCMScript.Val = value; }
	}

	public int ChecksumPrintMethod
	{
		get { return m_checksumPrintMethod.Val; }
		set { m_checksumPrintMethod.Val = value; }
	}

	public int ChecksumRegionalSettings
	{
		get { return m_checksumRegionalSettings.Val; }
		set { m_checksumRegionalSettings.Val = value; }
	}

	public int FileNameID
	{
		get { return m_fileNameID.Val; }
		set { m_fileNameID.Val = value; }
	}

	public byte Flags
	{
		get { return m_flags.Val; }
		set { m_flags.Val = value; }
	}

	public Guid FormatGUID
	{
		get { return m_formatGUID.Val; }
		set { m_formatGUID.Val = value; }
	}

	public DateTime ModifiedDateTime
	{
		get { return m_modifiedDateTime.Val; }
		set { m_modifiedDateTime.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// The third FindKey argument is fixed at false in each of these entity classes.
		m_formatID.Val = FindKey(bTransactional, bUseLock, false);

		return m_formatID.Val;
	}

	public int Save()
	{
		m_formatID.Val = Insert(true);

		return m_formatID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed here; call SaveEntityUnique to pass a different one through the base
		// class.
		m_formatID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_formatID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		// Same insert as Save, but this override returns nothing, so callers going through
		// BaseDataEntity read the new key from FormatID.
		m_formatID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_formatID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}
