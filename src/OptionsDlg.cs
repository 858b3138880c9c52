/*
 * A modal Windows Forms dialog for editing default options, laid out on three tabs: topic author
 * and version, which parts of a date to show and in what format, and the open/save folder with the
 * memory that files go to on a device. Most controls are public fields, so settings are read and
 * written on the controls themselves. OK and Cancel set DialogResult and close the form. Check box
 * handlers keep the date parts nested, and the era check box switches the era style radios on and
 * off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Summary description for OptionsDlg.
	/// </summary>
	public class OptionsDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl _tabControl;
		private System.Windows.Forms.TabPage _tabTopicDefaults;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.Button _okButton;
		public System.Windows.Forms.Button _cancelButton;
		public System.Windows.Forms.TabPage _topicDateDefaults;
		public System.Windows.Forms.GroupBox _groupDisplay;
		public System.Windows.Forms.GroupBox _groupEra;
		public System.Windows.Forms.CheckBox _chkDisplayEra;
		public System.Windows.Forms.RadioButton _radioBCAD;
		public System.Windows.Forms.RadioButton _radioBCECE;
		public System.Windows.Forms.GroupBox _groupTimeFormat;
		public System.Windows.Forms.RadioButton _24HourRadio;
		public System.Windows.Forms.RadioButton _radioAMPM;
		public System.Windows.Forms.GroupBox _groupTime;
		public System.Windows.Forms.CheckBox _minuteCheckBox;
		public System.Windows.Forms.CheckBox _hourCheckBox;
		public System.Windows.Forms.GroupBox _dateGroup;
		public System.Windows.Forms.CheckBox _dayCheckBox;
		public System.Windows.Forms.CheckBox _monthCheckBox;
		public System.Windows.Forms.CheckBox _yearCheckBox;
		public System.Windows.Forms.GroupBox _groupDateFormat;
		public System.Windows.Forms.RadioButton _DDMMYYYYRadio;
		public System.Windows.Forms.RadioButton _MMDDYYRadio;
		private System.Windows.Forms.TabPage _appDefaultsTab;
		private System.Windows.Forms.GroupBox _groupBox;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox _userDataPath;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.Label label2;		
		public System.Windows.Forms.RadioButton _radioRAM;
		public System.Windows.Forms.RadioButton _radioFlash;
		public System.Windows.Forms.TextBox _versionNumber;
		public System.Windows.Forms.Label _label2;
		public System.Windows.Forms.TextBox _authorName;
		public System.Windows.Forms.Label Label;
		private System.Windows.Forms.FolderBrowserDialog _fbDlg;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The folder browser is created here rather than in InitializeComponent, and every Browse
		/// click reuses it.
		/// </summary>
		public OptionsDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// configure the folderbrowserdialog control
			//
			_fbDlg= new System.Windows.Forms.FolderBrowserDialog();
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
		/// <summary>
		/// SuspendLayout and ResumeLayout bracket the build so layout runs once. The era radios
		/// start disabled to match the unchecked Display Era box, and the Year box is always
		/// disabled.
		/// </summary>
		private void InitializeComponent()
		{	
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsDlg));
            this._tabControl = new System.Windows.Forms.TabControl();
            this._tabTopicDefaults = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._versionNumber = new System.Windows.Forms.TextBox();
            this._label2 = new System.Windows.Forms.Label();
            this._authorName = new System.Windows.Forms.TextBox();
            this.Label = new System.Windows.Forms.Label();
            this._topicDateDefaults = new System.Windows.Forms.TabPage();
            this._groupDisplay = new System.Windows.Forms.GroupBox();
            this._groupTimeFormat = new System.Windows.Forms.GroupBox();
            this._24HourRadio = new System.Windows.Forms.RadioButton();
            this._radioAMPM = new System.Windows.Forms.RadioButton();
            this._groupTime = new System.Windows.Forms.GroupBox();
            this._minuteCheckBox = new System.Windows.Forms.CheckBox();
            this._hourCheckBox = new System.Windows.Forms.CheckBox();
            this._dateGroup = new System.Windows.Forms.GroupBox();
            this._dayCheckBox = new System.Windows.Forms.CheckBox();
            this._monthCheckBox = new System.Windows.Forms.CheckBox();
            this._yearCheckBox = new System.Windows.Forms.CheckBox();
            this._groupDateFormat = new System.Windows.Forms.GroupBox();
            this._DDMMYYYYRadio = new System.Windows.Forms.RadioButton();
            this._MMDDYYRadio = new System.Windows.Forms.RadioButton();
            this._groupEra = new System.Windows.Forms.GroupBox();
            this._radioBCECE = new System.Windows.Forms.RadioButton();
            this._radioBCAD = new System.Windows.Forms.RadioButton();
            this._chkDisplayEra = new System.Windows.Forms.CheckBox();
            this._appDefaultsTab = new System.Windows.Forms.TabPage();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._radioFlash = new System.Windows.Forms.RadioButton();
            this._radioRAM = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._userDataPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._tabControl.SuspendLayout();
            this._tabTopicDefaults.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._topicDateDefaults.SuspendLayout();
            this._groupDisplay.SuspendLayout();
            this._groupTimeFormat.SuspendLayout();
            this._groupTime.SuspendLayout();
            this._dateGroup.SuspendLayout();
            this._groupDateFormat.SuspendLayout();
            this._groupEra.SuspendLayout();
            this._appDefaultsTab.SuspendLayout();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // _tabControl
            //
            this._tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this._tabTopicDefaults,
                                                                                      this._topicDateDefaults,
                                                                                      this._appDefaultsTab});
            this._tabControl.Location = new System.Drawing.Point(8, 16);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(336, 352);
            this._tabControl.TabIndex = 0;
            //
            // _tabTopicDefaults
            //
            this._tabTopicDefaults.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                            this.groupBox1});
            this._tabTopicDefaults.Location = new System.Drawing.Point(4, 22);
            this._tabTopicDefaults.Name = "_tabTopicDefaults";
            this._tabTopicDefaults.Size = new System.Drawing.Size(328, 326);
            this._tabTopicDefaults.TabIndex = 0;
            this._tabTopicDefaults.Text = "Topic Defaults";
            //
            // groupBox1
            //
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this._versionNumber,
                                                                                     this._label2,
                                                                                     this._authorName,
                                                                                     this.Label});
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 240);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            //
            // _versionNumber
            //
            this._versionNumber.Location = new System.Drawing.Point(112, 72);
            this._versionNumber.MaxLength = 20;
            this._versionNumber.Name = "_versionNumber";
            this._versionNumber.Size = new System.Drawing.Size(168, 20);
            this._versionNumber.TabIndex = 3;
            this._versionNumber.Text = "textBox2";
            //
            // _label2
            //
            this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label2.Location = new System.Drawing.Point(16, 80);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(96, 16);
            this._label2.TabIndex = 2;
            this._label2.Text = "&Version Number :";
            //
            // _authorName
            //
            this._authorName.Location = new System.Drawing.Point(112, 24);
            this._authorName.MaxLength = 20;
            this._authorName.Name = "_authorName";
            this._authorName.Size = new System.Drawing.Size(168, 20);
            this._authorName.TabIndex = 1;
            this._authorName.Text = "textBox1";
            //
            // Label
            //
            this.Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Label.Location = new System.Drawing.Point(24, 32);
            this.Label.Name = "Label";
            this.Label.Size = new System.Drawing.Size(80, 16);
            this.Label.TabIndex = 0;
            this.Label.Text = "Author &Name :";
            //
            // _topicDateDefaults
            //
            this._topicDateDefaults.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this._groupDisplay});
            this._topicDateDefaults.Location = new System.Drawing.Point(4, 22);
            this._topicDateDefaults.Name = "_topicDateDefaults";
            this._topicDateDefaults.Size = new System.Drawing.Size(328, 326);
            this._topicDateDefaults.TabIndex = 1;
            this._topicDateDefaults.Text = "Topic Date Defaults";
            //
            // _groupDisplay
            //
            this._groupDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this._groupTimeFormat,
                                                                                        this._groupTime,
                                                                                        this._dateGroup,
                                                                                        this._groupDateFormat,
                                                                                        this._groupEra});
            this._groupDisplay.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupDisplay.Location = new System.Drawing.Point(16, 16);
            this._groupDisplay.Name = "_groupDisplay";
            this._groupDisplay.Size = new System.Drawing.Size(296, 296);
            this._groupDisplay.TabIndex = 0;
            this._groupDisplay.TabStop = false;
            this._groupDisplay.Text = "Display Time Period Date";
            //
            // _groupTimeFormat
            //
            this._groupTimeFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this._24HourRadio,
                                                                                           this._radioAMPM});
            this._groupTimeFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupTimeFormat.Location = new System.Drawing.Point(152, 216);
            this._groupTimeFormat.Name = "_groupTimeFormat";
            this._groupTimeFormat.Size = new System.Drawing.Size(120, 72);
            this._groupTimeFormat.TabIndex = 11;
            this._groupTimeFormat.TabStop = false;
            this._groupTimeFormat.Text = "Time Format";
            //
            // _24HourRadio
            //
            this._24HourRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._24HourRadio.Location = new System.Drawing.Point(16, 40);
            this._24HourRadio.Name = "_24HourRadio";
            this._24HourRadio.Size = new System.Drawing.Size(88, 24);
            this._24HourRadio.TabIndex = 3;
            this._24HourRadio.Text = "&24 Hour";
            //
            // _radioAMPM
            //
            this._radioAMPM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._radioAMPM.Location = new System.Drawing.Point(16, 16);
            this._radioAMPM.Name = "_radioAMPM";
            this._radioAMPM.Size = new System.Drawing.Size(88, 24);
            this._radioAMPM.TabIndex = 2;
            this._radioAMPM.Text = "AM/&PM";
            //
            // _groupTime
            //
            this._groupTime.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this._minuteCheckBox,
                                                                                     this._hourCheckBox});
            this._groupTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupTime.Location = new System.Drawing.Point(16, 216);
            this._groupTime.Name = "_groupTime";
            this._groupTime.Size = new System.Drawing.Size(120, 72);
            this._groupTime.TabIndex = 10;
            this._groupTime.TabStop = false;
            this._groupTime.Text = "Time";
            //
            // _minuteCheckBox
            //
            this._minuteCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._minuteCheckBox.Location = new System.Drawing.Point(16, 40);
            this._minuteCheckBox.Name = "_minuteCheckBox";
            this._minuteCheckBox.Size = new System.Drawing.Size(64, 24);
            this._minuteCheckBox.TabIndex = 6;
            this._minuteCheckBox.Text = "Mi&nute";
            this._minuteCheckBox.CheckStateChanged += new System.EventHandler(this._minuteCheckBox_Changed);
            //
            // _hourCheckBox
            //
            this._hourCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._hourCheckBox.Location = new System.Drawing.Point(16, 16);
            this._hourCheckBox.Name = "_hourCheckBox";
            this._hourCheckBox.Size = new System.Drawing.Size(64, 24);
            this._hourCheckBox.TabIndex = 5;
            this._hourCheckBox.Text = "Ho&ur";
            this._hourCheckBox.CheckStateChanged += new System.EventHandler(this._hourCheckBox_Changed);
            //
            // _dateGroup
            //
            this._dateGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this._dayCheckBox,
                                                                                      this._monthCheckBox,
                                                                                      this._yearCheckBox});
            this._dateGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._dateGroup.Location = new System.Drawing.Point(16, 104);
            this._dateGroup.Name = "_dateGroup";
            this._dateGroup.Size = new System.Drawing.Size(120, 104);
            this._dateGroup.TabIndex = 8;
            this._dateGroup.TabStop = false;
            this._dateGroup.Text = "Date";
            //
            // _dayCheckBox
            //
            this._dayCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._dayCheckBox.Location = new System.Drawing.Point(16, 72);
            this._dayCheckBox.Name = "_dayCheckBox";
            this._dayCheckBox.Size = new System.Drawing.Size(64, 24);
            this._dayCheckBox.TabIndex = 4;
            this._dayCheckBox.Text = "D&ay";
            this._dayCheckBox.CheckStateChanged += new System.EventHandler(this._dayCheckBox_Changed);
            //
            // _monthCheckBox
            //
            this._monthCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._monthCheckBox.Location = new System.Drawing.Point(16, 48);
            this._monthCheckBox.Name = "_monthCheckBox";
            this._monthCheckBox.Size = new System.Drawing.Size(64, 24);
            this._monthCheckBox.TabIndex = 3;
            this._monthCheckBox.Text = "Mon&th";
            this._monthCheckBox.CheckStateChanged += new System.EventHandler(this._monthCheckBox_Changed);
            //
            // _yearCheckBox
            //
            this._yearCheckBox.Enabled = false;
            this._yearCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._yearCheckBox.Location = new System.Drawing.Point(16, 24);
            this._yearCheckBox.Name = "_yearCheckBox";
            this._yearCheckBox.Size = new System.Drawing.Size(64, 24);
            this._yearCheckBox.TabIndex = 2;
            this._yearCheckBox.Text = "&Year";
            //
            // _groupDateFormat
            //
            this._groupDateFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this._DDMMYYYYRadio,
                                                                                           this._MMDDYYRadio});
            this._groupDateFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupDateFormat.Location = new System.Drawing.Point(152, 104);
            this._groupDateFormat.Name = "_groupDateFormat";
            this._groupDateFormat.Size = new System.Drawing.Size(120, 104);
            this._groupDateFormat.TabIndex = 9;
            this._groupDateFormat.TabStop = false;
            this._groupDateFormat.Text = "Date Format";
            //
            // _DDMMYYYYRadio
            //
            this._DDMMYYYYRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._DDMMYYYYRadio.Location = new System.Drawing.Point(16, 56);
            this._DDMMYYYYRadio.Name = "_DDMMYYYYRadio";
            this._DDMMYYYYRadio.Size = new System.Drawing.Size(88, 24);
            this._DDMMYYYYRadio.TabIndex = 1;
            this._DDMMYYYYRadio.Text = "&DDMMYYYY";
            //
            // _MMDDYYRadio
            //
            this._MMDDYYRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._MMDDYYRadio.Location = new System.Drawing.Point(16, 24);
            this._MMDDYYRadio.Name = "_MMDDYYRadio";
            this._MMDDYYRadio.Size = new System.Drawing.Size(88, 24);
            this._MMDDYYRadio.TabIndex = 0;
            this._MMDDYYRadio.Text = "&MMDDYYYY";
            //
            // _groupEra
            //
            this._groupEra.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this._radioBCECE,
                                                                                    this._radioBCAD,
                                                                                    this._chkDisplayEra});
            this._groupEra.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupEra.Location = new System.Drawing.Point(16, 24);
            this._groupEra.Name = "_groupEra";
            this._groupEra.Size = new System.Drawing.Size(264, 72);
            this._groupEra.TabIndex = 0;
            this._groupEra.TabStop = false;
            this._groupEra.Text = "Era";
            //
            // _radioBCECE
            //
            this._radioBCECE.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._radioBCECE.Location = new System.Drawing.Point(160, 40);
            this._radioBCECE.Name = "_radioBCECE";
            this._radioBCECE.Size = new System.Drawing.Size(64, 24);
            this._radioBCECE.TabIndex = 2;
            this._radioBCECE.Text = "B&CE/CE";
            this._radioBCECE.Enabled = false;
            //
            // _radioBCAD
            //
            this._radioBCAD.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._radioBCAD.Location = new System.Drawing.Point(32, 40);
            this._radioBCAD.Name = "_radioBCAD";
            this._radioBCAD.Size = new System.Drawing.Size(64, 24);
            this._radioBCAD.TabIndex = 1;
            this._radioBCAD.Text = "&BC/AD";
            this._radioBCAD.Enabled = false;
            //
            // _chkDisplayEra
            //
            this._chkDisplayEra.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._chkDisplayEra.Location = new System.Drawing.Point(16, 16);
            this._chkDisplayEra.Name = "_chkDisplayEra";
            this._chkDisplayEra.TabIndex = 0;
            this._chkDisplayEra.Text = "Display &Era";
            this._chkDisplayEra.CheckStateChanged += new System.EventHandler(this._chkDisplayEra_Changed);
            //
            // _appDefaultsTab
            //
            this._appDefaultsTab.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                          this._groupBox});
            this._appDefaultsTab.Location = new System.Drawing.Point(4, 22);
            this._appDefaultsTab.Name = "_appDefaultsTab";
            this._appDefaultsTab.Size = new System.Drawing.Size(328, 326);
            this._appDefaultsTab.TabIndex = 2;
            this._appDefaultsTab.Text = "File Locations";
            //
            // _groupBox
            //
            this._groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this._radioFlash,
                                                                                    this._radioRAM,
                                                                                    this.label2,
                                                                                    this._btnBrowse,
                                                                                    this._userDataPath,
                                                                                    this.label1});
            this._groupBox.Location = new System.Drawing.Point(8, 16);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(312, 240);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            //
            // _radioFlash
            //
            this._radioFlash.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._radioFlash.Location = new System.Drawing.Point(48, 144);
            this._radioFlash.Name = "_radioFlash";
            this._radioFlash.Size = new System.Drawing.Size(152, 24);
            this._radioFlash.TabIndex = 6;
            this._radioFlash.Text = "&Archive (Flash) memory";
            //
            // _radioRAM
            //
            this._radioRAM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._radioRAM.Location = new System.Drawing.Point(48, 112);
            this._radioRAM.Name = "_radioRAM";
            this._radioRAM.Size = new System.Drawing.Size(152, 24);
            this._radioRAM.TabIndex = 4;
            this._radioRAM.Text = "&Regular (RAM) memory";
            //
            // label2
            //
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(16, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(256, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "When sending to a device, always send files to";
            //
            // _btnBrowse
            //
            this._btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("_btnBrowse.Image")));
            this._btnBrowse.Location = new System.Drawing.Point(256, 22);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(26, 26);
            this._btnBrowse.TabIndex = 2;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            //
            // _userDataPath
            //
            this._userDataPath.Location = new System.Drawing.Point(120, 24);
            this._userDataPath.Name = "_userDataPath";
            this._userDataPath.Size = new System.Drawing.Size(128, 20);
            this._userDataPath.TabIndex = 1;
            this._userDataPath.Text = "";
            //
            // label1
            //
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(16, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Open/&Save Folder :";
            //
            // _okButton
            //
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okButton.Location = new System.Drawing.Point(92, 384);
            this._okButton.Name = "_okButton";
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            //
            // _cancelButton
            //
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelButton.Location = new System.Drawing.Point(188, 384);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(72, 23);
            this._cancelButton.TabIndex = 3;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            //
            // OptionsDlg
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(352, 416);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this._cancelButton,
                                                                          this._okButton,
                                                                          this._tabControl});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OptionsDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TImeSpan Default Options";
            this._tabControl.ResumeLayout(false);
            this._tabTopicDefaults.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this._topicDateDefaults.ResumeLayout(false);
            this._groupDisplay.ResumeLayout(false);
            this._groupTimeFormat.ResumeLayout(false);
            this._groupTime.ResumeLayout(false);
            this._dateGroup.ResumeLayout(false);
            this._groupDateFormat.ResumeLayout(false);
            this._groupEra.ResumeLayout(false);
            this._appDefaultsTab.ResumeLayout(false);
            this._groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		private void _okButton_Click(object sender, System.EventArgs e)
		{
			// This value is what ShowDialog returns to the code that opened the form.
			DialogResult=DialogResult.OK;
			Close();
		}

		private void _cancelButton_Click(object sender, System.EventArgs e)
		{		
			DialogResult=DialogResult.Cancel;
			Close();
		}

		private void _btnBrowse_Click(object sender, System.EventArgs e)
		{
			// The browser opens on the current text. Its result is not checked, so the text box
			// gets whatever SelectedPath holds afterwards.
			_fbDlg.SelectedPath=_userDataPath.Text;
			_fbDlg.ShowDialog(this);
			_userDataPath.Text=_fbDlg.SelectedPath;	
		}

		/// <summary>
		/// Month, day, hour and minute form a chain in which a finer part needs every coarser one.
		/// Clearing month clears the three finer parts.
		/// </summary>
		private void _monthCheckBox_Changed(object sender, System.EventArgs e)
		{
			if(!_monthCheckBox.Checked)
			{
				_dayCheckBox.Checked=false;
				_hourCheckBox.Checked=false;
				_minuteCheckBox.Checked=false;
			}
		}

		private void _dayCheckBox_Changed(object sender, System.EventArgs e)
		{
			// Setting Checked raises CheckStateChanged, so these assignments run the other
			// handlers in turn.
			if(!_dayCheckBox.Checked)
			{
				_hourCheckBox.Checked=false;
				_minuteCheckBox.Checked=false;
			}
			else
				_monthCheckBox.Checked=true;
		}

		private void _hourCheckBox_Changed(object sender, System.EventArgs e)
		{
			// Checking hour forces month and day on, and clearing it clears minute.
			if(!_hourCheckBox.Checked)
				_minuteCheckBox.Checked=false;
			else
			{
				_monthCheckBox.Checked=true;
				_dayCheckBox.Checked=true;
			}
		}

		private void _minuteCheckBox_Changed(object sender, System.EventArgs e)
		{
			// For example, checking Minute checks Month, then Day, then Hour. Hour's own handler
			// re-checks Month and Day, which are already checked, so the chain stops.
			if(_minuteCheckBox.Checked)
			{
				_monthCheckBox.Checked=true;
				_dayCheckBox.Checked=true;
				_hourCheckBox.Checked=true;
			}
		}

		private void _chkDisplayEra_Changed(object sender, System.EventArgs e)
		{
			// Neither radio is selected here; only their Enabled state follows the check box.
			if(_chkDisplayEra.Checked)
			{
				_radioBCAD.Enabled=true;
				_radioBCECE.Enabled=true;
			}
			else
			{
				_radioBCAD.Enabled=false;
				_radioBCECE.Enabled=false;
			}
		}

		private void _commSettings_Click(object sender, System.EventArgs e)
		{
			// A TIDETECTLib.SpyClass shows the communication settings. The three out values are
			// discarded, and any exception ends the handler without a message.
			try
			{		
				object strName;
				object strID;
				object strPassword;
				TIDETECTLib.SpyClass Spy =	new TIDETECTLib.SpyClass();
				Spy.ShowCommSettings(out strName,out strID,out strPassword);
			}
			catch(System.Exception)
			{
				return;

			}
		}
	}
}
