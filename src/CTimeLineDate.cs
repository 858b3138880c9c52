/*
 * Holds one timeline date: calendar and clock fields, year forms, flag fields and four display
 * flags. Copy is a complete copy because every field is a value type. IsDifferent compares the
 * stored values but skips year and the display flags.
 */
namespace TImeSpan
{
	public class CTimeLineDate  
	{
		public CTimeLineDate()
		{
			// Only the four show flags start true. All other fields keep their default of zero or
			// false.
			this.showMonth  = 
			this.showDay    =
			this.showHour   = 
			this.showMinute = true;
		}
		
		public byte month;
		public byte day;
		public uint year;
		public long floatYear;
		public byte hour;
		public byte minute;
		public bool ADBC;
		public bool BCECE;
		public bool million;
		public bool billion;
		public bool showMonth;
		public bool showDay;
		public bool showHour;
		public bool showMinute;


		public CTimeLineDate Copy()
		{
			return  (CTimeLineDate) base.MemberwiseClone();
		}

		/// <summary>
		/// Two dates that differ only in year or in the show flags are treated as the same.
		/// </summary>
		public bool IsDifferent(CTimeLineDate time)
		{
			if (month != time.month)	return true;
			if (day != time.day)	return true;
			if (floatYear != time.floatYear) return true;
			if (hour != time.hour)	return true;
			if (minute != time.minute)	return true;
			if (ADBC != time.ADBC)	return true;
			if (BCECE != time.BCECE)	return true;
			if (million != time.million)	return true;
			if (billion != time.billion)	return true;
			return false;
		}
	} // CTimeLineDate (classs)

		

} // namespace TImeSpan
