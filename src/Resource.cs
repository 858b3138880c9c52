/*
 * Collects the program's shared constants in one static-only class. One part holds codes for a
 * spell-checking engine: error and result codes, option bit flags, lexicon formats and actions,
 * and packed language and charset values. The other part holds the editor's event and timeline
 * limits and the message strings shown to the user. Callers read every member by class name. The
 * `const` members are copied into calling code at compile time, while the `public static` fields
 * are read at run time and can be reassigned by any code.
 */
using System;
namespace TImeSpan
{
	/// <summary>
	/// Only constants and static fields live here, so no instance is needed, although the class is
	/// not marked static and one could still be created.
	/// </summary>
	public class Resource
	{
		#region Spellcheck Defines
		/// <summary>
		/// The longest word the spell-check values allow, in characters.
		/// </summary>
		public const				int SSCE_MAX_WORD_LEN				= 63;
		/// <summary>
		/// Derived as one more than the word length, 63 + 1 = 64, so any size that relies on it
		/// changes together with the length.
		/// </summary>
		public const 				int SSCE_MAX_WORD_SZ				= SSCE_MAX_WORD_LEN + 1;
		/// <summary>
		/// Upper limit on the depth passed for suggestion searches. It is a plain count and is not
		/// part of the negative error range below.
		/// </summary>
		public const int SSCE_MAX_SUGGEST_DEPTH		= 100;

		// SpellCheck Error codes.
		public const				int SSCE_TOO_MANY_SESSIONS_ERR		= -1;
		/// <summary>
		/// Every error code is negative, which keeps it apart from the result codes below, which
		/// are zero or positive.
		/// </summary>
		public const				int SSCE_BAD_SESSION_ID_ERR			= -2;
		public const				int SSCE_WORD_NOT_FOUND_ERR 		= -3;
		public const				int SSCE_FILE_NOT_FOUND_ERR			= -4;
		public const				int SSCE_TOO_MANY_LEXICONS_ERR		= -5;
		public const				int SSCE_UNKNOWN_ACTION_ERR			= -6;
		public const				int SSCE_BAD_LEXICON_ID_ERR			= -7;
		public const				int SSCE_BUFFER_TOO_SMALL_ERR		= -8;
		public const				int SSCE_READ_ONLY_LEXICON_ERR		= -9;
		/// <summary>
		/// The numbering jumps here from -9 to -12, and later it also passes over -18 and -21.
		/// Treat the codes only as named values, never as a dense range or an array index.
		/// </summary>
		public const				int SSCE_OUT_OF_MEMORY_ERR			= -12;
		public const				int SSCE_UNSUPPORTED_ACTION_ERR		= -13;
		public const				int SSCE_LEXICON_EXISTS_ERR			= -14;
		public const				int SSCE_TOO_MANY_BLOCKS_ERR		= -15;
		public const				int SSCE_BAD_BLOCK_ID_ERR			= -16;
		public const				int SSCE_CANCEL_ERR					= -17;
		public const				int SSCE_INVALID_WORD_ERR			= -19;
		public const				int SSCE_WORD_OUT_OF_SEQUENCE_ERR	= -20;
		public const				int SSCE_FILE_READ_ERR				= -22;
		public const				int SSCE_FILE_WRITE_ERR				= -23;
		public const				int SSCE_FILE_OPEN_ERR				= -24;
		public const				int SSCE_BUSY_ERR					= -25;
		public const				int SSCE_UNKNOWN_LEX_FORMAT_ERR		= -26;

		// Spellcheck result codes: return values of SscCheck and SscCheckNext.
		public const				int SSCE_OK_RSLT					= 0x0000;
		/// <summary>
		/// After OK (0), each result is a single bit: 0x1, 0x2, 0x4 and so on up to 0x80.
		/// </summary>
		public const				int SSCE_MISSPELLED_WORD_RSLT		= 0x0001;
		public const				int SSCE_AUTO_CHANGE_WORD_RSLT		= 0x0002;
		public const				int SSCE_CONDITIONALLY_CHANGE_WORD_RSLT = 0x0004;
		public const				int SSCE_UNCAPPED_WORD_RSLT			= 0x0008;
		public const				int SSCE_MIXED_CASE_WORD_RSLT		= 0x0010;
		public const				int SSCE_MIXED_DIGITS_WORD_RSLT		= 0x0020;
		public const				int SSCE_END_OF_BLOCK_RSLT			= 0x0040;
		/// <summary>
		/// This has the same value, 0x0040, as END_OF_BLOCK_RSLT, so a comparison cannot tell the
		/// two apart. In C# they also cannot both appear as case labels in one switch.
		/// </summary>
		public const				int SSCE_END_OF_TEXT_RSLT			= 0x0040;
		public const				int SSCE_DOUBLED_WORD_RSLT          = 0x0080;

		// Spellcheck options: flags used by SscSetOption and SscGetOption functions.
		public const				int SSCE_IGNORE_CAPPED_WORD_OPT		= 0x00000001;
		/// <summary>
		/// Each option sits on its own bit, from 0x1 up to 0x200000 (bit 21). Several options can
		/// be combined into one mask with bitwise OR and tested with AND.
		/// </summary>
		public const				int SSCE_IGNORE_MIXED_CASE_OPT		= 0x00000002;
		public const				int SSCE_IGNORE_MIXED_DIGITS_OPT    = 0x00000004;
		public const				int SSCE_IGNORE_ALL_CAPS_WORD_OPT	= 0x00000008;
		public const				int SSCE_REPORT_UNCAPPED_OPT		= 0x00000010;
		public const				int SSCE_REPORT_MIXED_CASE_OPT		= 0x00000020;
		public const				int SSCE_REPORT_MIXED_DIGITS_OPT	= 0x00000040;
		public const				int SSCE_REPORT_SPELLING_OPT		= 0x00000080;
		public const				int SSCE_REPORT_DOUBLED_WORD_OPT	= 0x00000100;
		public const				int SSCE_CASE_SENSITIVE_OPT			= 0x00000200;
		public const				int SSCE_SPLIT_HYPHENATED_WORDS_OPT	= 0x00000400;
		public const				int SSCE_SPLIT_CONTRACTED_WORDS_OPT	= 0x00000800;
		public const				int SSCE_SPLIT_WORDS_OPT			= 0x00001000;
		public const				int SSCE_SUGGEST_SPLIT_WORDS_OPT	= 0x00002000;
		public const				int SSCE_SUGGEST_PHONETIC_OPT		= 0x00004000;
		public const				int SSCE_SUGGEST_TYPOGRAPHICAL_OPT	= 0x00008000;
		public const				int SSCE_STRIP_POSSESSIVES_OPT		= 0x00010000;
		public const				int SSCE_IGNORE_NON_ALPHA_WORD_OPT  = 0x00020000;
		public const				int SSCE_IGNORE_DOMAIN_NAMES_OPT	= 0x00040000;
		public const				int SSCE_ALLOW_ACCENTED_CAPS_OPT    = 0x00080000;
		public const				int SSCE_CHECK_SINGLE_WORD_OPT		= 0x00100000;
		public const				int SSCE_IGNORE_HTML_MARKUPS_OPT    = 0x00200000;


		/// <summary>
		/// Declared `uint` because 0x80000002 has the top bit set, and that exceeds `int.MaxValue`
		/// (0x7FFFFFFF). As an `int` constant it would need an unchecked conversion and would come
		/// out negative.
		/// </summary>
		public const				uint SSCE_LANGUAGE_OPT				= 0x80000002;


		// Spellcheck Lexicon Formats;
		public const				int SSCE_COMPRESSED_LEX_FMT			= 0;
		/// <summary>
		/// The two lexicon formats are the small integers 0 and 1, not bit flags, so they are
		/// compared for equality rather than masked.
		/// </summary>
		public const				int SSCE_TEXT_LEX_FMT				= 1;

		// Lexicon Actions for use in SscAddLexiconEntry and SscDeleteLexiconEntry functions.
		public const				int SSCE_AUTO_CHANGE_ACTION			= (Int32)'a';
		/// <summary>
		/// Each action is the character code of one letter, for example 'a' = 97 and 'A' = 65. The
		/// upper-case letter marks the preserve-case variant of the same action.
		/// </summary>
		public const				int SSCE_AUTO_CHANGE_PRESERVE_CASE_ACTION   = (Int32)'A';
		public const				int SSCE_CONDITIONAL_CHANGE_ACTION	= (Int32)'c';
		public const				int SSCE_CONDITIONAL_CHANGE_PRESERVE_CASE_ACTION = (Int32)'C';
		public const				int SSCE_EXCLUDE_ACTION				= (Int32)'e'; 
		public const				int SSCE_IGNORE_ACTION				= (Int32)'i';

		// Language values to be used value of SSCE_LANGUAGE_OPT option.
		public const				int SSCE_ANY_LANG					= ((Int32)'x' + ((Int32)'x' << 8));
		/// <summary>
		/// Each language packs two characters into one value, with the first character in the low
		/// byte and the second shifted into the high byte. For example, 'm' (109) + ('a' (97)
		/// &lt;&lt; 8 = 24832) gives 24941, which is 0x616D. All 20 language values differ, so each
		/// one fits in 16 bits and identifies a single language.
		/// </summary>
		public const				int SSCE_AMER_ENGLISH_LANG			= ((Int32)'m' + ((Int32)'a' << 8));
		public const				int SSCE_BRIT_ENGLISH_LANG			= ((Int32)'r' + ((Int32)'b' << 8));
		public const				int SSCE_CATALAN_LANG				= ((Int32)'c' + ((Int32)'s' << 8));
		public const				int SSCE_CZECH_LANG					= ((Int32)'z' + ((Int32)'c' << 8));
		public const				int SSCE_DANISH_LANG				= ((Int32)'a' + ((Int32)'d' << 8));
		public const				int SSCE_DUTCH_LANG					= ((Int32)'u' + ((Int32)'d' << 8));
		public const				int SSCE_FINNISH_LANG				= ((Int32)'i' + ((Int32)'f' << 8));
		public const				int SSCE_FRENCH_LANG				= ((Int32)'r' + ((Int32)'f' << 8));
		public const				int SSCE_GERMAN_LANG				= ((Int32)'e' + ((Int32)'g' << 8));
		public const				int SSCE_HUNGARIAN_LANG				= ((Int32)'u' + ((Int32)'h' << 8));
		public const				int SSCE_ITALIAN_LANG				= ((Int32)'t' + ((Int32)'i' << 8));
		/// <summary>
		/// The two Norwegian values share the high byte 'c' and differ only in the low byte, 'b'
		/// versus 'd'.
		/// </summary>
		public const				int SSCE_NORWEGIAN_BOKMAL_LANG		= ((Int32)'b' + ((Int32)'c' << 8));
		public const				int SSCE_NORWEGIAN_NYNORSK_LANG		= ((Int32)'d' + ((Int32)'c' << 8));
		public const				int SSCE_POLISH_LANG				= ((Int32)'l' + ((Int32)'p' << 8));
		public const				int SSCE_PORTUGUESE_BRAZIL_LANG      = ((Int32)'b' + ((Int32)'p' << 8));
		public const				int SSCE_PORTUGUESE_IBERIAN_LANG    = ((Int32)'o' + ((Int32)'p' << 8));
		public const				int SSCE_RUSSIAN_LANG				= ((Int32)'u' + ((Int32)'r' << 8));
		public const				int SSCE_SPANISH_LANG				= ((Int32)'p' + ((Int32)'s' << 8));
		public const				int SSCE_SWEDISH_LANG				= ((Int32)'w' + ((Int32)'s' << 8));

		// Charset values to be used in conjunction with SSCE_LANGUAGE_OPT option.
		public const				int SSCE_LATIN1_CHARSET				= 1;
		/// <summary>
		/// Charsets are small integers, 1 and 2, which are separate from the packed language
		/// values.
		/// </summary>
		public const				int SSCE_UNICODE_CHARSET			= 2;

		#endregion

		#region Resource Public Values

		/// <summary>
		/// This is a `static` field rather than a `const`, so the limit can be changed at run time.
		/// The messages below, though, spell out 250 as literal text.
		/// </summary>
		public static int MAX_EVENTS = 250;
		/// <summary>
		/// The timeline limit is written as literal text in three messages below, so changing this
		/// number alone leaves those messages stating 20.
		/// </summary>
		public static int MAX_TIMELINES = 20;

		/// <summary>
		/// The positive-year range given to the user is 1 to 9999.
		/// </summary>
		public static string IDS_INVALID_NUMBER_AD = "Invalid Year.  Please enter a year between 1 and 9999.";
		/// <summary>
		/// In this message the negative-era limit is expressed with a 'b' suffix for billions, so
		/// the user can type input such as 999b.
		/// </summary>
		public static string IDS_INVALID_NUMBER_BC = "Invalid Year. Please enter a year between 1 and 999 Billion (i.e. 999b).";
		public static string IDS_VALID_DAY = "Please enter a valid day between 1 and 31";
		public static string IDS_VALID_HOUR_24HOUR = "Please enter an hour between 0 and 23";
		public static string IDS_VALID_HOUR_12HOUR = "Please enter an hour between 1 and 12";
		public static string IDS_USE_BILLIONS = "Use billions instead of millions";
		public static string IDS_DECIMAL_BUT_NOPOSTFIX = "Decimals are only valid when a postfix of m(millions) or b(billions) is used also.";
		public static string IDS_DAY_OUT_OF_RANGE = "Please enter a valid day between 1 and 31";
		public static string IDS_DATE_INVALID_FOR_MONTH = "Date invalid for selected month";
		public static string IDS_MONTH_OUT_OF_RANGE = "Please enter a valid month between 1 and 12";
		public static string IDS_MINUTE_OUT_OF_RANGE = "Please enter a valid minute between 0 and 59";
		public static string IDS_MUSTDELETEBCELEMENTS = "You currently have BC Events in this file.  You must first delete these dates before choosing to not display the era";
		public static string IDS_MUSTDELETEBCEELEMENTS = "You currently have BCE Events in this file.  You must first delete these dates before choosing to not display the era";
		public static string IDS_MAXIMUM_EVENTS = "Only 250 events are allowed in each Timeline";
		public static string IDS_MINIMUM_EVENTS = "Each Timeline must have a minimum of 1 event";
		public static string IDS_MAXIMUM_TIMELINES = "Only 20 Timelines are allowed in each Topic";
		public static string IDS_MINIMUM_TIMELINES = "Each Topic must have a minimum of 1 Timeline";
		public static string IDS_FILE_TOOBIG = "There is to much data in this Topic to send to device!";
		public static string IDS_FILE_SHARING_EXCEPTION = "There is to much data in this Topic to send to device!";
		/// <summary>
		/// {0} is a format placeholder, so the text has to go through string.Format with the size
		/// in kilobytes. Without it the braces appear in the output as written.
		/// </summary>
		public static string IDS_FILESIZE_MSG = "On a TI-83 Plus Family/TI-84 Plus Family device this Topic would be {0}kb long.  This device supports a maximum file size of 64 kb.";
		/// <summary>
		/// Unlike the message above, this one ends with a newline, so further text can be appended
		/// on the next line.
		/// </summary>
		public static string IDS_FILESIZE_TOOBIG = "On a TI-83 Plus Family/TI-84 Plus Family device this Topic will not fit because it would be {0}kb long.  This device supports a maximum file size of 64 kb.\n"; 
		public static string IDS_MAXIMUM_TIMELINES_DURING_IMPORT = "Cannot Import Topic. A Topic cannot have more than 20 Timelines.";
		public static string IDS_MAXIMUM_TIMELINES_DURING_MERGE = "You have reached the maximum of 20 timelines in this Topic.  You cannot continue merging files until you first delete some of your timelines.";
		public static string IDS_NEXTTIMELINE = "Spell checking completed for this timeline.  Do you want to spell check the next timeline?";
		public static string IDS_SPELLCHECKTITLE = "Check Spelling";
		public static string IDS_EVENTALREADY_EXISTS = "This Event name already exists under this Timeline.";
		public static string IDS_INVALIDENTER = "The character sequence \"_enter_\" is invalid. It has been replaced with \"_Enter_\".";
		public static string IDS_DONE_SPELLCHECKING = "The spelling check is complete.";
		public static string IDS_APP_TITLE = "TImeSpan";
		/// <summary>
		/// The two \n sequences leave a blank line between the failure and the instruction.
		/// </summary>
		public static string IDS_SEND_FAILED_CALC = "Send failed!\n\nPlease connect a TI-83Plus Family or TI-84 Family device before attempting to send the Application again.";
		public static string IDS_FILENAME_CHANGED = "File name will be changed to comply with device conventions.";
		/// <summary>
		/// Ends in a space so that a file name can be appended directly to it.
		/// </summary>
		public static string IDS_FILENAME_NEW = "The new name will be ";
		public static string IDS_FILENAME_CONFIRM = "Click OK to Continue or Cancel to Rename.";
		public static string IDS_TOOBIG_TOSEND = "Unable to send file because it is too large.";
		public static string IDS_TOOBIG_TOSAVE = "Unable to save Topic as a TI-83 Plus Family file because it is too large.";
		public static string IDS_WRONGDEVICE_SEND = "Unable to send to the connected TI device. The device is not supported by TImeSpan.";
		public static string IDS_INVALID_FILE_TYPE = "Invalid file type";
		public static string IDS_DELETE_EVENT_QUESTION = "Are you sure you want to delete the selected Event?";
		public static string IDS_DELETE_TIMELINE_QUESTION = "Are you sure you want to delete the selected Timeline?";
		public static string IDS_ERR_COM_BUSY = "Unable to communicate. The Device is currently busy.";
		public static string IDS_LOCK_NOTICE = "Unable to save. The selected file is locked by another process or read only.";
		public static string IDS_NO_PRINTERS = "There are no printers currently configured on your PC.";
		public static string IDS_CANNOT_IMPORT = "The select file(s) are invalid or corrupt!";
		public static string IDS_UNABLE_ACCESS = "Cannot access file because it is locked!";
		public static string IDS_INVALID_FILE = "Invalid file type";
		public static string IDS_ENTER_VALID_YEAR = "Please enter a valid year";
		public static int FILE_SHARING_EXCEPTION = 11;
		/// <summary>
		/// The limit is in bytes as the decimal 64000, not 65536. A topic of 64100 bytes therefore
		/// counts as over the limit even though it is below 64 x 1024.
		/// </summary>
		public static int MAX_FILESIZE_83PLUS = 64000;  // 64kb
		#endregion
	}


}
