/*
 * Dialog that edits the date of one CTIEvent within the limits a Topic sets on which date parts,
 * era labels and clock format are offered. The constructor stores both objects, builds the
 * controls and blanks month and day. InitializeData then copies the event into the controls,
 * writing years above 999999 in m or b shorthand, and enables only the fields the topic allows.
 * Picking BC or BCE runs a refresh that clears and locks month, day, hour and minute, so such
 * dates carry a year only. The OK handler parses and checks every field, writes the result into
 * _tiEvent.m_eventDate and closes with DialogResult.OK; a failed check shows a message and returns
 * with the dialog still open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	public class EventDate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _month;
		private System.Windows.Forms.ComboBox _day;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox _BCAD;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _year;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _hour;
		private System.Windows.Forms.TextBox _minute;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox _AMPM;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button _help;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;

		/// <summary>
		/// Event being edited; OK writes the parsed date and the circa and 's flags directly into
		/// it.
		/// </summary>
		public CTIEvent _tiEvent;
		/// <summary>
		/// Read-only settings: which date parts and era controls are shown, and whether hours are
		/// 24-hour.
		/// </summary>
		public Topic		_topic;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox _BCECE;
		private System.Windows.Forms.CheckBox _approx;
		private System.Windows.Forms.CheckBox _plural;


		/// <summary>
		/// Both arguments must be non-null, because InitializeData reads them straight away.
		/// </summary>
		public EventDate(Topic topic, CTIEvent tiEvent)
		{
			_topic = topic;
			_tiEvent = tiEvent;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

             // InitializeData fills month and day only when their text is empty, so they are
             // blanked first; the empty string is the last item in both lists.
             _month.Text = "";
             _day.Text = "";

            InitializeData();


		}


		/// <summary>
		/// Copies the event into the controls, then enables each field by the topic's flags. A text
		/// field is filled only while it is still empty, and the era refresh runs last so that a BC
		/// or BCE date locks the time fields again.
		/// </summary>
		private void InitializeData()
		{
			_approx.Checked = _tiEvent.m_bApprox;
			_plural.Checked = _tiEvent.m_bPlural;

			// AM/PM is taken from the stored 24-hour value before the hour text is converted
			// below, e.g. hour 15 gives PM.
			if (_tiEvent.m_eventDate.hour >= 12)
			{
				_AMPM.Text = "PM";
			}
			else
			{
				_AMPM.Text = "AM";
			}

			// ADBC true means AD, while BCECE true means BCE: the two flags have opposite senses.
			if (_tiEvent.m_eventDate.ADBC)
			{
				_BCAD.Text = "AD";
			}
			else
			{
				_BCAD.Text = "BC";
			}

			if (_tiEvent.m_eventDate.BCECE)
			{
				_BCECE.Text = "BCE";
			}
			else
			{
				_BCECE.Text = "CE";
			}

	Console.WriteLine("in Initialize Data");		
			// The year box starts empty from the designer, so on opening the stored year is
			// formatted here.
			if (_year.Text.Length == 0)
			{
				if (_tiEvent.m_eventDate.floatYear > 999999)		// event is larger than millions - the year textbox uses b or m notation
				{
					// Number of trailing zeros the loop may drop: 6 for m, 9 for b. Past that
					// count zeros are kept as integer digits, e.g. 10000000 gives "10m" and not
					// "1m".
					int iZeroCheckLength;
					if ( _tiEvent.m_eventDate.billion == true)
					{
						iZeroCheckLength = 9;
						_year.Text = String.Format("{0}b", _tiEvent.m_eventDate.floatYear);
					}
					else
					{
						iZeroCheckLength = 6;
						_year.Text = String.Format("{0}m", _tiEvent.m_eventDate.floatYear);
					}

					// tempString starts as the suffix alone. The loop walks the digits right to
					// left, skips trailing zeros until a nonzero digit appears or the cap is
					// reached, and prepends the rest.
					String tempString = _year.Text.Substring(_year.Text.Length-1, 1);
					int nZeros = 0, nCount = 0;
					bool bFirstNonZero = false;

					// eliminate zeros up to the decimal
					for (int i = _year.Text.Length-1; i > 0; i--)
					{
						if  ((_year.Text.Substring(i-1, 1).Equals("0") == false ) || (bFirstNonZero != false || nZeros >= iZeroCheckLength ))
						{
							tempString = tempString.Insert(0, _year.Text.Substring(i-1, 1));
							bFirstNonZero = true;
						}
						else
						{
							nZeros++;
						}
						nCount++;
					}
					// Fewer dropped zeros than the cap means a fraction remains, so the dot goes 6
					// - nZeros digits from the right. For example, 2500000 gives "25m" with nZeros
					// 5, the dot lands at index 1 and the text becomes "2.5m"; 3000000 drops 6
					// zeros and stays "3m".
					if (tempString.IndexOf('m') > 0 && nZeros < 6)
					{
						tempString = tempString.Insert(tempString.Length-1-1-5+nZeros, "."); 
					}
					// Same for billions with nine places: 1500000000 becomes "15b" with nZeros 8
					// and then "1.5b". A value under one billion with the flag set, e.g.
					// 500000000, comes out as ".5b".
					if (tempString.IndexOf('b') > 0 && nZeros < 9)
					{
						tempString = tempString.Insert(tempString.Length-1-1-8+nZeros, "."); 
					}

					_year.Text = tempString;

				}
				else
				{
					_year.Text = String.Format("{0}", _tiEvent.m_eventDate.floatYear);
				}
			}

            if (_month.Text.Equals(""))
			{
                if ( _tiEvent.m_eventDate.showMonth == false)
                {
                    _month.Text = "";
                }
                else
                {
    				_month.Text = String.Format("{0}", _tiEvent.m_eventDate.month);
                }
			}
            if (_day.Text.Equals(""))
            {
                if (_tiEvent.m_eventDate.showDay == false)
                {
                    _day.Text = "";
                }
                else
                {
                    _day.Text = String.Format("{0}", _tiEvent.m_eventDate.day);
                }
            }
			if (_hour.Text.Length == 0)
			{
				if ( _tiEvent.m_eventDate.showHour == false)
				{
					_hour.Text = "";
				}
				else
				{

					int iHour;

					if (_topic.m_24HourMode == true)
					{
						iHour = _tiEvent.m_eventDate.hour;
					}
					else
					{
						// In 12-hour mode, 0 shows as 12 and 13 to 23 drop by 12, e.g. 0 gives 12
						// (AM) and 15 gives 3 (PM); the stored hour is not changed.
						if (_tiEvent.m_eventDate.hour == 0)
						{
							iHour = 12;
						}
						else if (_tiEvent.m_eventDate.hour > 12)
						{
							iHour = _tiEvent.m_eventDate.hour - 12;
						}
						else
						{
							iHour = _tiEvent.m_eventDate.hour;
						}
					}

					_hour.Text = String.Format("{0}", iHour);
				}
			}



			if (_minute.Text.Length == 0)
			{
				if (_tiEvent.m_eventDate.showMinute == false)
				{
					_minute.Text = "";
				}
				else
				{
					_minute.Text = String.Format("{0}", _tiEvent.m_eventDate.minute);
				}
			}


			// Topic flags override the event: a part the topic hides is blanked and disabled even
			// when the event holds a value for it.
			if (_topic.m_showMonth == false)
			{
                _month.Text = "";
				_month.Enabled = false;
			}
			else
			{
				_minute.Enabled = true;
			}

			if (_topic.m_showDay == false)
			{
                _day.Text = "";
				_day.Enabled = false;
			}
			else
			{
				_day.Enabled = true;
			}
			if (_topic.m_showHour == false)
			{
				_hour.Text = "";
				_hour.Enabled = false;
			}
			else
			{
				_hour.Enabled = true;
			}

			if (_topic.m_showMinute == false)
			{
				_minute.Text = "";
				_minute.Enabled = false;
			}
			else
			{
				_minute.Enabled = true;
			}

			// AM/PM is usable only in 12-hour mode with hours shown.
			if (_topic.m_24HourMode == true)
			{
				_AMPM.Enabled = false;
			}
			else if (_topic.m_showHour == true)
			{
				_AMPM.Enabled = true;
			}
			else
			{
				_AMPM.Enabled = false;
			}

			// The refresh runs after the per-field enabling above, so a BC selection disables
			// month, day, hour and minute again.
			if (_topic.m_showBCAD == false)
			{
				_BCAD.Enabled = false;
			}
			else
			{
				Refresh_BCAD_Settings();
				_BCAD.Enabled = true;

			}

			// If both era controls are shown, this BCE/CE refresh runs second and has the last
			// word on the time fields.
			if (_topic.m_showBCECE == false)
			{
				_BCECE.Enabled = false;
			}
			else
			{

				_BCECE.Enabled = true;

				Refresh_BCECE_Settings();

			}
	Console.WriteLine("bottom Initialize Data");		

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this._month = new System.Windows.Forms.ComboBox();
			this._day = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this._BCAD = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this._BCECE = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._year = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this._hour = new System.Windows.Forms.TextBox();
			this._minute = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this._AMPM = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this._approx = new System.Windows.Forms.CheckBox();
			this._plural = new System.Windows.Forms.CheckBox();
			this._help = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Month :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _month
			// 
			this._month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._month.Items.AddRange(new object[] {
														"1",
														"2",
														"3",
														"4",
														"5",
														"6",
														"7",
														"8",
														"9",
														"10",
														"11",
														"12",
														""});
			this._month.Location = new System.Drawing.Point(56, 16);
			this._month.Name = "_month";
			this._month.Size = new System.Drawing.Size(48, 21);
			this._month.TabIndex = 1;
			// 
			// _day
			// 
			this._day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._day.Items.AddRange(new object[] {
													  "1",
													  "2",
													  "3",
													  "4",
													  "5",
													  "6",
													  "7",
													  "8",
													  "9",
													  "10",
													  "11",
													  "12",
													  "13",
													  "14",
													  "15",
													  "16",
													  "17",
													  "18",
													  "19",
													  "20",
													  "21",
													  "22",
													  "23",
													  "24",
													  "25",
													  "26",
													  "27",
													  "28",
													  "29",
													  "30",
													  "31",
													  ""});
			this._day.Location = new System.Drawing.Point(168, 16);
			this._day.Name = "_day";
			this._day.Size = new System.Drawing.Size(48, 21);
			this._day.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(120, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Day :";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _BCAD
			// 
			this._BCAD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._BCAD.Items.AddRange(new object[] {
													   "AD",
													   "BC"});
			this._BCAD.Location = new System.Drawing.Point(56, 104);
			this._BCAD.Name = "_BCAD";
			this._BCAD.Size = new System.Drawing.Size(48, 21);
			this._BCAD.TabIndex = 5;
			this._BCAD.SelectedIndexChanged += new System.EventHandler(this.BCAD_Changed);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(8, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "&BC/AD :";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _BCECE
			// 
			this._BCECE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._BCECE.Items.AddRange(new object[] {
														"BCE",
														"CE"});
			this._BCECE.Location = new System.Drawing.Point(168, 104);
			this._BCECE.Name = "_BCECE";
			this._BCECE.Size = new System.Drawing.Size(48, 21);
			this._BCECE.TabIndex = 7;
			this._BCECE.SelectedIndexChanged += new System.EventHandler(this.BCECE_Changed);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(112, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "BC&E/CE :";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(232, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "&Year :";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _year
			// 
			this._year.Location = new System.Drawing.Point(280, 16);
			this._year.Name = "_year";
			this._year.Size = new System.Drawing.Size(56, 20);
			this._year.TabIndex = 9;
			this._year.Text = "";
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(8, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "&Hour :";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _hour
			// 
			this._hour.Location = new System.Drawing.Point(56, 56);
			this._hour.MaxLength = 2;
			this._hour.Name = "_hour";
			this._hour.Size = new System.Drawing.Size(48, 20);
			this._hour.TabIndex = 11;
			this._hour.Text = "";
			// 
			// _minute
			// 
			this._minute.Location = new System.Drawing.Point(168, 56);
			this._minute.MaxLength = 2;
			this._minute.Name = "_minute";
			this._minute.Size = new System.Drawing.Size(48, 20);
			this._minute.TabIndex = 13;
			this._minute.Text = "";
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(120, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Mi&nute :";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _AMPM
			// 
			this._AMPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._AMPM.Items.AddRange(new object[] {
													   "AM",
													   "PM"});
			this._AMPM.Location = new System.Drawing.Point(280, 56);
			this._AMPM.Name = "_AMPM";
			this._AMPM.Size = new System.Drawing.Size(56, 21);
			this._AMPM.TabIndex = 15;
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(232, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 16);
			this.label8.TabIndex = 14;
			this.label8.Text = "&AM/PM :";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _approx
			// 
			this._approx.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._approx.Location = new System.Drawing.Point(232, 104);
			this._approx.Name = "_approx";
			this._approx.Size = new System.Drawing.Size(48, 24);
			this._approx.TabIndex = 16;
			this._approx.Text = "ci&rca";
			// 
			// _plural
			// 
			this._plural.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._plural.Location = new System.Drawing.Point(288, 104);
			this._plural.Name = "_plural";
			this._plural.Size = new System.Drawing.Size(48, 24);
			this._plural.TabIndex = 17;
			this._plural.Text = "'&s";
			// 
			// _help
			// 
			this._help.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._help.Location = new System.Drawing.Point(232, 160);
			this._help.Name = "_help";
			this._help.TabIndex = 18;
			this._help.Text = "He&lp";
			this._help.Click += new System.EventHandler(this._help_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelButton.Location = new System.Drawing.Point(136, 160);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 19;
			this._cancelButton.Text = "&Cancel";
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _okButton
			// 
			this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okButton.Location = new System.Drawing.Point(40, 160);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 20;
			this._okButton.Text = "&OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// EventDate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 198);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._okButton,
																		  this._cancelButton,
																		  this._help,
																		  this._plural,
																		  this._approx,
																		  this._AMPM,
																		  this.label8,
																		  this._minute,
																		  this._hour,
																		  this._year,
																		  this.label7,
																		  this.label6,
																		  this.label5,
																		  this._BCECE,
																		  this.label4,
																		  this._BCAD,
																		  this.label3,
																		  this._day,
																		  this.label2,
																		  this._month,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EventDate";
			this.Text = "Set Event Date";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Checks in stages and returns after a message on the first failure. The stages are early
		/// writes of month, day, minute and hour, year parsing with m/b shorthand and era limits,
		/// then a reset and rebuild of the date parts with range, month-length and 12-hour checks.
		/// </summary>
		private void _okButton_Click(object sender, System.EventArgs e)
		{
			// An empty combo means the part is left out: its show flag is cleared and its value
			// set to 1.
			if (_topic.m_showMonth == true)
			{
				if (_month.Text.Equals(""))
				{
					_tiEvent.m_eventDate.showMonth = false;
					_tiEvent.m_eventDate.month = 1;
				}
				else
				{
					_tiEvent.m_eventDate.month = Convert.ToByte(_month.Text);
				}
			}
				
			if (_topic.m_showDay == true)
			{
				if (_day.Text.Equals(""))
				{
					_tiEvent.m_eventDate.showDay = false;
					_tiEvent.m_eventDate.day = 1;
				}
				else
				{
					_tiEvent.m_eventDate.day = Convert.ToByte(_day.Text);
				}
			}
				
			// Trim(cInts) strips digits from both ends, so anything left over means the text holds
			// a non-digit. MaxLength 2 keeps the remaining digits within a byte.
			char[] cInts = new Char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
			if (_topic.m_showMinute == true)
			{
				if (_minute.Text.Equals("") || _minute.Text.Length == 0)
				{
					_tiEvent.m_eventDate.showMinute = false;
					_tiEvent.m_eventDate.minute = 1;
					_minute.Text = "";
				}
				else
				{
					if (_minute.Text.Trim(cInts).Length != 0) 
					{
						MessageBox.Show(Resource.IDS_MINUTE_OUT_OF_RANGE);
						return ;
					}

					_tiEvent.m_eventDate.minute = Convert.ToByte(_minute.Text);
				}
			}	

			if (_topic.m_showHour == true)
			{
				if (_hour.Text.Equals("") || _hour.Text.Length == 0)
				{
					_tiEvent.m_eventDate.showHour = false;
					_tiEvent.m_eventDate.hour = 1;
					_hour.Text = "";
				}
				else
				{
					if (_hour.Text.Trim(cInts).Length != 0) 
					{
						if (_topic.m_24HourMode == true)
						{
							MessageBox.Show(Resource.IDS_VALID_HOUR_24HOUR);
						}
						else
						{
							MessageBox.Show(Resource.IDS_VALID_HOUR_12HOUR);
						}
						return ;
					}
				
					_tiEvent.m_eventDate.hour = Convert.ToByte(_hour.Text);
				}
			}

			int index, index2;
			long floatYear = 0;

			// Lower-casing lets B and M be typed as suffixes.
			_year.Text = _year.Text.ToLower();

			// bBCMode picks the AD or BC wording of error messages and skips the part-ordering
			// checks. The BC/AD control takes precedence over BCE/CE when both are shown.
			bool bBCMode = false;

			if (_topic.m_showBCAD == true)
			{
				if (_BCAD.Text.Equals("BC"))
				{
					bBCMode = true;
				}
			}
			else if (_topic.m_showBCECE == true)
			{
				if (_BCECE.Text.Equals("BCE"))
				{
					bBCMode = true;
				}
			}
		

			// error validation checking.

			char[] chars = new Char[] {'0', '.'};

			if (TIUtil.CountCharsInString(chars, _year.Text) == _year.Text.Length)
			{
				if ( bBCMode == false)
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
				}
				else
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
				}
				return;
			}
				
					
			chars = new Char[] {'0'};
			// Leading zeros are dropped, so "0025" becomes "25" and "0.5m" becomes ".5m"; the
			// digit caps below rely on this.
			_year.Text = _year.Text.TrimStart(chars);


			chars = new Char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'b', 'm', '.'};

			if (TIUtil.CountCharsInString(chars, _year.Text) != _year.Text.Length)
			{
				if ( bBCMode == false)
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
				}
				else
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
				}
				return;

			}
			// A year carrying both suffixes is refused.
			if (_year.Text.IndexOf('b') >= 0 && _year.Text.IndexOf('m') >= 0)
				{
				if ( bBCMode == false)
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
				}
				else
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
				}
				return;
			}

			// For AD or CE dates, a smaller part needs every larger part the topic shows: no day,
			// hour or minute without a month, no hour or minute without a day, and no minute
			// without an hour.
			if ( bBCMode == false)
			{
				if ( _topic.m_showMonth == true)
				{
					if (_month.Text.Length == 0 || _month.Text.Equals(""))
					{
						if (_day.Text.Length != 0 && _day.Text.Equals("") == false)
						{
							MessageBox.Show(Resource.IDS_MONTH_OUT_OF_RANGE);
							return;
						}
						if (_hour.Text.Length != 0 || _minute.Text.Length != 0)
						{
							MessageBox.Show(Resource.IDS_MONTH_OUT_OF_RANGE);
							return;
						}
					}
				}
				if ( _topic.m_showDay == true)
				{
					if (_day.Text.Length == 0 || _day.Text.Equals(""))
					{
						if (_hour.Text.Length != 0 || _minute.Text.Length != 0)
						{
							MessageBox.Show(Resource.IDS_VALID_DAY);
							return;
						}
					}
				}
				if ( _topic.m_showHour  == true)
				{
					if (_hour.Text.Length == 0 || _hour.Text.Equals(""))
					{					
						if (_minute.Text.Length != 0)
						{
							if (_topic.m_24HourMode == true)
							{
								MessageBox.Show(Resource.IDS_VALID_HOUR_24HOUR);
							}
							else
							{
								MessageBox.Show(Resource.IDS_VALID_HOUR_12HOUR);
							}
							return;
						}
					}
				}
			}



			// Shorthand path: the year contains a dot, or an m or b after at least one character.
			// A dot with neither suffix is refused at the end of this chain.
			if ( (index = _year.Text.IndexOf('.')) >= 0 ||
				_year.Text.IndexOf('m') >= 1 ||
				_year.Text.IndexOf('b') >= 1)
			{
				if ( (index2 = _year.Text.IndexOf('m')) >= 1)
				{
					// The suffix must be the last character and there may be only one dot; with no
					// dot both indexes are -1 and the test passes.
					if (index2 != _year.Text.Length - 1 || index != _year.Text.LastIndexOf('.'))
					{
						if ( bBCMode == false)
						{
							MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
						}
						else
						{
							MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
						}
						return;
					}
					
					if ( index == _year.Text.Length-2)
					{
						_year.Text.Remove(index, 1);
					}
					if ( index >= 0)
					{						
						long tempFloatYear = 0;
						
						// Leading zeros are gone, so the first four digits are already above 999;
						// no more are read, and a long run of digits can't overflow.
						if (index > 0)
						{
							tempFloatYear = Convert.ToInt64(_year.Text.Substring(0, Math.Min(index, 4)));
						}
						if (tempFloatYear > 999)
						{
							MessageBox.Show(Resource.IDS_USE_BILLIONS);
							return;
						}
						else
						{
							// The integer part counts millions and the fraction is padded or cut
							// to six digits. "2.5m" gives 2*1000000 + 500000 = 2500000, ".5m"
							// gives 500000, and digits past the sixth are dropped.
							floatYear = tempFloatYear * (long)1000000;
							String decimalString = _year.Text.Substring( index+1, index2 - (index+1)); 

							while (decimalString.Length < 6)
							{
								decimalString += '0';
							}
							decimalString = decimalString.Substring(0, 6);

							floatYear += Convert.ToInt64(decimalString);
						}
					}
					else
					{
						// Without a dot at most three digits may precede m, so "999m" is 999000000
						// and "1000m" asks for billions.
						if (_year.Text.Length > 4)
						{
							MessageBox.Show(Resource.IDS_USE_BILLIONS);
							return;
						}
						else
						{
							floatYear = Convert.ToInt64(_year.Text.Substring(0, _year.Text.Length-1)) * (long)1000000;
						}
					}
				}
				else if ( (index2 = _year.Text.IndexOf('b')) >= 1)
				{
					
					if (index2 != _year.Text.Length - 1 || index != _year.Text.LastIndexOf('.'))
					{
						if ( bBCMode == false)
						{
							MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
						}
						else
						{
							MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
						}
						return;
					}
					
					if ( index == _year.Text.Length-2)
					{
						_year.Text.Remove(index, 1);
					}
					if ( index >= 0)
					{	
						long tempFloatYear = 0;
						
						// Leading zeros are gone, so the first four digits are already above 999;
						// no more are read, and a long run of digits can't overflow.
						if (index > 0)
						{
							tempFloatYear = Convert.ToInt64(_year.Text.Substring(0, Math.Min(index, 4)));
						}

						if (tempFloatYear > 999)
						{
							if ( bBCMode == false)
							{
								MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
							}
							else
							{
								MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
							}
							return;
						}
						else
						{
							// Same scheme with nine fraction digits: "1.5b" gives 1000000000 +
							// 500000000 = 1500000000.
							floatYear = tempFloatYear * (long)1000000000;
							String decimalString = _year.Text.Substring( index+1, index2 - (index+1)); 

							while (decimalString.Length < 9)
							{
								decimalString += '0';
							}
							decimalString = decimalString.Substring(0, 9);

							floatYear += Convert.ToInt64(decimalString);
						}
					}
					else
					{
						// Without a dot at most three digits may precede b, so the largest value
						// is 999000000000, which fits in a long.
						if (_year.Text.Length > 4)
						{
							if ( bBCMode == false)
							{
								MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
							}
							else
							{
								MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
							}
							return;

						}
						else
						{
							floatYear = Convert.ToInt64(_year.Text.Substring(0, _year.Text.Length-1)) * (long)1000000000;
						}
					}
				}
				else
				{
					// A dot without a suffix, e.g. "2.5", is refused.
					MessageBox.Show(Resource.IDS_DECIMAL_BUT_NOPOSTFIX);
					return;
				}
			}
			else
			{

				// OverflowException covers digit runs beyond the range of long; FormatException
				// covers text that is not a plain number, such as "m5", whose suffix comes first.
				try
				{
					floatYear = Convert.ToInt64(_year.Text);		// in all other cases, just stick the converted number in the long
				}
				catch (System.OverflowException)
				{
					if ( bBCMode == false)
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
					}
					else
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
					}
					return;
				}
				catch (System.FormatException)
				{
					if ( bBCMode == false)
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
					}
					else
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
					}
					return;
				}
			}
				
			

			// Catches shorthand that parsed to zero; for example ".m" leaves an empty fraction and
			// yields 0.
			if (floatYear <= 0)
			{
				if ( bBCMode == false)
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
				}
				else
				{
					MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
				}
				return;
			}

			bool bYearOnly = false;

			// AD and CE years must be plain and at most 9999. BC and BCE set bYearOnly so the
			// finer parts are skipped, and with no era control the 9999 limit also applies.
			if (_topic.m_showBCAD == true)
			{
				if (_BCAD.Text.Equals("AD"))
				{
					if (_year.Text.IndexOf('b') >= 1 || 
						_year.Text.IndexOf('m') >= 1 || floatYear > 9999)
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
						return;
					}
					_tiEvent.m_eventDate.ADBC = true;
				}
				else
				{
					_tiEvent.m_eventDate.ADBC = false;
					bYearOnly = true;
				}
			}
			else if (_topic.m_showBCECE == true)
			{
				if (_BCECE.Text.Equals("BCE"))
				{
					_tiEvent.m_eventDate.BCECE = true;
					bYearOnly = true;
				}
				else
				{
					if (_year.Text.IndexOf('b') >= 1 || 
						_year.Text.IndexOf('m') >= 1 || floatYear > 9999)
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
						return;
					}
					_tiEvent.m_eventDate.BCECE = false;

				}
			}
			else
			{
				if (_year.Text.IndexOf('b') >= 1 || 
					_year.Text.IndexOf('m') >= 1 || floatYear > 9999)
				{
					if ( bBCMode == false)
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_AD);
					}
					else
					{
						MessageBox.Show(Resource.IDS_INVALID_NUMBER_BC);
					}
					return;
				}

			}
	

			// assume values are ok if we come this far
			_tiEvent.m_eventDate.floatYear = floatYear;


			// billion decides which suffix InitializeData uses. It is set when b was typed or the
			// value reaches 1000000000, so "999m" stays in millions.
			if (_year.Text.IndexOf('b', 0) >= 1 || floatYear >= 1000000000)
			{
				_tiEvent.m_eventDate.billion = true;
			}
			else
			{
				_tiEvent.m_eventDate.billion = false;
				
			}

			// All parts are reset before being rebuilt from the controls, replacing the values
			// written at the start of the handler. Parts the topic hides, or that a year-only date
			// skips, end as month, day and hour 1 and minute 0, not shown.
			_tiEvent.m_eventDate.day = _tiEvent.m_eventDate.hour = _tiEvent.m_eventDate.month = 1;
			_tiEvent.m_eventDate.minute = 0;
			_tiEvent.m_eventDate.showMonth = _tiEvent.m_eventDate.showDay = _tiEvent.m_eventDate.showHour = _tiEvent.m_eventDate.showMinute = false;

			// An empty month sets bYearOnly, which skips day, hour and minute; likewise an empty
			// day skips hour and minute, and an empty hour skips minute.
			if (_topic.m_showMonth == true && bYearOnly == false)
			{
				_tiEvent.m_eventDate.showMonth = true;
				if (_month.Text.Equals(""))
				{
					_tiEvent.m_eventDate.month = 1;
					_tiEvent.m_eventDate.showMonth = false;
					bYearOnly = true;
				}
				else
				{
					byte tempMonth = Convert.ToByte(_month.Text);
					if (tempMonth <= 0 || tempMonth > 12)
					{
						MessageBox.Show(Resource.IDS_MONTH_OUT_OF_RANGE);
						return;
					}
					_tiEvent.m_eventDate.month = tempMonth;
				}
			}
			
			if (_topic.m_showDay == true  && bYearOnly == false)
			{
				_tiEvent.m_eventDate.showDay = true;
				if (_day.Text.Equals(""))
				{
					_tiEvent.m_eventDate.day = 1;
					_tiEvent.m_eventDate.showDay = false;
					bYearOnly = true;
				}
				else
				{
					byte tempDay = Convert.ToByte(_day.Text);

					if (tempDay <= 0 || tempDay > 31)
					{
						MessageBox.Show(Resource.IDS_DAY_OUT_OF_RANGE);
						return;
					}
					_tiEvent.m_eventDate.day = tempDay;

					int nDays = 0;
					// Month length; February follows the Gregorian leap rule on the year as
					// entered: 2024 and 2000 give 29 days, 1900 gives 28.
					switch (_tiEvent.m_eventDate.month)
					{
						case 2:
							if ((_tiEvent.m_eventDate.floatYear % 4) == 0)
							{
								if ((_tiEvent.m_eventDate.floatYear % 400) == 0)
								{
									// it's a leap year
									System.Console.WriteLine("Leep Year\n");
									nDays = 29;
								}
								else
								{
									if((_tiEvent.m_eventDate.floatYear %100) == 0)
									{
										// it's NOT a leap year
										System.Console.WriteLine("Not a leap year!\n");
										nDays = 28;
									}
									else
									{
										// it's a leap year
										System.Console.WriteLine("Leep Year\n");
										nDays = 29;

									}
								}
							}
							else
							{
								// it's NOT a leap year
								nDays = 28;
							}

							break;
						case 4:
						case 6:
						case 9:
						case 11:
							nDays = 30;
							break;
						default:
							nDays = 31;
							break;
					}
					if ( _tiEvent.m_eventDate.day > nDays)
					{
						MessageBox.Show(Resource.IDS_DATE_INVALID_FOR_MONTH);
						return;

					}
				}

			}

			if (_topic.m_showHour == true && bYearOnly == false)
			{
				if (_hour.Text.Length == 0 || _hour.Text.Equals(""))
				{
					_tiEvent.m_eventDate.hour = 1;
					_tiEvent.m_eventDate.showHour = false;
					bYearOnly = true;
				}
				else
				{
					char[] cChars = new Char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
					byte tempHour = Convert.ToByte(_hour.Text);
					if (TIUtil.CountCharsInString(cChars, _hour.Text) != _hour.Text.Length) 
					{
						if (_topic.m_24HourMode == true)
						{
							MessageBox.Show(Resource.IDS_VALID_HOUR_24HOUR);
						}
						else
						{
							MessageBox.Show(Resource.IDS_VALID_HOUR_12HOUR);
						}
						return ;
					}

					// 24-hour input accepts 0 to 23, 12-hour input 1 to 12.
					if (( _topic.m_24HourMode == true && (tempHour < 0 || tempHour > 23)) ||
						(_topic.m_24HourMode == false && (tempHour <= 0 || tempHour > 12))) 
					{					
						if (_topic.m_24HourMode == true)
						{
							MessageBox.Show(Resource.IDS_VALID_HOUR_24HOUR);
						}
						else
						{
							MessageBox.Show(Resource.IDS_VALID_HOUR_12HOUR);
						}
						return ;
					}

					_tiEvent.m_eventDate.showHour = true;
					_tiEvent.m_eventDate.hour = tempHour;
					// 12-hour input is stored as 24-hour: 3 PM becomes 15, 12 PM stays 12, and 12
					// AM becomes 0.
					if (_topic.m_24HourMode == false)
					{
						if (_AMPM.Text.Equals("PM"))
						{
							if (_tiEvent.m_eventDate.hour != 12)
							{
								
								_tiEvent.m_eventDate.hour += 12;
							}
						}
						else
						{
							if (_tiEvent.m_eventDate.hour == 12)
							{
								_tiEvent.m_eventDate.hour = 0;
							}
							
						}
					}
				}
			}


			if (_topic.m_showMinute == true && bYearOnly == false)
			{

				if (_tiEvent.m_eventDate.hour == 1)
				{
					_tiEvent.m_eventDate.minute = 0;
				}
				if (_minute.Text.Length == 0 || _minute.Text.Equals(""))
				{
					_tiEvent.m_eventDate.minute = 0;
					_tiEvent.m_eventDate.showMinute = false;
				}
				else
				{	
					char[] cChars = new Char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
					if (TIUtil.CountCharsInString(cChars, _minute.Text) != _minute.Text.Length) 
					{
						MessageBox.Show(Resource.IDS_MINUTE_OUT_OF_RANGE);
						return ;
					}
				
					byte tempMinute = Convert.ToByte(_minute.Text);

					// Minutes must be 0 to 59.
					if ( tempMinute < 0 || tempMinute > 59)
					{
						MessageBox.Show(Resource.IDS_MINUTE_OUT_OF_RANGE);
						return;

					}
					_tiEvent.m_eventDate.showMinute = true;
					_tiEvent.m_eventDate.minute = tempMinute;
				}

			}
			
			// The circa and 's flags are copied only once every check has passed.
			_tiEvent.m_bApprox = _approx.Checked;
			_tiEvent.m_bPlural = _plural.Checked;

			Close();

			DialogResult = DialogResult.OK;
		}

		private void BCAD_Changed(object sender, System.EventArgs e)
		{
			Refresh_BCAD_Settings();
		}

		/// <summary>
		/// Enables or clears the finer date parts for the current BC/AD choice; InitializeData and
		/// every selection change call it. AD re-enables only the parts the topic shows, while BC
		/// blanks and disables them all, matching the year-only handling in OK.
		/// </summary>
		private void Refresh_BCAD_Settings()
		{
			if (_BCAD.Text.Equals("AD"))
			{
				if (_topic.m_showMonth == true)
				{
					_month.Enabled = true;
				}
				if (_topic.m_showHour == true)
				{
					_hour.Enabled = true;
				}
				if (_topic.m_showMinute == true)
				{
					_minute.Enabled = true;
				}
				if (_topic.m_showDay == true)
				{
					_day.Enabled = true;
				}
				if (_topic.m_24HourMode == false && _topic.m_showHour == true)
				{
					_AMPM.Enabled = true;
				}
				else
				{
					_AMPM.Enabled = false;
				}
			}
			else
			{
				_month.Text = "";
				_day.Text = "";
				_hour.Text = "";
				_minute.Text = "";
				_month.Enabled = false;
				_day.Enabled = false;
				_hour.Enabled = false;
				_minute.Enabled = false;
				_AMPM.Enabled = false;
			}
		}


		private void BCECE_Changed(object sender, System.EventArgs e)
		{
			Refresh_BCECE_Settings();
		}

		/// <summary>
		/// Same as Refresh_BCAD_Settings for BCE/CE, with CE in the role of AD.
		/// </summary>
		private void Refresh_BCECE_Settings()
		{
			if (_BCECE.Text.Equals("CE"))
			{
				if (_topic.m_showMonth == true)
				{
					_month.Enabled = true;
				}
				if (_topic.m_showHour == true)
				{
					_hour.Enabled = true;
				}
				if (_topic.m_showMinute == true)
				{
					_minute.Enabled = true;
				}
				if (_topic.m_showDay == true)
				{
					_day.Enabled = true;
				}
				if (_topic.m_24HourMode == false && _topic.m_showHour == true)
				{
					_AMPM.Enabled = true;
				}
				else
				{
					_AMPM.Enabled = false;
				}
			}
			else
			{
				_month.Text = "";
				_day.Text = "";
				_hour.Text = "";
				_minute.Text = "";
				_month.Enabled = false;
				_day.Enabled = false;
				_hour.Enabled = false;
				_minute.Enabled = false;
				_AMPM.Enabled = false;
			}
		}



		/// <summary>
		/// Sets Cancel and closes without writing anything to the event.
		/// </summary>
		private void _cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Starts hh.exe from the parent of the system directory, with the help file as its
		/// argument. For example, C:\Windows\System32 and C:\Windows\System32\ both give
		/// C:\Windows\hh.exe; with the trailing backslash, the search looks for the backslash
		/// before it.
		/// </summary>
		private void _help_Click(object sender, System.EventArgs e)
		{
			String systemDir = System.Environment.SystemDirectory;
			int index;
			if ( (index = systemDir.LastIndexOf('\\')) == systemDir.Length-1)
			{
				systemDir = systemDir.Substring(0, systemDir.LastIndexOf('\\', index-1)+1) + "hh.exe";
			}
			else
			{
				systemDir = systemDir.Substring(0, index+1) + "hh.exe";
			}

			// The help file is expected in the same folder as the executing assembly.
			string appLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
			appLocation = appLocation.Substring(0, appLocation.LastIndexOf("\\")+1);
			System.String helpLocation = appLocation + @"TImeSpan Creator 1_1 Help.chm";
			TI.Utils.Win32.ShellExecute(0, "open",systemDir, helpLocation , "", 1);						

		}




	}

}
