namespace TImeSpan
{
	/// <summary>
	/// Return Values for public functions (TI83CalcLib).
	/// </summary>
	public class ReturnDef
	{
		/// <summary>
		/// Each error family owns its own 0x10000-wide block: the family base sits in the third
		/// byte and the code within the family sits in the low bits. So (value &amp; 0xFFFF0000)
		/// gives the family, for example 0x00020005 belongs to DATA_ERRORS.
		/// </summary>
		public const	int PROTOCOL_ERRORS     = 0x00010000;
		public	enum _protocol_errors : int
			{
				/// <summary>
				/// Protocol error codes are consecutive offsets from 0x0000 to 0x000B inside the
				/// protocol block.
				/// </summary>
				TI_PROT_WRITE_TIMEOUT									= PROTOCOL_ERRORS + 0x0000,
				TI_PROT_READ_TIMEOUT									= PROTOCOL_ERRORS + 0x0001,
				TI_PROT_CHK												= PROTOCOL_ERRORS + 0x0002,
				TI_PROT_BAD_CRC											= PROTOCOL_ERRORS + 0x0003,
				TI_PROT_EOR												= PROTOCOL_ERRORS + 0x0004,
				TI_PROT_BAD_STATE										= PROTOCOL_ERRORS + 0x0005,
				TI_PROT_NO_SUCH_STATE									= PROTOCOL_ERRORS + 0x0006,
				TI_PROT_NO_SUCH_RETURN_CODE								= PROTOCOL_ERRORS + 0x0007,
				TI_PROT_COMMAND_TYPE_INVALID							= PROTOCOL_ERRORS + 0x0008,
				TI_PROT_FLOW_TYPE_INVALID								= PROTOCOL_ERRORS + 0x0009,
				TI_PROT_FLOW_NOT_CREATED								= PROTOCOL_ERRORS + 0x000A,
				TI_PROT_PACKET_TYPE_INVALID								= PROTOCOL_ERRORS + 0x000B

			}

		/// <summary>
		/// Data errors share one block for both parse and service failures. Parse failures run from
		/// 0x00 to 0x14 and service failures from 0x15 to 0x37.
		/// </summary>
		public const	int DATA_ERRORS         = 0x00020000;
		public	enum _data_errors : int
			{
				// parsing errors
				TI_DATA_GDB_EQU_INVALID            = DATA_ERRORS + 0x00000,
				TI_DATA_GDB_EQU_NUM_INVALID        = DATA_ERRORS + 0x00001,
				TI_DATA_GDB_TOO_MANY_EQUATIONS     = DATA_ERRORS + 0x00002,
				TI_DATA_GDB_INIT_COND_INVALID      = DATA_ERRORS + 0x00003,
				TI_DATA_GDB_INIT_COND_NUM_INVALID  = DATA_ERRORS + 0x00004,
				TI_DATA_GDB_TOO_MANY_INITIAL_CONDITIONS  = DATA_ERRORS + 0x00005,
				TI_DATA_GDB_TYPE_INVALID           = DATA_ERRORS + 0x00006,
				TI_DATA_GDB_XAXIS_INVALID          = DATA_ERRORS + 0x00007,
				TI_DATA_GDB_YAXIS_INVALID          = DATA_ERRORS + 0x00008,
				TI_DATA_NAME_FIRST_CHAR_INVALID    = DATA_ERRORS + 0x00009,
				TI_DATA_NAME_INVALID               = DATA_ERRORS + 0x0000A,
				TI_DATA_NAME_MISSING               = DATA_ERRORS + 0x0000B,
				TI_DATA_NAME_TOO_LONG              = DATA_ERRORS + 0x0000C,
				TI_DATA_TOO_MANY_ELEMENTS          = DATA_ERRORS + 0x0000D,
				TI_DATA_TYPE_INVALID               = DATA_ERRORS + 0x0000E,
				TI_DATA_UNIT_TYPE_INVALID          = DATA_ERRORS + 0x0000F,
				TI_DATA_VALUE_INVALID              = DATA_ERRORS + 0x00010,
				TI_DATA_VALUE_MISSING              = DATA_ERRORS + 0x00011,
				TI_DATA_VALUE_OUT_OF_RANGE         = DATA_ERRORS + 0x00012,
				TI_DATA_FILE_FORMAT_INVALID        = DATA_ERRORS + 0x00013,
				TI_DATA_ASSEMBLY_LANGUAGE_PROGRAM  = DATA_ERRORS + 0x00014,

				// service related
				TI_DATA_INVALID_MEMORY_TYPE		   = DATA_ERRORS + 0x00015,
				TI_DATA_NAME_ALREADY_EXISTS		   = DATA_ERRORS + 0x00016,
				TI_DATA_QUIT_MEMORY_FULL		   = DATA_ERRORS + 0x00017,
				TI_DATA_DUPLICATE_NAME			   = DATA_ERRORS + 0x00018,
				TI_DATA_MEMORY_FULL                = DATA_ERRORS + 0x00019,
				TI_DATA_NO_DATA                    = DATA_ERRORS + 0x0001A,
				TI_DATA_BUSY				       = DATA_ERRORS + 0x0001B,
				TI_DATA_CERTIFICATE_INVALID		   = DATA_ERRORS + 0x0001C,
				TI_DATA_NO_CERTIFICATE             = DATA_ERRORS + 0x0001D,	// there is no calculator certificate
				TI_DATA_ERROR_LOW_BATTERY          = DATA_ERRORS + 0x0001E,
				TI_DATA_BAD_SIGNATURE              = DATA_ERRORS + 0x0001F,	// bad digital signature
				TI_DATA_EXPIRED_CERTIFICATE        = DATA_ERRORS + 0x00020,	// means old or cracked dll
				TI_DATA_CANNOT_REPLACE_CERTIFICATION = DATA_ERRORS + 0x00021,	// cannot replace or delete a signed OS 
				TI_DATA_BAD_LOAD_ADDRESS           = DATA_ERRORS + 0x00022,	// bad load address for data
				TI_DATA_RTS_OR_SEND_TOO_BIG        = DATA_ERRORS + 0x00023,	// rom test may crash calc
				TI_DATA_ERROR_ERASING              = DATA_ERRORS + 0x00024,	// a non critical erase error
				TI_DATA_ERROR_WRITING              = DATA_ERRORS + 0x00025,	// error writing flash
				TI_DATA_CALCULATOR_MISMATCH        = DATA_ERRORS + 0x00026,	// expected one type but found another
				TI_DATA_BAD_FILE_FORMAT            = DATA_ERRORS + 0x00027,	// bad headed file - CRC checked
				TI_DATA_BATTERIES_LOW              = DATA_ERRORS + 0x00028,	// Similar to low battery warning but more severe
				TI_DATA_NAME_PROTECTED             = DATA_ERRORS + 0x00029,	// Files Archived and Sysmbols in the B95 case
				TI_DATA_REQUESTED_NOT_FOUND        = DATA_ERRORS + 0x0002A,	// No group index or certificates found
				TI_DATA_BATTERIES_TOO_LOW_FOR_FLASH_OPERATION = DATA_ERRORS + 0x0002B, 	// too low for flash ops
				TI_DATA_ITEM_IS_LOCKED             = DATA_ERRORS + 0x0002C,	// item can't be executed, edited or deleted
				TI_DATA_ITEM_IS_ARCHIVED           = DATA_ERRORS + 0x0002D,	// item is archived, operation failed
				TI_DATA_ILLEGAL_DATA_TYPE          = DATA_ERRORS + 0x0002E,	// unknown data type returned
				TI_DATA_TYPE_MISMATCH              = DATA_ERRORS + 0x0002F,	// given type doesn't match requested type
				TI_DATA_FOLDER_NOT_EMPTY           = DATA_ERRORS + 0x00030,	// folder must be empty
				TI_DATA_UNABLE_TO_DELETE           = DATA_ERRORS + 0x00031,	// Unknown error to prevent deleting a file
				TI_DATA_OS_UPDATE_NOT_ALLOWED      = DATA_ERRORS + 0x00032,	// Don't support OS update thru FlashROMSendData and FlashApplicationStart
				TI_DATA_OVERWRITE_OF_DATA_OBJECT_FAILED = DATA_ERRORS + 0x00033,	// Attempt to overwrite failed - It is not a folder or RAM register file
				TI_DATA_CANNOT_OVERWRITE_RESERVED_SYSTEM_OBJECT = DATA_ERRORS + 0x00034,	// File is a reserved system register
				TI_DATA_NAME_IS_ILLEGAL_OR_TOO_LONG_OR_BAD = DATA_ERRORS + 0x00035,	// Data name failed validity checks - make sure its a valid null terminated min 8 character string
				TI_DATA_DEVICETYPE_INVALID         = DATA_ERRORS + 0x00036,	// Device is inappropriate AMS type 
				TI_DATA_BAD_FILE_CHECKSUM          = DATA_ERRORS + 0x00037	// file check sum failed	

			}

		/// <summary>
		/// IO errors use block 0x00030000, with offsets 0x0000 to 0x0005.
		/// </summary>
		public const	int IO_ERRORS           = 0x00030000;
		public	enum _io_errors : int
			{
				TI_IO_WRITEFAILED = IO_ERRORS + 0x0000,  
				TI_IO_NO_CONNECTION = IO_ERRORS + 0x0001,
				TI_IO_INVALID_STREAM_TYPE = IO_ERRORS + 0x0002,
				TI_IO_INVALID_STREAM_VALUE = IO_ERRORS + 0x0003,
				TI_IO_PORT_NOT_AVAILABLE = IO_ERRORS + 0x0004,
				TI_IO_DISKFULL = IO_ERRORS + 0x0005,
			}

		/// <summary>
		/// These are protocol messages, kept in a block separate from protocol errors. A value in
		/// this range is not counted as a failure by the family test.
		/// </summary>
		public const	int PROTOCOL_MESSAGES   = 0x00040000;
		public	enum _protocol_messages : int
			{
				TI_PROT_ALTERNATIVE_PATH_1           = PROTOCOL_MESSAGES + 0x0000,
				TI_PROT_ALTERNATIVE_PATH_2           = PROTOCOL_MESSAGES + 0x0001,
				TI_PROT_ALTERNATIVE_PATH_3           = PROTOCOL_MESSAGES + 0x0002,
				TI_PROT_ALTERNATIVE_PATH_4           = PROTOCOL_MESSAGES + 0x0003,
				TI_PROT_ALTERNATIVE_PATH_5           = PROTOCOL_MESSAGES + 0x0004,
			}

		/// <summary>
		/// Misc errors use block 0x00050000, with offsets 0x00 to 0x08.
		/// </summary>
		public const	int MISC_ERRORS         = 0x00050000;
		public	enum _misc_errors : int
			{
				TI_MISC_INVALID_COMPONENT			 = MISC_ERRORS + 0x00,
				TI_MISC_FILE_OPEN_FAILED			 = MISC_ERRORS + 0x01,
				TI_MISC_RDI_FAILED					 = MISC_ERRORS + 0x02,
				TI_MISC_83PLUS_OS_TOO_OLD			 = MISC_ERRORS + 0x03,
				TI_MISC_92PLUS_OS_TOO_OLD			 = MISC_ERRORS + 0x04,
				TI_MISC_73_OS_TOO_OLD				 = MISC_ERRORS + 0x05,
				TI_MISC_OS_TOO_OLD					 = MISC_ERRORS + 0x06, 
				TI_MISC_HW_TOO_OLD					 = MISC_ERRORS + 0x07,
				TI_MISC_OS_DOES_NOT_MATCH_DEVICE	 = MISC_ERRORS + 0x08

			}

		/// <summary>
		/// File-manager converter errors use block 0x00060000, with offsets 0x0000 to 0x0003.
		/// </summary>
		public const	int FILEMANAGER_ERRORS  = 0x00060000;
		public	enum _filemanager_errors : int
			{
				TI_FM_CONVERTER_NOT_INSTALLED        = FILEMANAGER_ERRORS + 0x0000,
				TI_FM_CANTCONV_TO                    = FILEMANAGER_ERRORS + 0x0001,
				TI_FM_CANTCONV_FROM                  = FILEMANAGER_ERRORS + 0x0002,
				TI_FM_CONVERTER_BROKEN               = FILEMANAGER_ERRORS + 0x0003

		}

		/// <summary>
		/// Calculator file errors use block 0x00070000. They differ from TI_MISC_FILE_OPEN_FAILED,
		/// which lives in the misc block.
		/// </summary>
		public const	int FILE_ERRORS         = 0x00070000;
		public enum _file_errors : int
			{
				// Calc specific file errors
				TI_FILE_OPEN_FAILED                  = FILE_ERRORS + 0x0000,
				TI_FILE_CLOSE_FAILED                 = FILE_ERRORS + 0x0001,
				TI_FILE_READ_FAILED                  = FILE_ERRORS + 0x0002,
				TI_FILE_WRITE_FAILED                 = FILE_ERRORS + 0x0003,
				TI_FILE_TOO_LARGE                    = FILE_ERRORS + 0x0004,
				TI_FILE_CORRUPT                      = FILE_ERRORS + 0x0005,
				TI_FILE_MISSING                      = FILE_ERRORS + 0x0006,
				TI_FILE_LOCKED                       = FILE_ERRORS + 0x0007
			}
	}
}
