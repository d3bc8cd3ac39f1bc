-- The system database: its tables (one for each table entity of Seagull.BtSystem.DataAccess, with
-- the columns and types of the entity's fields) and the procedures the data service calls.
-- Run by the database wizard, which replaces $(dbname) and runs each block up to a GO line.
CREATE DATABASE [$(dbname)]
GO
use [$(dbname)]
GO
CREATE TABLE [dbo].[Applications] (
	[ApplicationID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(max) NULL,
	[Version] nvarchar(max) NULL,
	[VersionBuild] int NULL,
	[VersionId] int NULL,
	[VersionMajor] int NULL,
	[VersionMinor] int NULL
)
GO
CREATE TABLE [dbo].[BtFormatBlobs] (
	[BlobID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Blob] varbinary(max) NULL,
	[ChecksumAll] int NULL,
	[FormatGUID] uniqueidentifier NULL
)
GO
CREATE TABLE [dbo].[BtFormatFileNames] (
	[FileNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(max) NULL,
	[SecondaryKey] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BtFormats] (
	[FormatID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BaseFileNameID] int NULL,
	[BTVersion] int NULL,
	[ChecksumAll] int NULL,
	[ChecksumPageSetup] int NULL,
	[ChecksumPCMActions] int NULL,
	[ChecksumPCMScript] int NULL,
	[ChecksumPrintMethod] int NULL,
	[ChecksumRegionalSettings] int NULL,
	[FileNameID] int NULL,
	[Flags] tinyint NULL,
	[FormatGUID] uniqueidentifier NULL,
	[ModifiedDateTime] datetime NULL
)
GO
CREATE TABLE [dbo].[BtImageBlobs] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Blob] varbinary(max) NULL,
	[ModifiedUtc] bigint NULL,
	[SecondaryKey] varbinary(max) NULL,
	[Type] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[BtJobStatus] (
	[JobStatusID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ChangeDateTime] bigint NULL,
	[ChangeDaylightSavings] bit NULL,
	[JobStateID] int NULL,
	[PrinterStatusID] int NULL,
	[PrintJobID] int NULL,
	[TimeZone] int NULL,
	[UTC] bigint NULL
)
GO
CREATE TABLE [dbo].[BtLicenseServerCheck] (
	[LicenseServerID] int NOT NULL,
	[PrintJobID] int NOT NULL,
	[AsyncCheck] bit NULL,
	[CheckResultID] int NULL,
	[CheckTypeReasonStringID] int NULL,
	[Retries] int NULL,
	[Timout] int NULL,
	PRIMARY KEY ([LicenseServerID], [PrintJobID])
)
GO
CREATE TABLE [dbo].[BtObjectChecksums] (
	[ChecksumID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FormatID] int NULL,
	[ObjectNameID] int NULL,
	[ObjectTypeStringID] int NULL,
	[Value] int NULL
)
GO
CREATE TABLE [dbo].[BtObjectNames] (
	[ObjectNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(max) NULL,
	[SecondaryKey] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BtObjectProperties] (
	[ObjectPropertyID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ObjectID] int NULL,
	[ObjectNameID] int NULL,
	[ObjectPropertyValueID] int NULL
)
GO
CREATE TABLE [dbo].[BtObjectPropertyValues] (
	[ObjectPropertyValueID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[String] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[BtObjects] (
	[ObjectID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ImageKey] varbinary(max) NULL,
	[ObjectNameID] int NULL,
	[ObjectParentTypeStringID] int NULL,
	[ObjectTypeStringID] int NULL,
	[PrintedLabelID] int NULL
)
GO
CREATE TABLE [dbo].[BtPrintJobCommandLines] (
	[CommandLineID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CommandLine] nvarchar(max) NULL,
	[SecondaryKey] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BtPrintJobMessages] (
	[PrintJobMessageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[MessageEventID] int NULL,
	[PrintJobID] int NULL
)
GO
CREATE TABLE [dbo].[BtPrintJobNames] (
	[PrintJobNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(max) NULL,
	[SecondaryKey] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BtPrintJobOptions] (
	[PrintJobOptionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ActionID] int NULL,
	[AllowFormatCaching] bit NULL,
	[AllowGraphicCaching] bit NULL,
	[AllowSerialization] bit NULL,
	[AllowStaticGraphics] bit NULL,
	[AllowStaticObjects] bit NULL,
	[AllowVariableDataOptimization] bit NULL,
	[AutoPrintAgain] bit NULL,
	[BoxesID] int NULL,
	[DataItemName] nvarchar(max) NULL,
	[DataItemTypeID] int NULL,
	[EllipsesID] int NULL,
	[EnablePrinterCodeModifier] bit NULL,
	[EnablePrompting] bit NULL,
	[IgnoreCase] bit NULL,
	[LinesID] int NULL,
	[LogPrintJob] bit NULL,
	[NumberLabels] int NULL,
	[OccurrenceID] int NULL,
	[PrintJobID] int NULL,
	[PrintToFile] bit NULL,
	[RefreshDatabases] bit NULL,
	[ShowPrinterCode] bit NULL,
	[TrueTypeTextID] int NULL,
	[Unsupported1DBarCodesID] int NULL,
	[Unsupported2DBarCodesID] int NULL,
	[WarnWhenUsingTrueTypeFonts] bit NULL
)
GO
CREATE TABLE [dbo].[BtPrintJobs] (
	[PrintJobID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ApplicationID] int NULL,
	[BaseFormatFileNameID] int NULL,
	[CommandGuid] uniqueidentifier NULL,
	[CommandLineID] int NULL,
	[CreatedDateTime] bigint NULL,
	[CreatedDaylightSavings] bit NULL,
	[CreatedTimeZone] int NULL,
	[CreatedUTC] bigint NULL,
	[CurrentJobStateID] int NULL,
	[CurrentJobStatusID] int NULL,
	[ErrorOccurred] bit NULL,
	[FormatBlobUsed] bit NULL,
	[FormatFileNameID] int NULL,
	[FormatID] int NULL,
	[GUID] uniqueidentifier NULL,
	[IdenticalCopies] int NULL,
	[LabelColumns] smallint NULL,
	[LabelHeight] int NULL,
	[LabelRows] smallint NULL,
	[LabelWidth] int NULL,
	[NameID] int NULL,
	[PrinterID] int NULL,
	[PrintJobParentID] int NULL,
	[SerializedCopies] int NULL,
	[ServerID] int NULL,
	[SpoolerID] int NULL,
	[TotalLabels] int NULL,
	[TotalPages] int NULL,
	[TotalPagesPrinted] int NULL,
	[UserID] int NULL
)
GO
CREATE TABLE [dbo].[BtPrintResponses] (
	[PrintResponseID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[PrintJobID] int NULL,
	[XmlResponse] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BtPrintedLabelImages] (
	[LabelImageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ImageBlob] varbinary(max) NULL,
	[ImageType] nvarchar(max) NULL,
	[PrintedLabelID] int NULL
)
GO
CREATE TABLE [dbo].[BtPrintedLabels] (
	[PrintedLabelID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[JobLabelNumber] int NULL,
	[LabelNumber] int NULL,
	[MediaHandlingAction] int NULL,
	[PrintedPageNumber] int NULL,
	[PrintJobID] int NULL
)
GO
CREATE TABLE [dbo].[BtSubStringValues] (
	[SubStringValueID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[String] nvarchar(max) NULL,
	[SecondaryKey] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BtSubStrings] (
	[SubStringID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[TypeStringID] int NULL,
	[ObjectID] int NULL,
	[StringNumber] int NULL,
	[ShareNameID] int NULL,
	[SubStringValueID] int NULL
)
GO
CREATE TABLE [dbo].[DsMaintenancePlans] (
	[PlanID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DeviceName] nvarchar(max) NULL,
	[OlderThan] int NULL,
	[OlderThanUnits] int NULL,
	[DoBackup] bit NULL,
	[DoPurge] bit NULL,
	[Categories] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[DsScheduledTasks] (
	[TaskID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(max) NULL,
	[PlanID] int NULL,
	[ScheduledDayOfWeek] int NULL,
	[Recurrence] int NULL,
	[ScheduledTimeOfDay] datetime NULL,
	[NextScheduledTime] datetime NULL,
	[LastAttemptedTime] datetime NULL,
	[LastSuccessfulTime] datetime NULL,
	[ErrorMessage] nvarchar(max) NULL,
	[LastAttemptPassed] bit NULL
)
GO
CREATE TABLE [dbo].[JobStates] (
	[JobStateID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] nvarchar(max) NULL,
	[Description] nvarchar(max) NULL,
	[ResourceName] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[LsCheckResults] (
	[CheckResultID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Result] bit NULL
)
GO
CREATE TABLE [dbo].[LsLicenseServers] (
	[LicenseServerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Address] nvarchar(max) NULL,
	[Port] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[MessageLog] (
	[MessageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[GUID] uniqueidentifier NULL,
	[Number] int NULL,
	[EventDateTime] bigint NULL,
	[UTC] bigint NULL,
	[InstanceId] int NULL,
	[InstanceGUID] uniqueidentifier NULL,
	[SeverityStringID] int NULL,
	[CategoryStringID] int NULL,
	[ResponseStringID] int NULL,
	[ApplicationID] int NULL,
	[ServerID] int NULL,
	[MessageStringID] int NULL
)
GO
CREATE TABLE [dbo].[MessageStrings] (
	[StringId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[Text] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[PmInvAttributeStrings] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[Text] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[PmInvEventAttributes] (
	[EventId] int NULL,
	[NameId] int NULL,
	[ValueId] int NULL
)
GO
CREATE TABLE [dbo].[PmInvEvents] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ApplicationId] int NULL,
	[CategoryId] int NULL,
	[CategoryStringID] int NULL,
	[ComputerId] int NULL,
	[DateTime] bigint NULL,
	[DateTimeDaylightSavings] bit NULL,
	[DescriptionId] int NULL,
	[EventId] int NULL,
	[Guid] uniqueidentifier NULL,
	[InstanceGuid] uniqueidentifier NULL,
	[InstanceId] int NULL,
	[ItemId] int NULL,
	[MessageStringId] int NULL,
	[NotesId] int NULL,
	[PartNumberId] int NULL,
	[QuantityDelta] int NULL,
	[SeverityStringID] int NULL,
	[TimeZone] int NULL,
	[TotalQuantity] int NULL,
	[TypeId] int NULL,
	[UserId] int NULL,
	[UTC] bigint NULL
)
GO
CREATE TABLE [dbo].[PmInvItemAttributes] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ItemId] int NULL,
	[Name] nvarchar(max) NULL,
	[Value] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[PmInvItemStrings] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[Text] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[PmInvItems] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CategoryId] int NULL,
	[DescriptionId] int NULL,
	[Guid] uniqueidentifier NULL,
	[NotesId] int NULL,
	[PartNumberId] int NULL,
	[TotalQuantity] int NULL,
	[TypeId] int NULL
)
GO
CREATE TABLE [dbo].[PmInvStrings] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[Text] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[PmPrintJob] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Client] nvarchar(max) NULL,
	[ComputerId] int NULL,
	[CreatedDateTime] bigint NULL,
	[CreatedDaylightSavings] bit NULL,
	[CreatedTimeZone] int NULL,
	[CreatedUTC] bigint NULL,
	[CurrentStateId] int NULL,
	[CurrentStatusId] int NULL,
	[DataType] nvarchar(max) NULL,
	[Document] nvarchar(max) NULL,
	[Guid] uniqueidentifier NULL,
	[NotifyUser] nvarchar(max) NULL,
	[NumberOfErrors] int NULL,
	[NumberOfWarnings] int NULL,
	[PrintedPages] int NULL,
	[PrinterId] int NULL,
	[PrintProcessor] nvarchar(max) NULL,
	[SchedulePriority] int NULL,
	[ScheduleStartTime] bigint NULL,
	[ScheduleUntilTime] bigint NULL,
	[Size] int NULL,
	[SpoolerId] int NULL,
	[TotalPages] int NULL,
	[UserId] int NULL
)
GO
CREATE TABLE [dbo].[PmPrinterEvents] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ApplicationId] int NULL,
	[CategoryStringID] int NULL,
	[ComputerId] int NULL,
	[DateTime] bigint NULL,
	[DateTimeDaylightSavings] bit NULL,
	[EventId] int NULL,
	[Guid] uniqueidentifier NULL,
	[InstanceGuid] uniqueidentifier NULL,
	[InstanceId] int NULL,
	[MessageId] int NULL,
	[PrinterId] int NULL,
	[PrinterStateId] int NULL,
	[PrintJobId] int NULL,
	[PrintJobStateId] int NULL,
	[SeverityStringID] int NULL,
	[TimeZone] int NULL,
	[UTC] bigint NULL
)
GO
CREATE TABLE [dbo].[PmStrings] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[Text] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[PrinterStatus] (
	[PrinterStatusID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SecondaryKey] varbinary(max) NULL,
	[Status] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[Printers] (
	[PrinterID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Comment] nvarchar(max) NULL,
	[ComputerId] int NULL,
	[Host] nvarchar(max) NULL,
	[Model] nvarchar(max) NULL,
	[Name] nvarchar(max) NULL,
	[Port] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[ScSecurityEvents] (
	[EventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[EventDateTime] bigint NULL,
	[EventUTC] bigint NULL,
	[Application] int NULL,
	[Permission] int NULL,
	[UserID] int NULL,
	[LoginOverrideID] int NULL,
	[DigitalSignatureID] int NULL,
	[EventTypeID] int NULL,
	[ServerID] int NULL
)
GO
CREATE TABLE [dbo].[Servers] (
	[ServerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Domain] nvarchar(max) NULL,
	[IPAddress] nvarchar(max) NULL,
	[Name] nvarchar(max) NULL,
	[Workgroup] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[StringResources] (
	[StringID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CategoryID] int NULL,
	[ResourceName] nvarchar(max) NULL,
	[String] nvarchar(max) NULL,
	[Enumeration] int NULL
)
GO
CREATE TABLE [dbo].[SystemData] (
	[DataID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ModifiedTime] bigint NULL,
	[Name] nvarchar(max) NULL,
	[Value] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[Test] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Value] smallint NULL
)
GO
CREATE TABLE [dbo].[Users] (
	[UserID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(max) NULL,
	[SecondaryKey] varbinary(max) NULL
)
GO
INSERT INTO [dbo].[JobStates] ([Code], [Description], [ResourceName]) VALUES
	(N'CREA', N'Creating', N'IDS_CREATING'), (N'SPOO', N'Spooled', N'IDS_SPOOLED'),
	(N'STAR', N'Started', N'IDS_STARTED'), (N'PAUS', N'Paused', N'IDS_PAUSED'),
	(N'RESU', N'Resumed', N'IDS_RESUMED'), (N'CANC', N'Cancelled', N'IDS_CANCELLED'),
	(N'SENT', N'Sent', N'IDS_SENT'), (N'PRIN', N'Printed', N'IDS_PRINTED'),
	(N'COMP', N'Completed', N'IDS_COMPLETED'), (N'ERRO', N'Error', N'IDS_ERROR'),
	(N'UNKO', N'Unknown', N'IDS_UNKNOWN')
GO
CREATE PROCEDURE [dbo].[SpGetDBVersion]
	@DbVersion int OUTPUT,
	@DbDescription nvarchar(100) OUTPUT
AS
	SET @DbVersion = 100
	SET @DbDescription = N'System database 1.00'
GO
CREATE PROCEDURE [dbo].[SpGetBackupPath]
	@BackupPath nvarchar(300) OUTPUT,
	@returncode int OUTPUT
AS
	EXEC master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory', @BackupPath OUTPUT
	SET @returncode = CASE WHEN @BackupPath IS NULL THEN 0 ELSE 1 END
GO
CREATE PROCEDURE [dbo].[SpBackupDatabase]
	@databaseName sysname,
	@deviceName nvarchar(300),
	@bUseTape int,
	@bDifferential int,
	@result int OUTPUT
AS
	IF @bUseTape <> 0 AND @bDifferential <> 0
		BACKUP DATABASE @databaseName TO TAPE = @deviceName WITH DIFFERENTIAL
	ELSE IF @bUseTape <> 0
		BACKUP DATABASE @databaseName TO TAPE = @deviceName
	ELSE IF @bDifferential <> 0
		BACKUP DATABASE @databaseName TO DISK = @deviceName WITH DIFFERENTIAL
	ELSE
		BACKUP DATABASE @databaseName TO DISK = @deviceName
	SET @result = CASE WHEN @@ERROR = 0 THEN 1 ELSE 0 END
GO
-- Deletes the logged records of the categories named in @categories (four-letter codes, ALLR for
-- all) that are older than @countInPast days (3), weeks (4) or months (5). Times are UTC ticks.
CREATE PROCEDURE [dbo].[SpDeleteOlderRecords]
	@countInPast int,
	@pastUnits int,
	@categories nvarchar(max)
AS
	DECLARE @cutoff datetime2 = CASE @pastUnits
		WHEN 4 THEN DATEADD(week, -@countInPast, SYSUTCDATETIME())
		WHEN 5 THEN DATEADD(month, -@countInPast, SYSUTCDATETIME())
		ELSE DATEADD(day, -@countInPast, SYSUTCDATETIME()) END
	DECLARE @ticks bigint = CONVERT(bigint, DATEDIFF(day, CONVERT(datetime2, '0001-01-01'), @cutoff)) * 864000000000
		+ CONVERT(bigint, DATEDIFF(second, CONVERT(date, @cutoff), @cutoff)) * 10000000
	DECLARE @all bit = CASE WHEN CHARINDEX(N'ALLR', @categories) > 0 THEN 1 ELSE 0 END
	DECLARE @rows int = 0

	IF @all = 1 OR CHARINDEX(N'BTPJ', @categories) > 0
	BEGIN
		SELECT [PrintJobID] INTO #jobs FROM [dbo].[BtPrintJobs] WHERE [CreatedUTC] < @ticks
		DELETE FROM [dbo].[BtPrintedLabelImages] WHERE [PrintedLabelID] IN
			(SELECT [PrintedLabelID] FROM [dbo].[BtPrintedLabels] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs))
		DELETE FROM [dbo].[BtSubStrings] WHERE [ObjectID] IN (SELECT o.[ObjectID] FROM [dbo].[BtObjects] o
			JOIN [dbo].[BtPrintedLabels] l ON o.[PrintedLabelID] = l.[PrintedLabelID] WHERE l.[PrintJobID] IN (SELECT [PrintJobID] FROM #jobs))
		DELETE FROM [dbo].[BtObjectProperties] WHERE [ObjectID] IN (SELECT o.[ObjectID] FROM [dbo].[BtObjects] o
			JOIN [dbo].[BtPrintedLabels] l ON o.[PrintedLabelID] = l.[PrintedLabelID] WHERE l.[PrintJobID] IN (SELECT [PrintJobID] FROM #jobs))
		DELETE FROM [dbo].[BtObjects] WHERE [PrintedLabelID] IN
			(SELECT [PrintedLabelID] FROM [dbo].[BtPrintedLabels] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs))
		DELETE FROM [dbo].[BtPrintedLabels] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		DELETE FROM [dbo].[BtPrintJobMessages] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		DELETE FROM [dbo].[BtPrintJobOptions] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		DELETE FROM [dbo].[BtJobStatus] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		DELETE FROM [dbo].[BtLicenseServerCheck] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		DELETE FROM [dbo].[BtPrintResponses] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		DELETE FROM [dbo].[BtPrintJobs] WHERE [PrintJobID] IN (SELECT [PrintJobID] FROM #jobs)
		SET @rows = @rows + @@ROWCOUNT
	END
	IF @all = 1 OR CHARINDEX(N'BTMS', @categories) > 0 OR CHARINDEX(N'APMS', @categories) > 0
	BEGIN
		DELETE FROM [dbo].[MessageLog] WHERE [UTC] < @ticks
		SET @rows = @rows + @@ROWCOUNT
	END
	IF @all = 1 OR CHARINDEX(N'PMPR', @categories) > 0
	BEGIN
		DELETE FROM [dbo].[PmPrinterEvents] WHERE [UTC] < @ticks
		SET @rows = @rows + @@ROWCOUNT
		DELETE FROM [dbo].[PmPrintJob] WHERE [CreatedUTC] < @ticks
		SET @rows = @rows + @@ROWCOUNT
	END
	IF @all = 1 OR CHARINDEX(N'PMIN', @categories) > 0
	BEGIN
		DELETE FROM [dbo].[PmInvEventAttributes] WHERE [EventId] IN (SELECT [Id] FROM [dbo].[PmInvEvents] WHERE [UTC] < @ticks)
		DELETE FROM [dbo].[PmInvEvents] WHERE [UTC] < @ticks
		SET @rows = @rows + @@ROWCOUNT
	END
	IF @all = 1 OR CHARINDEX(N'SCEV', @categories) > 0
	BEGIN
		DELETE FROM [dbo].[ScSecurityEvents] WHERE [EventUTC] < @ticks
		SET @rows = @rows + @@ROWCOUNT
	END
	RETURN @rows
GO
-- Deletes every logged record; the string, format and settings tables stay.
CREATE PROCEDURE [dbo].[SpPurgeDatabase]
AS
	DELETE FROM [dbo].[BtPrintedLabelImages]
	DELETE FROM [dbo].[BtSubStrings]
	DELETE FROM [dbo].[BtObjectProperties]
	DELETE FROM [dbo].[BtObjects]
	DELETE FROM [dbo].[BtPrintedLabels]
	DELETE FROM [dbo].[BtPrintJobMessages]
	DELETE FROM [dbo].[BtPrintJobOptions]
	DELETE FROM [dbo].[BtJobStatus]
	DELETE FROM [dbo].[BtLicenseServerCheck]
	DELETE FROM [dbo].[BtPrintResponses]
	DELETE FROM [dbo].[BtPrintJobs]
	DELETE FROM [dbo].[MessageLog]
	DELETE FROM [dbo].[PmPrinterEvents]
	DELETE FROM [dbo].[PmPrintJob]
	DELETE FROM [dbo].[PmInvEventAttributes]
	DELETE FROM [dbo].[PmInvEvents]
	DELETE FROM [dbo].[ScSecurityEvents]
GO
-- The logged job that a spooler job of a printer on a computer was, submitted in the given window.
CREATE PROCEDURE [dbo].[SpFindPrintJobId]
	@spoolerId int,
	@printerName nvarchar(max),
	@computerName nvarchar(max),
	@domain nvarchar(max),
	@partOfDomain bit,
	@submittedUtcTimeMin bigint,
	@submittedUtcTimeMax bigint,
	@id int OUTPUT
AS
	SELECT TOP 1 @id = j.[PrintJobID]
	FROM [dbo].[BtPrintJobs] j
	JOIN [dbo].[Printers] p ON p.[PrinterID] = j.[PrinterID]
	JOIN [dbo].[Servers] s ON s.[ServerID] = j.[ServerID]
	WHERE j.[SpoolerID] = @spoolerId AND p.[Name] = @printerName AND s.[Name] = @computerName
		AND (@partOfDomain = 0 OR s.[Domain] = @domain)
		AND j.[CreatedUTC] BETWEEN @submittedUtcTimeMin AND @submittedUtcTimeMax
	ORDER BY j.[CreatedUTC] DESC
GO
