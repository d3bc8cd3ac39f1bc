/*
 * Records a label format's metadata, checksums and optional blob in the database, and later
 * answers reprint and format-check requests from those records. Store first runs a lookup and
 * falls back to BaseLogger.Store only when no existing format ID was found. The Populate...
 * overrides fill m_formatEntity from m_xmlSummary, and the ...Operation overrides carry out the
 * entity calls. CreateEntities must succeed before any entity is used, because it opens the shared
 * m_connection and creates the format and file-name entities. DoFormatCheck saves the request
 * GUID, printer and file names into fields that ChecksumDiffOperation reads afterwards, so that
 * order must be kept.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Data.SqlClient;

using Seagull.Librarian;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server 
{
	/// <summary>
	/// Summary description for FormatLogger.
	/// </summary>
	class FormatLogger : BaseLogger 
	{
		#region Public Constants/Data
		/// <summary>
		/// int.MinValue marks that no format is known yet. LookupOperation and StoreOperation
		/// overwrite it once the database supplies an ID. Store, CreateFormatForReprint,
		/// DoFormatCheck and PopulateEntitiesForUpdate test it with Utils.IsValidID.
		/// </summary>
		private int m_formatID = int.MinValue;
		public int FormatID
		{
			get
			{
				return m_formatID;
			}
			set
			{
				m_formatID = value;
			}
		}

        /// <summary>
        /// Filled by LookupOperation or PopulateEntitiesForStore from the format entity, and
        /// read-only to callers.
        /// </summary>
        private int m_formatFileNameID = int.MinValue;
        public int FormatFileNameID
        {
            get { return m_formatFileNameID; }
        }

        /// <summary>
        /// The ID for the name with its directories stripped (see PopulateEntitiesForStore), as
        /// opposed to FormatFileNameID, which holds the full name.
        /// </summary>
        private int m_baseFormatFileNameID = int.MinValue;
        public int BaseFormatFileNameID
        {
            get { return m_baseFormatFileNameID; }
        }

		#endregion Public Constants/Data

		#region Private Constants/Data
		/// <summary>
		/// Both entities share m_connection, and CreateEntities treats a non-null m_formatEntity as
		/// proof that both exist.
		/// </summary>
		private BtFormatsEntity m_formatEntity = null;
		private BtFormatFileNamesEntity m_formatNameEntity = null;

		// Stuff for doing database validation
		private Guid m_requestGuid = Guid.Empty;
		/// <summary>
		/// m_printer, m_requestGuid and m_sFormatFileName are set by DoFormatCheck and read only by
		/// ChecksumDiffOperation, which runs after them inside the same call.
		/// </summary>
		private string m_printer = string.Empty;
		private string m_sFormatFileName = string.Empty;
        private string m_sBaseFormatFileName = string.Empty;
    
		#endregion Private Constants/Data

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public FormatLogger() : base()
		{
			// Empty
		}

		/// <summary>
		/// Overide Constructure
		/// </summary>
		/// <param name="parent"></param>
		public FormatLogger (BaseLogger parent) : base (parent)
		{
			// Empty
		}
		#endregion Constructors

		#region Operations
		/// <summary>
		/// Avoids a duplicate row. If Lookup leaves a valid m_formatID (LookupOperation sets it
		/// when a matching format is found), the existing record is reused and true is returned
		/// without storing; otherwise BaseLogger.Store takes over. Lookup's own return value is
		/// ignored, because only the field matters.
		/// </summary>
		public override bool Store(bool bHandleExceptions)
		{			
			Lookup (bHandleExceptions);
			if (Utils.IsValidID (m_formatID))
			{
				return true;
			}

			return base.Store (bHandleExceptions);
		}

		/// <summary>
		/// Create the entities (if they haven't already been created).
		/// </summary>
		/// <returns></returns>
		public override bool CreateEntities ()
		{
			// The early exit assumes m_formatNameEntity was created alongside m_formatEntity, so
			// entities are created at most once per logger.
			if (m_formatEntity != null)
			{
				// Assume all entities are setup
				return true;
			}
			
			// m_connection is a BaseLogger field, so a connection already present is reused and
			// only a missing one is created here.
			if (m_connection == null)
			{
				// Create a connection to use for all entities
				m_connection = EntityFactory.CreateConnection (true);
			}
			if (m_connection == null)
			{
				// Unlikely
				return false;
			}

			if (m_formatEntity == null)
			{
				m_formatEntity = EntityFactory.CreateEntity<BtFormatsEntity> (m_connection);
			}
			if (m_formatNameEntity == null)
			{
				m_formatNameEntity = EntityFactory.CreateEntity<BtFormatFileNamesEntity> (m_connection);
			}

			// True only if both entities exist, so callers may use them after a true result.
			return (((m_formatEntity != null) && (m_formatNameEntity != null)));
		}

		/// <summary>
		/// Create and store the BtObjectChecksums objects
		/// </summary>
		/// <returns></returns>
        public bool SaveObjectChecksums()
        {
            // Having no object checksums to save counts as success. The entities below use
            // m_connection, so CreateEntities must already have run.
            if ((m_xmlSummary.FormatChecksum == null) || (m_xmlSummary.FormatChecksum.Items == null) ||
                (m_xmlSummary.FormatChecksum.Items.Length <= 0))
            {
                return true;
            }

            LabelObjectNameCache labelObjectNameCache = LabelObjectNameCache.Instance;

            BtObjectChecksumsEntity checksumsEntity = EntityFactory.CreateEntity<BtObjectChecksumsEntity>(m_connection);
            BtObjectNamesEntity objectNameEntity = EntityFactory.CreateEntity<BtObjectNamesEntity>(m_connection);
            StringResourceCache stringCache = StringResourceCache.Instance;

            // One entity instance is reused for every item: its fields are overwritten and Save is
            // called once per item. Every row gets m_formatID, so this must run after the format
            // itself has been stored or found.
            foreach (FormatChecksumTypeObject checksumObject in m_xmlSummary.FormatChecksum.Items)
            {
                checksumsEntity.FormatID = m_formatID;

                checksumsEntity.ObjectTypeStringID = stringCache.FindId(EResourceCategories.RCObjectTypeNames,
                    checksumObject.Type, m_connection);
                checksumsEntity.ObjectNameID = labelObjectNameCache.FindId(checksumObject.Name, objectNameEntity);
                
                // Convert checksum from hex
                checksumsEntity.Value = Int32.Parse(checksumObject.Checksum, 
                    System.Globalization.NumberStyles.HexNumber);
                // Value was set just above from the hex checksum text parsed to a 32-bit int. For
                // example, "1A" gives 26 and "FFFFFFFF" gives -1, while non-hex text throws a
                // FormatException out of this method.
                checksumsEntity.Save();
            }

            return true;
        }

		/// <summary>
		/// Store the blob for this format
		/// </summary>
		/// <param name="formatGuid"></param>
		/// <param name="checksumAll"></param>
		/// <param name="formatBlob"></param>
		/// <returns></returns>
		public bool SaveBlob(Guid formatGuid, int checksumAll, byte[] formatBlob)
		{
			// A blob is stored only when there is a key to find it by (a non-empty GUID or a
			// non-zero overall checksum) and there are actual bytes. For example, Guid.Empty with
			// checksumAll 0 returns false without touching the database.
			if ((((formatGuid != Guid.Empty) || (checksumAll != 0)) &&
				 ((formatBlob != null) && (formatBlob.Length > 0))))
			{
				if (CreateEntities())
				{
					m_formatEntity.FormatGUID = formatGuid;
					m_formatEntity.ChecksumAll = checksumAll;

					// The keys are put on m_formatEntity first because StoreBlobOperation reads
					// them from there, and SafeOperation passes the bytes through as clientData.
					return SafeOperation(new EntityOperation (StoreBlobOperation), formatBlob);
				}
			}

			return false;
		}
	
		/// <summary>
		/// CREATE_FORMAT_FOR_REPRINT
		/// This function build the a FormatForReprintType object describing the given format (from the database).
		/// </summary>
		/// <returns>XmlResponseFormatFileForReprint</returns>
		public FormatForReprintType CreateFormatForReprint ()
		{
			// Stays null when entities can't be created, m_formatID is invalid, or the lookup
			// finds nothing, so callers must handle null.
			FormatForReprintType formatForReprint = null;

			// First, find the format in the database
			if ((CreateEntities()) && Utils.IsValidID(m_formatID))
			{
				m_formatEntity.FormatID = m_formatID;
				// Setting FormatID first gives LookupOperation a valid ID to search by. The found
				// row's GUID, checksums and name IDs are then on the entity for
				// PrepFormatOperation to use.
				if (SafeOperation (new EntityOperation (LookupOperation), null))
				{
					formatForReprint = new FormatForReprintType();
					formatForReprint.CloseAtEndOfJob = true;
					formatForReprint.CloseAtEndOfJobSpecified = true;

					// PrepFormatOperation's result is ignored, so the object is returned even if
					// Value was never filled.
					SafeOperation(new EntityOperation (PrepFormatOperation), formatForReprint);
				}
			}	

			return formatForReprint;
		}
	
		//
		// DO_FORMAT_CHECK
		public XmlValidationResult DoFormatCheck(Guid requestGuid, string printer)
		{
			// Returns null when the format cannot be found; otherwise the result's Exists tells
			// whether the format could be located.
			XmlValidationResult xmlValidationResult = null;

			// First, find the format in the database
			if ((CreateEntities()) && Utils.IsValidID(m_formatID))
			{
				m_formatEntity.FormatID = m_formatID;
				if (SafeOperation (new EntityOperation (LookupOperation), null))
				{
					xmlValidationResult = new XmlValidationResult();

					// A separate connection, disposed at the end of the using block, is used for
					// these lookups instead of m_connection.
					using (EntityConnection libConnection = EntityFactory.CreateConnection (true))
					{
						BtFormatBlobsEntity formatBlobsEntity = EntityFactory.CreateEntity <BtFormatBlobsEntity>(libConnection);
						BtFormatFileNamesEntity newNamesEntity = EntityFactory.CreateEntity <BtFormatFileNamesEntity>(libConnection);
						FormatNameCache formatNameCache = FormatNameCache.Instance;

						// We need to check both names
						m_sFormatFileName = formatNameCache.FindString (m_formatEntity.FileNameID, newNamesEntity);
						// The base name is kept too, but only m_sFormatFileName feeds the result
						// and the later checksum request.
						m_sBaseFormatFileName = formatNameCache.FindString (m_formatEntity.BaseFileNameID, newNamesEntity);
						xmlValidationResult.Name = m_sFormatFileName;

						// Blob rows are keyed by GUID when one exists and by the overall checksum
						// otherwise, matching how StoreBlobOperation saved them.
						if (m_formatEntity.FormatGUID != Guid.Empty)
						{
							formatBlobsEntity.FormatGUID = m_formatEntity.FormatGUID;
						}
						else
						{
							formatBlobsEntity.ChecksumAll = m_formatEntity.ChecksumAll;
						}
						formatBlobsEntity.Find (false, true);
						
						if (formatBlobsEntity.Blob != null)
						{
							// Found the blob, don't need to check
							xmlValidationResult.Exists = true;		// We might have the format in the DB or in the volume
							xmlValidationResult.FormatBlobInDatabase = true;

							return xmlValidationResult;
						}
						else
						{
							// Bit 2 is set by PopulateEntitiesForStore when the summary asked for
							// the format to be sent. When that bit is set and no blob is stored,
							// the caller is told to send the format. When it is clear, control
							// falls through to the volume check below.
							if ((m_formatEntity.Flags & 2) != 0)
							{
								// Didn't find it in the database, must have DB-based
								xmlValidationResult.Exists = false;
								xmlValidationResult.FormatBlobInDatabase = false;
								xmlValidationResult.SendFormat = true;
								xmlValidationResult.SendFormatSpecified = true;
								
								return xmlValidationResult;
							}
						}
					}

					// Format must be volume based, so we are going to check on the print server
					if (!System.IO.File.Exists(xmlValidationResult.Name))
					{
						// The name isn't a local file, so the repository is asked. Only if both
						// checks fail is the format reported missing, and then no checksum diff is
						// made.
						RepositoryClientSupport result = new RepositoryClientSupport();
						if(!result.Exists(xmlValidationResult.Name))
						{
							xmlValidationResult.Exists = false;
							return xmlValidationResult;
						}
					}

					xmlValidationResult.Exists = true;

					// Save the information needed to perform the checksum diff operation
					m_requestGuid = requestGuid;
					// These must be set before ChecksumDiffOperation runs, because it reads them
					// (along with m_sFormatFileName set above) to build the ReturnChecksum
					// request.
					m_printer = printer;
					ChecksumDiffType checksumDiff = new ChecksumDiffType();

					SafeOperation(new EntityOperation(ChecksumDiffOperation), checksumDiff);
					
					// ChecksumDiffOperation leaves both members null when the overall checksums
					// match or no checksums come back, so the diff is attached only when something
					// differs.
					if ((checksumDiff.Components != null) || (checksumDiff.Objects != null))
					{
						xmlValidationResult.ChecksumDiff = checksumDiff;
					}

					return xmlValidationResult;
				}
			}
			return xmlValidationResult;
		}

		#endregion Operations

		#region Virtual Methods (Override)
		/// <summary>
		/// When the entity has no valid FormatID, the second argument to Find is true. The found
		/// row's ID and both name IDs are copied into fields so later calls can use them without
		/// another lookup.
		/// </summary>
		protected override bool LookupOperation (object clientData)
		{
			bool bJustID = (!Utils.IsValidID (m_formatEntity.FormatID));
			int formatCount = m_formatEntity.Find(true, bJustID);
		
			if (formatCount > 0)
			{
				m_formatID = m_formatEntity.FormatID;
                m_baseFormatFileNameID = m_formatEntity.BaseFileNameID;
                m_formatFileNameID = m_formatEntity.FileNameID; 
			}

			return (formatCount > 0);
		}

		
		protected override bool StoreOperation (object clientData)
		{
			// Save's return value is taken as the new format ID, and an invalid value makes the
			// store report failure.
			m_formatID = m_formatEntity.Save();
			return (Utils.IsValidID (m_formatID));
		}

		protected override bool UpdateOperation (object clientData)
		{
			// Succeeds when Update reports more than zero.
			return (m_formatEntity.Update(true, true) > 0);
		}

		protected override bool PopulateEntitiesForLookup ()
		{
			// Without the summary from the base class, or without entities, there is nothing to
			// search with.
			if (m_xmlSummary == null)
			{
				return false;
			}
			if (!CreateEntities ())
			{
				return false;
			}

			FormatNameCache cache = FormatNameCache.Instance;
			// FormatGUID trumps Checksums
			if (m_xmlSummary.FormatGUID != Guid.Empty)
			{
				// Only one key is set: the GUID when present, else the overall checksum parsed
				// from hex. The entity then carries that key plus the full-name ID set below.
				m_formatEntity.FormatGUID = m_xmlSummary.FormatGUID;
			}
			else
			{
				// Convert checksum from hex
				m_formatEntity.ChecksumAll = Int32.Parse(m_xmlSummary.FormatChecksum.All, 
					System.Globalization.NumberStyles.HexNumber);
			}
			m_formatEntity.FileNameID = cache.FindId (m_xmlSummary.FormatName, m_formatNameEntity);

			return true;
		}

		protected override bool PopulateEntitiesForStore ()
		{
			if (m_xmlSummary == null)
			{
				return false;
			}
			if (!CreateEntities ())
			{
				return false;
			}

			// Clear any previous settings
			m_formatEntity.ToggleAllSelected (false);

			// Selection was cleared above so that fields chosen for an earlier operation don't
			// carry over into this store.
			FormatNameCache cache = FormatNameCache.Instance;
			m_formatEntity.FormatGUID = m_xmlSummary.FormatGUID;
			// Flags records two facts: bit 1 means the summary carried a SendFormat value, and bit
			// 2 means that value was true. For example, SendFormat specified as true adds 3,
			// specified as false adds 1, and unspecified adds nothing.
			if (m_xmlSummary.SendFormatSpecified)
			{
				// First flag we actually had a Send Format setting
				m_formatEntity.Flags |= 1;
				if (m_xmlSummary.SendFormat)
				{
					// Second flag means we are stored in the database
					m_formatEntity.Flags |= 2;
				}
			}
			m_formatEntity.FileNameID = cache.FindId (m_xmlSummary.FormatName, m_formatNameEntity);
			// Two name IDs are kept. For example, "C:\Labels\Box.btw" is stored as given and also
			// as "Box.btw"; the base name is what PrepFormatOperation uses to name a cached blob
			// copy.
			m_formatEntity.BaseFileNameID = cache.FindId (Path.GetFileName(m_xmlSummary.FormatName), m_formatNameEntity);
            m_formatFileNameID = m_formatEntity.FileNameID;
            m_baseFormatFileNameID = m_formatEntity.BaseFileNameID;
			// Defaults to now and is replaced only if FormatLastModified parses; a parse failure
			// is swallowed and the current time is kept.
			m_formatEntity.ModifiedDateTime = DateTime.Now;

			if (m_xmlSummary.FormatLastModified != null && m_xmlSummary.FormatLastModified != string.Empty)
			{
				try
				{
					m_formatEntity.ModifiedDateTime = Convert.ToDateTime (m_xmlSummary.FormatLastModified);
				}
				catch
				{
				}
			}
			// Convert checksums from hex
			m_formatEntity.ChecksumAll = Int32.Parse(
				m_xmlSummary.FormatChecksum.All, System.Globalization.NumberStyles.HexNumber);
			// Each component checksum arrives as hex text and is parsed like ChecksumAll; these
			// are the values ChecksumDiffOperation later compares with the printer's. A missing or
			// non-hex value throws out of this method.
			m_formatEntity.ChecksumPageSetup = Int32.Parse(
				m_xmlSummary.FormatChecksum.PageSetup, System.Globalization.NumberStyles.HexNumber);
			m_formatEntity.ChecksumPCMActions = Int32.Parse(
				m_xmlSummary.FormatChecksum.PCMActions, System.Globalization.NumberStyles.HexNumber);
			m_formatEntity.ChecksumPCMScript = Int32.Parse(
				m_xmlSummary.FormatChecksum.PCMScript, System.Globalization.NumberStyles.HexNumber);
			m_formatEntity.ChecksumPrintMethod = Int32.Parse(
				m_xmlSummary.FormatChecksum.ObjectPrintMethod, System.Globalization.NumberStyles.HexNumber);
			m_formatEntity.ChecksumRegionalSettings = Int32.Parse(
				m_xmlSummary.FormatChecksum.RegionalSettings, System.Globalization.NumberStyles.HexNumber);

			// Stored as text and compared verbatim with the reported version in
			// ChecksumDiffOperation.
			m_formatEntity.BTVersion = m_xmlSummary.FormatChecksum.BarTenderVersion;

			return true;
		}

		protected override bool PopulateEntitiesForUpdate ()
		{
			// Update requires the ID from an earlier lookup or store. It reuses the store
			// population and then points the entity at that row by ID.
			if (!Utils.IsValidID (m_formatID))
			{
				return false;
			}
			if (!PopulateEntitiesForStore ())
			{
				return false;
			}

			m_formatEntity.FormatID = m_formatID;

			return true;
		}
		#endregion Virtual Methods (Override)


		#region Entity-based Helper Funcs
		private bool StoreBlobOperation (object clientData)
		{
			// clientData is the byte array SaveBlob passed through, and anything else fails.
			byte[] blob = clientData as byte[];
			if (blob == null)
			{
				return false;
			}

			BtFormatBlobsEntity blobEntity = null;
			bool bBlobExists = false;

			blobEntity = EntityFactory.CreateEntity <BtFormatBlobsEntity> (m_connection);
			if (m_formatEntity.FormatGUID != Guid.Empty)
			{
				blobEntity.FormatGUID = m_formatEntity.FormatGUID;
			}
			else
			{
				blobEntity.ChecksumAll = m_formatEntity.ChecksumAll;
			}

			// Try and look it up
			blobEntity.LookupKey (true, true);

			// Blob rows are shared by key, so if a matching blob is already stored it is reused
			// instead of saving the bytes again.
			if (Utils.IsValidID (blobEntity.BlobID))
			{
				// We found it, don't create it again
				bBlobExists = true;
			}
			else
			{
				// Create it
				blobEntity.FormatGUID = m_formatEntity.FormatGUID;
				// When a GUID exists, the row stores checksum 0, so GUID-keyed blobs are found
				// only by GUID; checksum-keyed rows carry an empty GUID.
				blobEntity.ChecksumAll = ((m_formatEntity.FormatGUID == Guid.Empty) ? m_formatEntity.ChecksumAll : 0);
				blobEntity.Blob = blob;

				// Success means either an existing row was found or Save returned a valid ID.
				bBlobExists = Utils.IsValidID (blobEntity.Save());
			}

			return bBlobExists;
		}
		
		private bool PrepFormatOperation (object clientData)
		{
			// Both the cache lookup and the blob write use the name from GetTempFilename, so the
			// same format always maps to the same temp file.
			FormatForReprintType formatForReprint = clientData as FormatForReprintType;
			FormatNameCache cache = FormatNameCache.Instance;
			
			if (formatForReprint == null)
			{
				// Can't convert client data to format
				return false;
			}

			//First look in our cache.  The cacheing process litterly makes a file, that will not get cleaned up
			string fileName = GetTempFilename();
			// An empty string means there is no cached copy, which is what the checks below test
			// for.
			string cachedFile = BtRequestManager.Instance.GetTempFormat(fileName);
		
			if (cachedFile == string.Empty)
			{
				// Didn't find a cached version
				using (EntityConnection libConnection = EntityFactory.CreateConnection (true))
				{
					BtFormatBlobsEntity formatBlobsEntity = EntityFactory.CreateEntity <BtFormatBlobsEntity>(libConnection);

					// Uses the same GUID-or-checksum key as StoreBlobOperation.
					if (m_formatEntity.FormatGUID != Guid.Empty)
					{
						formatBlobsEntity.FormatGUID = m_formatEntity.FormatGUID;
					}
					else
					{
						formatBlobsEntity.ChecksumAll = m_formatEntity.ChecksumAll;
					}
					formatBlobsEntity.Find (false, true);
					
					if (formatBlobsEntity.Blob != null)
					{
						// Found the blob, write it out to file
						cachedFile = BtRequestManager.Instance.CreateTempFormat(fileName, formatBlobsEntity.Blob);
					}
				}
			}
		

			// First we need to find the file name
			string sFormatName = cache.FindString (m_formatEntity.FileNameID, m_formatNameEntity);
			// Both names are resolved through m_formatNameEntity, so CreateEntities must have run
			// first, as CreateFormatForReprint ensures.
			string sBaseFormatName = cache.FindString (m_formatEntity.BaseFileNameID, m_formatNameEntity);
			// With a cached or freshly written copy, Value is that file and Name is the base name
			// without its extension, e.g. "Box.btw" becomes "Box". Without one, Value is the full
			// stored format name.
			if (cachedFile != string.Empty)
			{
				// Found a cached copy, return it
				formatForReprint.Value = cachedFile;
                // The print server needs the name without the extension fo the blob format
                formatForReprint.Name = Path.GetFileNameWithoutExtension(sBaseFormatName);
			}
			else
			{
				// Link it to file
				formatForReprint.Value = sFormatName;
			}

			return true;
		}

		private string GetTempFilename()
		{
			string filename = null;
			// A GUID gives 32 hex digits with no hyphens ("N" format). Without a GUID, the
			// checksum's decimal text is used, such as "-1" for a stored checksum of FFFFFFFF.
			if (m_formatEntity.FormatGUID != Guid.Empty)
			{
				filename = m_formatEntity.FormatGUID.ToString("N");
			}
			else
			{
				filename = m_formatEntity.ChecksumAll.ToString();
			}

			return filename;
		}
		
		//
		// CHECKSUM_DIFF
		private bool ChecksumDiffOperation (object clientData)
		{
			// Called from DoFormatCheck after it has set m_requestGuid, m_printer and
			// m_sFormatFileName.
			ChecksumDiffType checksumDiff = clientData as ChecksumDiffType;
			if (checksumDiff == null)
			{
				return false;	// Nothing to do with it
			}

			// First send the Return Checksum command (with no properties)
			RequestCommandReturnChecksum requestReturnChecksumCommand = new RequestCommandReturnChecksum();
			requestReturnChecksumCommand.Name = m_sFormatFileName;	// Get from the database
			requestReturnChecksumCommand.Printer = m_printer;
			requestReturnChecksumCommand.Version = m_formatEntity.BTVersion;
			requestReturnChecksumCommand.VersionSpecified = true;

			RequestCommand requestCommand = new RequestCommand();
			requestCommand.DataServices = new XmlRequestCommandDataServices();	// ReturnChecksum is the only one which specifies the GUID
			requestCommand.DataServices.RequestGuid = m_requestGuid;
			requestCommand.DataServices.User = Environment.UserName;
			
			requestCommand.Checksums = new RequestCommandReturnChecksum[] {requestReturnChecksumCommand};
			
			Request request = new Request();
			request.Commands = new RequestCommand[] {requestCommand};
			request.Version = "2.0";
			request.Name = "ReturnChecksum";
			request.noNamespaceSchemaLocation = "btxmlscript_internal_2.0.xsd";

			// The request is serialized to XML and run through BtRequestManager under the same
			// request GUID, and the response text is then parsed back.
			XmlSerializer xmlSerializer = new XmlSerializer (typeof(Seagull.BtSystem.Request));
			System.IO.StringWriter sw = new System.IO.StringWriter();
			xmlSerializer.Serialize (sw, request);

			string sRequest = sw.ToString();
			
			BtRequestResult requestResult = BtRequestManager.Instance.Execute(
				sRequest, m_requestGuid);
			
			string sResponse = requestResult.Response;
			
			// Then parse the reply
			XmlResponse response = XmlResponse.Deserialize(sResponse);
	
			// A missing command, checksum entry or format checksum makes the index chain throw.
			// That is logged as no checksums received, and the diff is left empty.
			FormatChecksumType checksums = null;
			try
			{
				// All of the possible parser actions throw exceptions if it can't do the actions
				checksums = response.Commands[0].Checksums[0].FormatChecksum;
			}
			catch
			{
				// Send back to the user this BarTender-specific error
				LogErrorMessage(string.Format (BtStrings.IDS_NO_CHECKSUMS_RECEIVED, BtStrings.IDS_BARTENDER, m_sFormatFileName));
				return false;
			}

			// Store off the checksums for our format, and the new format
			if (m_formatEntity.ChecksumAll == Int32.Parse (checksums.All, System.Globalization.NumberStyles.HexNumber))
			{
				// Everything the same, don't need any more
				return true;
			}

			// Store the component checksums
			checksumDiff.Components = new ComponentChecksumsType();
			// Each flag is true where the stored component checksum differs from the reported one.
			// For example, a stored PageSetup of 26 and a reported "1A" give false.
			checksumDiff.Components.PrintMethod = (m_formatEntity.ChecksumPrintMethod != Int32.Parse (checksums.ObjectPrintMethod, System.Globalization.NumberStyles.HexNumber));
			checksumDiff.Components.PageSetup = (m_formatEntity.ChecksumPageSetup != Int32.Parse (checksums.PageSetup, System.Globalization.NumberStyles.HexNumber));
			checksumDiff.Components.PcmActions = (m_formatEntity.ChecksumPCMActions != Int32.Parse (checksums.PCMActions, System.Globalization.NumberStyles.HexNumber));
			checksumDiff.Components.PcmScript = (m_formatEntity.ChecksumPCMScript != Int32.Parse (checksums.PCMScript, System.Globalization.NumberStyles.HexNumber));
			checksumDiff.Components.Regional = (m_formatEntity.ChecksumRegionalSettings != Int32.Parse (checksums.RegionalSettings, System.Globalization.NumberStyles.HexNumber));
			checksumDiff.Components.BtVersion = (m_formatEntity.BTVersion != checksums.BarTenderVersion);

			LabelObjectNameCache objNameCache = LabelObjectNameCache.Instance;
			
            // The object-checksum lookups use their own connection, which the finally block
            // disposes on every path out of the try.
            EntityConnection bIOServiceConnection = EntityFactory.CreateConnection(true);
            try
            {
                BtObjectChecksumsEntity checksumsEntity = EntityFactory.CreateEntity<BtObjectChecksumsEntity>(bIOServiceConnection);
                BtObjectNamesEntity objectNameEntity = EntityFactory.CreateEntity<BtObjectNamesEntity>(bIOServiceConnection);
                // Setting FormatID before LoadCollection ties the loaded rows to this format.
                checksumsEntity.FormatID = m_formatID;

                // Now get the information from the database about the formats
                System.Collections.Generic.List<BtObjectChecksumsEntity> previousCollection = checksumsEntity.LoadCollection
                    <BtObjectChecksumsEntity>(false, true);

                // Get the comparison information ready first
                if ((previousCollection == null) && (checksums.Items == null))
                {
                    // How can this be? No checksums on a format? There must be bad TEXT (no
                    // checksum calculation or system problem
                    return true;
                }
                else if (previousCollection == null)
                {
                    // With no stored rows, every reported object is listed as NewObject.
                    checksumDiff.Objects = new ObjectChecksumType[checksums.Items.Length];
                    for (int i = 0; i < checksums.Items.Length; i++)
                    {
                        ObjectChecksumType thisChange = new ObjectChecksumType();
                        thisChange.Name = checksums.Items[i].Name;
                        thisChange.Change = ObjectChecksumType.ChangeType.NewObject;
						
                        checksumDiff.Objects[i] = thisChange;
                    }

                    return true;
                }
                else if (checksums.Items == null)
                {
                    // With no reported objects, one OldObject entry is produced per stored row.
                    checksumDiff.Objects = new ObjectChecksumType[previousCollection.Count];
                    for (int i = 0; i < previousCollection.Count; i++)
                    {
                        ObjectChecksumType thisChange = new ObjectChecksumType();
                        thisChange.Name = objectNameEntity.Name;
                        thisChange.Change = ObjectChecksumType.ChangeType.OldObject;

                        checksumDiff.Objects[i] = thisChange;
                    }
                    return true;
                }
                else
                {
                    // Now we can do a diff against the information in the database
                    ArrayList changeList = new ArrayList();

                    // matchChecksums[i] stays true while no stored row has reported item i's name,
                    // and the items still true at the end become NewObject entries.
                    bool[] matchChecksums = new bool[checksums.Items.Length];
                    for (int i = 0; i < checksums.Items.Length; i++)
                    {
                        matchChecksums[i] = true;	// Assumption - the checksum hasn't been found in database yet
                    }

                    foreach (BtObjectChecksumsEntity checksumEntity in previousCollection)
                    {
                        // The stored row holds only a name ID, so the name is loaded before it is
                        // compared with the reported names.
                        objectNameEntity.ObjectNameID = checksumEntity.ObjectNameID;
                        objectNameEntity.Find(false, false);

                        // Find the matching checksum (or not)
                        bool bHaveMatch = true;
                        // Only the first reported item with the same name is considered. The break
                        // stops the scan whether or not the checksum matches, so a later duplicate
                        // name stays unmatched and is listed as new.
                        for (int i = 0; i < checksums.Items.Length; i++)
                        {
                            FormatChecksumTypeObject thisObject = checksums.Items[i];
                            if (objectNameEntity.Name == thisObject.Name)
                            {
                                // Found a match - the name at least
                                matchChecksums[i] = false;
                                bHaveMatch = false;
                                if (checksumEntity.Value == Int32.Parse(thisObject.Checksum, System.Globalization.NumberStyles.HexNumber))
                                {
                                    // Checksum matches, don't do anything
                                    break;
                                }
                                else
                                {
                                    ObjectChecksumType thisDiff = new ObjectChecksumType();
                                    thisDiff.Name = objectNameEntity.Name;
                                    thisDiff.Change = ObjectChecksumType.ChangeType.ChecksumMismatch;
                                    changeList.Add(thisDiff);

                                    break;
                                }
                            }
                        }

                        // Didn't find the match in the list, must have been deleted
                        if (bHaveMatch)
                        {
                            // bHaveMatch is still true only when no reported name matched, so the
                            // stored object is reported as OldObject.
                            ObjectChecksumType thisDiff = new ObjectChecksumType();
                            thisDiff.Name = objectNameEntity.Name;
                            thisDiff.Change = ObjectChecksumType.ChangeType.OldObject;
                            changeList.Add(thisDiff);
                        }
                    }

                    // Now go through and pick & choose out the new objects
                    for (int i = 0; i < matchChecksums.Length; i++)
                    {
                        // For example, stored A=1 and B=2 against reported A=1 and C=3 give B as
                        // OldObject and C as NewObject. If B were reported as 5 instead, B would
                        // be a ChecksumMismatch.
                        if (matchChecksums[i])
                        {
                            ObjectChecksumType thisDiff = new ObjectChecksumType();
                            thisDiff.Name = checksums.Items[i].Name;
                            thisDiff.Change = ObjectChecksumType.ChangeType.NewObject;
                            changeList.Add(thisDiff);
                        }
                    }

                    // Even an empty list yields a non-null array, and Components is already set,
                    // so DoFormatCheck still attaches the diff.
                    checksumDiff.Objects = (ObjectChecksumType[])changeList.ToArray(typeof(ObjectChecksumType));
                }
            }
            finally
            {
                if (bIOServiceConnection != null)
                    bIOServiceConnection.Dispose();
            }
			return true;
		}
		#endregion Entity-based Helper Funcs

	}

}
