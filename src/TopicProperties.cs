/*
 * Modal form for a topic's title, author, version and month/day/year, which the caller fills and
 * reads through the public text boxes. OK has a click handler instead of a DialogResult, so Enter
 * or OK closes the dialog only once all three date fields pass IsNumber. Cancel and Escape close
 * it with no check, and title, author and version are never checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Title, author, version and date of a topic. The caller fills the fields before ShowDialog
	/// and reads them back on OK; OK is refused while the day, month or year is not a whole number.
	/// </summary>
	public class TopicProperties : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox _topicName;
		public System.Windows.Forms.TextBox _createdBy;
		public System.Windows.Forms.TextBox _versionNumber;
		public System.Windows.Forms.TextBox _month;
		public System.Windows.Forms.TextBox _day;
		public System.Windows.Forms.TextBox _year;
		private System.Windows.Forms.Label _labelTopicName;
		private System.Windows.Forms.Label _labelCreatedBy;
		private System.Windows.Forms.Label _labelVersion;
		private System.Windows.Forms.Label _labelDate;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;

		public TopicProperties()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this._labelTopicName = new System.Windows.Forms.Label();
			this._topicName = new System.Windows.Forms.TextBox();
			this._labelCreatedBy = new System.Windows.Forms.Label();
			this._createdBy = new System.Windows.Forms.TextBox();
			this._labelVersion = new System.Windows.Forms.Label();
			this._versionNumber = new System.Windows.Forms.TextBox();
			this._labelDate = new System.Windows.Forms.Label();
			this._month = new System.Windows.Forms.TextBox();
			this._day = new System.Windows.Forms.TextBox();
			this._year = new System.Windows.Forms.TextBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _labelTopicName
			// 
			this._labelTopicName.Location = new System.Drawing.Point(12, 15);
			this._labelTopicName.Size = new System.Drawing.Size(90, 16);
			this._labelTopicName.Text = "Topic &Title:";
			// 
			// _topicName
			// 
			this._topicName.Location = new System.Drawing.Point(105, 12);
			this._topicName.Name = "_topicName";
			this._topicName.Size = new System.Drawing.Size(200, 20);
			this._topicName.TabIndex = 0;
			// 
			// _labelCreatedBy
			// 
			this._labelCreatedBy.Location = new System.Drawing.Point(12, 43);
			this._labelCreatedBy.Size = new System.Drawing.Size(90, 16);
			this._labelCreatedBy.Text = "Created &By:";
			// 
			// _createdBy
			// 
			this._createdBy.Location = new System.Drawing.Point(105, 40);
			this._createdBy.Name = "_createdBy";
			this._createdBy.Size = new System.Drawing.Size(200, 20);
			this._createdBy.TabIndex = 1;
			// 
			// _labelVersion
			// 
			this._labelVersion.Location = new System.Drawing.Point(12, 71);
			this._labelVersion.Size = new System.Drawing.Size(90, 16);
			this._labelVersion.Text = "&Version:";
			// 
			// _versionNumber
			// 
			this._versionNumber.Location = new System.Drawing.Point(105, 68);
			this._versionNumber.Name = "_versionNumber";
			this._versionNumber.Size = new System.Drawing.Size(60, 20);
			this._versionNumber.TabIndex = 2;
			// 
			// _labelDate
			// 
			this._labelDate.Location = new System.Drawing.Point(12, 99);
			this._labelDate.Size = new System.Drawing.Size(90, 16);
			this._labelDate.Text = "&Date (M/D/Y):";
			// 
			// _month
			// 
			this._month.Location = new System.Drawing.Point(105, 96);
			this._month.Name = "_month";
			this._month.Size = new System.Drawing.Size(30, 20);
			this._month.TabIndex = 3;
			// 
			// _day
			// 
			this._day.Location = new System.Drawing.Point(140, 96);
			this._day.Name = "_day";
			this._day.Size = new System.Drawing.Size(30, 20);
			this._day.TabIndex = 4;
			// 
			// _year
			// 
			this._year.Location = new System.Drawing.Point(175, 96);
			this._year.Name = "_year";
			this._year.Size = new System.Drawing.Size(50, 20);
			this._year.TabIndex = 5;
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(149, 132);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 6;
			this._okButton.Text = "OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(230, 132);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 7;
			this._cancelButton.Text = "Cancel";
			// 
			// TopicProperties
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(318, 166);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._labelTopicName, this._topicName,
																		  this._labelCreatedBy, this._createdBy,
																		  this._labelVersion, this._versionNumber,
																		  this._labelDate, this._month, this._day, this._year,
																		  this._okButton, this._cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TopicProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Topic Properties";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The callers convert the date fields with Convert.ToInt32 and Convert.ToByte, so each must
		/// be a whole number in range before the dialog may close.
		/// </summary>
		private void _okButton_Click(object sender, System.EventArgs e)
		{
			// The checks stop at the first bad field, so only one message shows. For example,
			// month "13" fails its 1 to 12 range and focus returns to the month box; a year of 0
			// passes.
			if (!IsNumber(_month, 1, 12, "month") || !IsNumber(_day, 1, 31, "day") || !IsNumber(_year, 0, Int32.MaxValue, "year"))
				return;
			DialogResult = DialogResult.OK;
		}

		private bool IsNumber(TextBox field, int min, int max, string name)
		{
			int value;
			// TryParse fails on empty or non-integer text such as "3.5". Surrounding spaces and a
			// sign are accepted, so "-4" parses and then fails the lower bound.
			if (int.TryParse(field.Text, out value) && value >= min && value <= max)
				return true;
			// The message names the field and its range, as in "The day must be a whole number
			// from 1 to 31.", under the caption from Resource.IDS_APP_TITLE.
			MessageBox.Show(this, String.Format("The {0} must be a whole number from {1} to {2}.", name, min, max), Resource.IDS_APP_TITLE);
			field.Focus();
			return false;
		}
	}
}
