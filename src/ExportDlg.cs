/*
 * The list's order matches m_categoryList, so a ticked index picks its timeline directly. OK asks
 * for a file and writes a new topic there: as XML, or for .8xv through a temporary XML that the
 * converter turns into an app variable. The caller sets _parentForm after construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Export timeline(s) as a new topic: the ticked timelines of the topic are written, as copies
	/// with the topic's settings and properties, to a new topic file. The topic stays as it was.
	/// </summary>
	public class ExportDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only used to find the data folder for the save dialog; when it is null, the dialog opens
		/// in its default folder.
		/// </summary>
		public ChildWindow _parentForm;
		private Topic _topic;
		private System.Windows.Forms.CheckedListBox _listTimelines;
		private System.Windows.Forms.Label _label;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;

		public ExportDlg(Topic topic)
		{
			InitializeComponent();
			_topic = topic;
			// The entries are added in m_categoryList order; Export depends on this when it
			// indexes by ticked position.
			foreach (CCategory category in topic.m_categoryList)
				_listTimelines.Items.Add(category.m_categoryName);
		}

		private void InitializeComponent()
		{
			this._label = new System.Windows.Forms.Label();
			this._listTimelines = new System.Windows.Forms.CheckedListBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _label
			// 
			this._label.Location = new System.Drawing.Point(12, 12);
			this._label.Size = new System.Drawing.Size(260, 16);
			this._label.Text = "&Timelines to export as a new topic:";
			// 
			// _listTimelines
			// 
			this._listTimelines.CheckOnClick = true;
			this._listTimelines.Location = new System.Drawing.Point(12, 32);
			this._listTimelines.Name = "_listTimelines";
			this._listTimelines.Size = new System.Drawing.Size(260, 154);
			this._listTimelines.TabIndex = 0;
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(116, 196);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 1;
			this._okButton.Text = "OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(197, 196);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "Cancel";
			// 
			// ExportDlg
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 230);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._label, this._listTimelines, this._okButton, this._cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Timeline(s) as a New Topic";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// With nothing ticked OK does nothing; else it asks for the new topic's file.
		/// </summary>
		private void _okButton_Click(object sender, System.EventArgs e)
		{
			if (_listTimelines.CheckedIndices.Count == 0)
				return;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = ChildWindow.TOPIC_FILTER;
			if (_parentForm != null)
				sfd.InitialDirectory = ((FrmMain) _parentForm.MdiParent).TempDataPath;
			if (sfd.ShowDialog(this) != DialogResult.OK)
				return;
			Export(sfd.FileName);
			// Setting DialogResult closes this modal dialog. If the save dialog was cancelled, the
			// return above leaves this dialog open.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Writes a new topic holding copies of the ticked timelines to fileName (.tsd or .8xv).
		/// </summary>
		private void Export(string fileName)
		{
			Topic topic = _topic.Copy();
			topic.month = _topic.month;
			topic.day = _topic.day;
			topic.year = _topic.year;
			// The list is emptied so the new topic holds only copies of the ticked timelines and
			// shares none with the source topic.
			topic.m_categoryList.Clear();
			foreach (int index in _listTimelines.CheckedIndices)
				topic.m_categoryList.Add(((CCategory) _topic.m_categoryList[index]).Copy());
			// The extension test ignores case, so "Topic.8XV" also goes the app variable way.
			if (!fileName.ToLower().EndsWith(".8xv"))
			{
				FileSpan.WriteTimeLineXML(topic, fileName);
				return;
			}
			string xmlFileName = Path.GetTempFileName();
			FileSpan.WriteTimeLineXML(topic, xmlFileName);
			// The converter names the variable after fileName's file name and uses the topic title
			// as the file comment.
			new TIMESERVLib.SpanClass().ConvertXMLToAppVar(xmlFileName, fileName, topic.m_titleName);
			File.Delete(xmlFileName);
		}
	}
}
