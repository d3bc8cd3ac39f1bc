/*
 * Defines the integer codes for every message kind, grouped into nested classes by what they
 * describe: printers, print jobs, the computer's service, the database and inventory. Each group
 * uses its own numeric band, so the hundreds digit tells the groups apart and no value repeats
 * across them. Because these are constants, their values are compiled into any code that uses
 * them.
 */
namespace Maestro
{
	/// <summary>
	/// All messages are placed into the message queue as integer values.
	/// </summary>


	public class Messages
	{
		/// <summary>
		/// Printer codes run from 101 to 127, with the failed-command code set apart at 190. They
		/// are not declared in numeric order, so check a new value against the whole list.
		/// </summary>
		public class Printer
		{
			public const int	Ready			= 101;
			public const int	Paused			= 103;
			public const int	Offline			= 104;
			public const int	Printing		= 102;
			public const int	Warning			= 106;
			public const int	Error			= 107;
			public const int	StatusChanged	= 105;
			public const int	Added			= 108;
			public const int	Removed			= 109;
			public const int	PortChanged		= 113;
			public const int	LocationChanged	= 111;
			public const int	CommentChanged	= 112;
			public const int	Renamed			= 110;
			/// <summary>
			/// Failed commands take x90 in each band: 190 here, 290 for jobs and 90 for the
			/// computer.
			/// </summary>
			public const int	CommandFailed	= 190;
			public const int	SecurityChanged	= 117;
			public const int	DriverNameChanged	= 115;
			public const int	AttributesChanged	= 114;
			public const int	PriorityChanged	= 116;
			public const int	ShareNameChanged	= 118;
			public const int	SharingEnabled	= 119;
			public const int	SharingDisabled	= 120;
			public const int	AdvancedPrintingFeaturesEnabled	= 121;
			public const int	AdvancedPrintingFeaturesDisabled = 122;
			public const int	SpoolingEnabled	= 123;
			public const int	SpoolingDisabled = 124;
			public const int	BidirectionalSupportEnabled = 125;
			public const int	BidirectionalSupportDisabled = 126;
			public const int	AccessError		= 127;
		}

		/// <summary>
		/// Job codes occupy 201 to 214, plus 290 for a failed command.
		/// </summary>
		public class Job
		{
			public const int	Restarted	= 207;
			public const int	Paused		= 205;
			public const int	Sending		= 201;
			public const int	Sent		= 202;
			public const int	Verified	= 203;
			public const int	Cancelled	= 204;
			public const int	Error		= 208;
			public const int	Resumed		= 206;
			public const int	CommandFailed = 290;
			public const int	Spooled		= 209;
			public const int	Completed	= 210;
			public const int	PauseFailed	= 211;
			public const int	CancelFailed	= 212;
			public const int	RestartFailed	= 213;
			public const int	ResumeFailed	= 214;
		
		}

		/// <summary>
		/// The computer's service uses the lowest band, below 100.
		/// </summary>
		public class Computer
		{
			public const int ServiceStarted		= 1;
			public const int ServiceStopped		= 2;
			public const int CommandFailed		= 90;
		}

		/// <summary>
		/// Connection-switch and schema codes use 801 to 804, and failures use 811 to 814.
		/// </summary>
		public class Database
		{
			public const int SchemaVersionMismatch = 803;
			public const int SchemaVersionError	= 804;
			public const int	ConnectionFailed	= 811;
			public const int	MissingTable	= 812;
			public const int	DatabaseOperationFailed	= 814;
			public const int InvalidConnectionString=813;
			public const int ConnectionChangedToMSSQL = 802;
			public const int ConnectionChangedtoLocal = 801;

		}

		/// <summary>
		/// 701 stands alone as the overall low-stock code, and per-item events follow from 711 to
		/// 719.
		/// </summary>
		public class Inventory
		{
			public const int InventoryLow = 701;
			public const int ItemLow = 711;
			public const int ItemCriticallyLow = 712;
			public const int ItemCreated = 713;
			public const int ItemDeleted = 714;
			public const int ItemChanged = 715;
			public const int ItemReceived = 716;
			public const int ItemUsed = 717;
			public const int ItemLoaded = 718;
			public const int ItemUnloaded = 719;
		}
	}
}
