/*
 * A modal dialog that lets the user choose which parts of a date to display (era, month, day,
 * hour, minute) and how to lay them out, with a live sample line. The check box handlers keep the
 * parts nested: minute needs hour, hour needs day, day needs month, and clearing a coarser part
 * clears the finer ones. Every change ends in _update_date, which builds a throwaway Topic and
 * CTIEvent from the current control states and shows the string they produce. The controls are
 * public fields, so the chosen settings stay readable from outside the form after it closes.
 */
namespace TImeSpan
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TI;
	using TI.Sentry;
	using TI.Utils;
	using CreatorUtils;

	public class DateFormatDlg : System.Windows.Forms.Form
	{
		public System.Windows.Forms.GroupBox _eraGroup;
		public System.Windows.Forms.CheckBox _eraCheckBox;
		public System.Windows.Forms.RadioButton _radioBCAD;
		public System.Windows.Forms.GroupBox _dateGroup;
		/// <summary>
		/// Starts disabled and has no change handler, and _update_date never reads it.
		/// </summary>
		public System.Windows.Forms.CheckBox _yearCheckBox;
		public System.Windows.Forms.CheckBox _monthCheckBox;
		public System.Windows.Forms.CheckBox _dayCheckBox;
		public System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.RadioButton _MMDDYYRadio;
		public System.Windows.Forms.RadioButton _DDMMYYYYRadio;
		public System.Windows.Forms.GroupBox _timeGroupBox;
		public System.Windows.Forms.CheckBox _hourCheckBox;
		public System.Windows.Forms.GroupBox _timeFormatGroup;
		public System.Windows.Forms.RadioButton _24HourRadio;
		public System.Windows.Forms.GroupBox _sampleDateGroup;
		public System.Windows.Forms.Label _sampleDateLabel;
		public System.Windows.Forms.Button _OKButton;
		public System.Windows.Forms.Button _cancelButton;
		public System.Windows.Forms.Button _helpButton;
		public System.Windows.Forms.CheckBox _minuteCheckBox;
		public System.Windows.Forms.RadioButton _radioAMPM;
		public System.Windows.Forms.RadioButton _radioBCECE;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DateFormatDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this._timeFormatGroup = new System.Windows.Forms.GroupBox();
			this._24HourRadio = new System.Windows.Forms.RadioButton();
			this._radioAMPM = new System.Windows.Forms.RadioButton();
			this._timeGroupBox = new System.Windows.Forms.GroupBox();
			this._minuteCheckBox = new System.Windows.Forms.CheckBox();
			this._hourCheckBox = new System.Windows.Forms.CheckBox();
			this._dateGroup = new System.Windows.Forms.GroupBox();
			this._dayCheckBox = new System.Windows.Forms.CheckBox();
			this._monthCheckBox = new System.Windows.Forms.CheckBox();
			this._yearCheckBox = new System.Windows.Forms.CheckBox();
			this._eraGroup = new System.Windows.Forms.GroupBox();
			this._radioBCECE = new System.Windows.Forms.RadioButton();
			this._radioBCAD = new System.Windows.Forms.RadioButton();
			this._eraCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._DDMMYYYYRadio = new System.Windows.Forms.RadioButton();
			this._MMDDYYRadio = new System.Windows.Forms.RadioButton();
			this._sampleDateGroup = new System.Windows.Forms.GroupBox();
			this._sampleDateLabel = new System.Windows.Forms.Label();
			this._OKButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._helpButton = new System.Windows.Forms.Button();
			this._timeFormatGroup.SuspendLayout();
			this._timeGroupBox.SuspendLayout();
			this._dateGroup.SuspendLayout();
			this._eraGroup.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this._sampleDateGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _timeFormatGroup
			// 
			this._timeFormatGroup.Controls.Add(this._24HourRadio);
			this._timeFormatGroup.Controls.Add(this._radioAMPM);
			this._timeFormatGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._timeFormatGroup.Location = new System.Drawing.Point(152, 240);
			this._timeFormatGroup.Name = "_timeFormatGroup";
			this._timeFormatGroup.Size = new System.Drawing.Size(120, 88);
			this._timeFormatGroup.TabIndex = 7;
			this._timeFormatGroup.TabStop = false;
			this._timeFormatGroup.Text = "Time Format";
			// 
			// _24HourRadio
			// 
			this._24HourRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._24HourRadio.Location = new System.Drawing.Point(16, 56);
			this._24HourRadio.Name = "_24HourRadio";
			this._24HourRadio.Size = new System.Drawing.Size(88, 24);
			this._24HourRadio.TabIndex = 3;
			this._24HourRadio.Text = "&24 Hour";
			// 
			// _radioAMPM
			// 
			this._radioAMPM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._radioAMPM.Location = new System.Drawing.Point(16, 24);
			this._radioAMPM.Name = "_radioAMPM";
			this._radioAMPM.Size = new System.Drawing.Size(88, 24);
			this._radioAMPM.TabIndex = 2;
			this._radioAMPM.Text = "AM/&PM";
			this._radioAMPM.CheckedChanged += new System.EventHandler(this._radioAMPM_CheckedChanged);
			// 
			// _timeGroupBox
			// 
			this._timeGroupBox.Controls.Add(this._minuteCheckBox);
			this._timeGroupBox.Controls.Add(this._hourCheckBox);
			this._timeGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._timeGroupBox.Location = new System.Drawing.Point(16, 240);
			this._timeGroupBox.Name = "_timeGroupBox";
			this._timeGroupBox.Size = new System.Drawing.Size(120, 88);
			this._timeGroupBox.TabIndex = 6;
			this._timeGroupBox.TabStop = false;
			this._timeGroupBox.Text = "Time";
			// 
			// _minuteCheckBox
			// 
			this._minuteCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._minuteCheckBox.Location = new System.Drawing.Point(16, 56);
			this._minuteCheckBox.Name = "_minuteCheckBox";
			this._minuteCheckBox.Size = new System.Drawing.Size(64, 24);
			this._minuteCheckBox.TabIndex = 6;
			this._minuteCheckBox.Text = "Mi&nute";
			this._minuteCheckBox.CheckStateChanged += new System.EventHandler(this._minuteCheckBox_Changed);
			// 
			// _hourCheckBox
			// 
			this._hourCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._hourCheckBox.Location = new System.Drawing.Point(16, 24);
			this._hourCheckBox.Name = "_hourCheckBox";
			this._hourCheckBox.Size = new System.Drawing.Size(64, 24);
			this._hourCheckBox.TabIndex = 5;
			this._hourCheckBox.Text = "Ho&ur";
			this._hourCheckBox.CheckStateChanged += new System.EventHandler(this._hourCheckBox_Changed);
			// 
			// _dateGroup
			// 
			this._dateGroup.Controls.Add(this._dayCheckBox);
			this._dateGroup.Controls.Add(this._monthCheckBox);
			this._dateGroup.Controls.Add(this._yearCheckBox);
			this._dateGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._dateGroup.Location = new System.Drawing.Point(16, 104);
			this._dateGroup.Name = "_dateGroup";
			this._dateGroup.Size = new System.Drawing.Size(120, 120);
			this._dateGroup.TabIndex = 1;
			this._dateGroup.TabStop = false;
			this._dateGroup.Text = "Date";
			// 
			// _dayCheckBox
			// 
			this._dayCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._dayCheckBox.Location = new System.Drawing.Point(16, 88);
			this._dayCheckBox.Name = "_dayCheckBox";
			this._dayCheckBox.Size = new System.Drawing.Size(64, 24);
			this._dayCheckBox.TabIndex = 4;
			this._dayCheckBox.Text = "D&ay";
			this._dayCheckBox.CheckStateChanged += new System.EventHandler(this._dayCheckBox_Changed);
			// 
			// _monthCheckBox
			// 
			this._monthCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._monthCheckBox.Location = new System.Drawing.Point(16, 56);
			this._monthCheckBox.Name = "_monthCheckBox";
			this._monthCheckBox.Size = new System.Drawing.Size(64, 24);
			this._monthCheckBox.TabIndex = 3;
			this._monthCheckBox.Text = "Mon&th";
			this._monthCheckBox.CheckStateChanged += new System.EventHandler(this._monthCheckBox_Changed);
			// 
			// _yearCheckBox
			// 
			this._yearCheckBox.Enabled = false;
			this._yearCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._yearCheckBox.Location = new System.Drawing.Point(16, 24);
			this._yearCheckBox.Name = "_yearCheckBox";
			this._yearCheckBox.Size = new System.Drawing.Size(64, 24);
			this._yearCheckBox.TabIndex = 2;
			this._yearCheckBox.Text = "&Year";
			// 
			// _eraGroup
			// 
			this._eraGroup.Controls.Add(this._radioBCECE);
			this._eraGroup.Controls.Add(this._radioBCAD);
			this._eraGroup.Controls.Add(this._eraCheckBox);
			this._eraGroup.Location = new System.Drawing.Point(16, 16);
			this._eraGroup.Name = "_eraGroup";
			this._eraGroup.Size = new System.Drawing.Size(256, 72);
			this._eraGroup.TabIndex = 0;
			this._eraGroup.TabStop = false;
			this._eraGroup.Text = "Era";
			// 
			// _radioBCECE
			// 
			this._radioBCECE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._radioBCECE.Location = new System.Drawing.Point(144, 40);
			this._radioBCECE.Name = "_radioBCECE";
			this._radioBCECE.Size = new System.Drawing.Size(64, 24);
			this._radioBCECE.TabIndex = 2;
			this._radioBCECE.Text = "BC&E/CE";
			// 
			// _radioBCAD
			// 
			this._radioBCAD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._radioBCAD.Location = new System.Drawing.Point(48, 40);
			this._radioBCAD.Name = "_radioBCAD";
			this._radioBCAD.Size = new System.Drawing.Size(56, 24);
			this._radioBCAD.TabIndex = 1;
			this._radioBCAD.Text = "&BC/AD";
			this._radioBCAD.CheckedChanged += new System.EventHandler(this._radioBCAD_CheckedChanged);
			// 
			// _eraCheckBox
			// 
			this._eraCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._eraCheckBox.Location = new System.Drawing.Point(24, 16);
			this._eraCheckBox.Name = "_eraCheckBox";
			this._eraCheckBox.Size = new System.Drawing.Size(48, 24);
			this._eraCheckBox.TabIndex = 0;
			this._eraCheckBox.Text = "E&ra";
			this._eraCheckBox.CheckStateChanged += new System.EventHandler(this._eraCheckBox_Changed);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._DDMMYYYYRadio);
			this.groupBox1.Controls.Add(this._MMDDYYRadio);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(152, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(120, 120);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Date Format";
			// 
			// _DDMMYYYYRadio
			// 
			this._DDMMYYYYRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._DDMMYYYYRadio.Location = new System.Drawing.Point(16, 72);
			this._DDMMYYYYRadio.Name = "_DDMMYYYYRadio";
			this._DDMMYYYYRadio.Size = new System.Drawing.Size(88, 24);
			this._DDMMYYYYRadio.TabIndex = 1;
			this._DDMMYYYYRadio.Text = "&DDMMYYYY";
			// 
			// _MMDDYYRadio
			// 
			this._MMDDYYRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._MMDDYYRadio.Location = new System.Drawing.Point(16, 40);
			this._MMDDYYRadio.Name = "_MMDDYYRadio";
			this._MMDDYYRadio.Size = new System.Drawing.Size(88, 24);
			this._MMDDYYRadio.TabIndex = 0;
			this._MMDDYYRadio.Text = "&MMDDYYYY";
			this._MMDDYYRadio.CheckedChanged += new System.EventHandler(this._MMDDYYRadio_CheckedChanged);
			// 
			// _sampleDateGroup
			// 
			this._sampleDateGroup.Controls.Add(this._sampleDateLabel);
			this._sampleDateGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._sampleDateGroup.Location = new System.Drawing.Point(16, 336);
			this._sampleDateGroup.Name = "_sampleDateGroup";
			this._sampleDateGroup.Size = new System.Drawing.Size(256, 48);
			this._sampleDateGroup.TabIndex = 8;
			this._sampleDateGroup.TabStop = false;
			this._sampleDateGroup.Text = "Sample Date";
			// 
			// _sampleDateLabel
			// 
			this._sampleDateLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._sampleDateLabel.Location = new System.Drawing.Point(16, 24);
			this._sampleDateLabel.Name = "_sampleDateLabel";
			this._sampleDateLabel.Size = new System.Drawing.Size(232, 16);
			this._sampleDateLabel.TabIndex = 0;
			this._sampleDateLabel.Text = "10/28/2003 5:42PM";
			// 
			// _OKButton
			// 
			this._OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._OKButton.Location = new System.Drawing.Point(288, 24);
			this._OKButton.Name = "_OKButton";
			this._OKButton.TabIndex = 1;
			this._OKButton.Text = "OK";
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cancelButton.Location = new System.Drawing.Point(288, 56);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _helpButton
			// 
			this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._helpButton.Location = new System.Drawing.Point(288, 360);
			this._helpButton.Name = "_helpButton";
			this._helpButton.TabIndex = 3;
			this._helpButton.Text = "&Help";
			this._helpButton.Click += new System.EventHandler(this._helpButton_Click);
			// 
			// DateFormatDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 398);
			this.ControlBox = false;
			this.Controls.Add(this._helpButton);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._timeFormatGroup);
			this.Controls.Add(this._timeGroupBox);
			this.Controls.Add(this._dateGroup);
			this.Controls.Add(this._eraGroup);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._sampleDateGroup);
			this.Name = "DateFormatDlg";
			this.Text = "Date Format";
			this._timeFormatGroup.ResumeLayout(false);
			this._timeGroupBox.ResumeLayout(false);
			this._dateGroup.ResumeLayout(false);
			this._eraGroup.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this._sampleDateGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void _OKButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close makes ShowDialog return OK to its caller.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void _cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _eraCheckBox_Changed(object sender, System.EventArgs e)
		{
			// The era style radios are usable only while the era check box is checked.
			if (_eraCheckBox.Checked)
			{
				this._radioBCAD.Enabled = true;
				this._radioBCECE.Enabled = true;
			}
			else
			{
				this._radioBCAD.Enabled = false;
				this._radioBCECE.Enabled = false;
			}
			_update_date();
		}

		private void _monthCheckBox_Changed(object sender, System.EventArgs e)
		{
			// Each assignment below fires that box's own CheckStateChanged handler, so one click
			// can run _update_date several times; the last run sees the final state.
			if (!_monthCheckBox.Checked)
			{
				this._dayCheckBox.Checked = false;
				this._hourCheckBox.Checked = false;
				this._minuteCheckBox.Checked = false;
			}
			_update_date();
		}

		private void _dayCheckBox_Changed(object sender, System.EventArgs e)
		{
			// Setting a box to the value it already has raises no event, which is what stops these
			// handlers from calling each other forever.
			if (!_dayCheckBox.Checked)
			{
				this._hourCheckBox.Checked = false;
				this._minuteCheckBox.Checked = false;
			}
			else
			{
				this._monthCheckBox.Checked = true;
			}
			_update_date();
		}

		private void _hourCheckBox_Changed(object sender, System.EventArgs e)
		{
			if (!_hourCheckBox.Checked)
			{
				this._minuteCheckBox.Checked = false;
			}
			else
			{
				this._monthCheckBox.Checked = true;
				this._dayCheckBox.Checked = true;
			}
			_update_date();
		}

		private void _minuteCheckBox_Changed(object sender, System.EventArgs e)
		{
			// Example: checking minute sets month, day and hour. The hour handler then sets month
			// and day again, but they are already checked, so nothing more fires.
			if (_minuteCheckBox.Checked)
			{
				this._monthCheckBox.Checked = true;
				this._dayCheckBox.Checked = true;
				this._hourCheckBox.Checked = true;
			}
			_update_date();
		}

		/// <summary>
		/// Builds a sample event. Its defaults are month 1, day 1, hour 1, minute 0, year 2004.
		/// Each checked part takes its value from the current time, and each unchecked part clears
		/// the matching show flag on the event date. For example, with only month checked at 17:42
		/// in October, month becomes 10, while day stays 1 with showDay false.
		/// </summary>
		private void _update_date()
		{
			Topic exemplarDateTopic = new Topic();
			CTIEvent exemplarCTIEvent = new CTIEvent();
			exemplarCTIEvent.m_eventName="Event Name";
			exemplarCTIEvent.m_eventDescription="";
			DateTime exemplarDate=DateTime.Now;
			exemplarCTIEvent.m_eventDate.month=1;
			exemplarCTIEvent.m_eventDate.day=1;
			exemplarCTIEvent.m_eventDate.hour=1;
			exemplarCTIEvent.m_eventDate.minute=0;
			exemplarCTIEvent.m_eventDate.floatYear=2004;

			exemplarDateTopic.m_showMonth = _monthCheckBox.Checked;
			exemplarDateTopic.m_showDay = _dayCheckBox.Checked;
			exemplarDateTopic.m_showHour = _hourCheckBox.Checked;
			exemplarDateTopic.m_showMinute = _minuteCheckBox.Checked;
			if (_monthCheckBox.Checked)
			{
				exemplarCTIEvent.m_eventDate.month=(byte)exemplarDate.Month;
			}	
			else
			{	
				exemplarCTIEvent.m_eventDate.showMonth=false;
			}
			if (_dayCheckBox.Checked)
			{
				exemplarCTIEvent.m_eventDate.day=(byte)exemplarDate.Day;
			}	
			else
			{
				exemplarCTIEvent.m_eventDate.showDay=false;
			}
			if (_hourCheckBox.Checked)
			{
				exemplarCTIEvent.m_eventDate.hour=(byte)exemplarDate.Hour;
			}	
			else
			{	
				exemplarCTIEvent.m_eventDate.showHour=false;
			}
			if (_minuteCheckBox.Checked)
			{
				exemplarCTIEvent.m_eventDate.minute=(byte)exemplarDate.Minute;
			}	
			else
			{	
				exemplarCTIEvent.m_eventDate.showMinute=false;
			}		

			// In every branch the event date gets ADBC true and BCECE false. Only the Topic's show
			// flags depend on the era choices.
			if (_eraCheckBox.Checked)
			{
				if (_radioBCECE.Checked)
				{
					exemplarCTIEvent.m_eventDate.ADBC=true;
					exemplarCTIEvent.m_eventDate.BCECE=false;
					exemplarDateTopic.m_showBCAD=false;
					exemplarDateTopic.m_showBCECE=true;
				}
				else
				{
					exemplarCTIEvent.m_eventDate.ADBC=true;
					exemplarCTIEvent.m_eventDate.BCECE=false;
					exemplarDateTopic.m_showBCAD=true;
					exemplarDateTopic.m_showBCECE=false;
				}
			}
			else
			{
				exemplarCTIEvent.m_eventDate.ADBC=true;
				exemplarCTIEvent.m_eventDate.BCECE=false;
				exemplarDateTopic.m_showBCAD=false;
				exemplarDateTopic.m_showBCECE=false;
			}

			exemplarDateTopic.m_DDMMYYYYMode = _DDMMYYYYRadio.Checked;
			// AM/PM is the inverse of the 24-hour radio, so if neither radio is checked the sample
			// uses AM/PM.
			exemplarDateTopic.m_showAMPM = !_24HourRadio.Checked;
			exemplarDateTopic.m_24HourMode = _24HourRadio.Checked;
			exemplarCTIEvent.m_eventDate.million=false;
			exemplarCTIEvent.m_eventDate.billion=false;

			this._sampleDateLabel.Text = exemplarDateTopic.ConvertEventDateToString(exemplarCTIEvent,true);
		}
		private void _helpButton_Click(object sender, System.EventArgs e)
		{
			// Finds hh.exe in the parent of the system directory. For example,
			// "C:\Windows\System32" has its last backslash at index 10, which gives
			// "C:\Windows\hh.exe". With a trailing backslash, the search starts before it so that
			// the System32 part is still clipped.
			string winPath = System.Environment.SystemDirectory;
			int lastslash = winPath.LastIndexOf('\\');
			if (lastslash == winPath.Length-1) // if last char is backslash keep going to clip off system32
			{
				winPath = winPath.Substring(0,winPath.LastIndexOf('\\',lastslash-1)+1)+"hh.exe";
			}
			else
			{
				winPath = winPath.Substring(0,lastslash+1)+"hh.exe";
			}
			string args;
			string AssemblyAbsPath;
			// The help file is looked for in the folder of the executing assembly.
			AssemblyAbsPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			AssemblyAbsPath = AssemblyAbsPath.Substring(0,AssemblyAbsPath.LastIndexOf("\\")+1);
			args = AssemblyAbsPath+"TImeSpan Creator 1_1 Help.chm";
			TI.Utils.Win32.ShellExecute(0, "open", winPath, args, "", 1);
		}

		/// <summary>
		/// A radio's CheckedChanged fires when it is unchecked as well as when it is checked, so
		/// one handler per pair refreshes the sample whichever button is chosen.
		/// </summary>
		private void _MMDDYYRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			this._update_date();
		}

		private void _radioBCAD_CheckedChanged(object sender, System.EventArgs e)
		{
			this._update_date();
		}

		private void _radioAMPM_CheckedChanged(object sender, System.EventArgs e)
		{
			this._update_date();
		}
	}
}
