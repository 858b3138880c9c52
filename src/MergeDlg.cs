/*
 * Edits the topic object it is given, so each merge shows up in the caller's topic at once. The
 * Merge button has no DialogResult and leaves the form open; only Close ends it. Every merge
 * appends the new timeline to the topic and to the list at the same index, so it can be ticked in
 * a later merge.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Merge multiple timelines: adds to the topic, in place, a new timeline holding copies of the
	/// events of the ticked timelines. It can merge again until closed.
	/// </summary>
	public class MergeDlg : System.Windows.Forms.Form
	{
		public ChildWindow _parentForm;
		private Topic _topic;
		private System.Windows.Forms.CheckedListBox _listTimelines;
		private System.Windows.Forms.TextBox _timelineName;
		private System.Windows.Forms.Label _labelTimelines;
		private System.Windows.Forms.Label _labelName;
		private System.Windows.Forms.Button _mergeButton;
		private System.Windows.Forms.Button _closeButton;

		public MergeDlg(Topic topic)
		{
			InitializeComponent();
			_topic = topic;
			foreach (CCategory category in topic.m_categoryList)
				_listTimelines.Items.Add(category.m_categoryName);
		}

		private void InitializeComponent()
		{
			this._labelTimelines = new System.Windows.Forms.Label();
			this._listTimelines = new System.Windows.Forms.CheckedListBox();
			this._labelName = new System.Windows.Forms.Label();
			this._timelineName = new System.Windows.Forms.TextBox();
			this._mergeButton = new System.Windows.Forms.Button();
			this._closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _labelTimelines
			// 
			this._labelTimelines.Location = new System.Drawing.Point(12, 12);
			this._labelTimelines.Size = new System.Drawing.Size(260, 16);
			this._labelTimelines.Text = "&Timelines to merge:";
			// 
			// _listTimelines
			// 
			this._listTimelines.CheckOnClick = true;
			this._listTimelines.Location = new System.Drawing.Point(12, 32);
			this._listTimelines.Name = "_listTimelines";
			this._listTimelines.Size = new System.Drawing.Size(260, 154);
			this._listTimelines.TabIndex = 0;
			// 
			// _labelName
			// 
			this._labelName.Location = new System.Drawing.Point(12, 196);
			this._labelName.Size = new System.Drawing.Size(260, 16);
			this._labelName.Text = "&Name of the merged timeline:";
			// 
			// _timelineName
			// 
			this._timelineName.Location = new System.Drawing.Point(12, 216);
			this._timelineName.Name = "_timelineName";
			this._timelineName.Size = new System.Drawing.Size(260, 20);
			this._timelineName.TabIndex = 1;
			this._timelineName.Text = "Merged";
			// 
			// _mergeButton
			// 
			this._mergeButton.Location = new System.Drawing.Point(116, 248);
			this._mergeButton.Name = "_mergeButton";
			this._mergeButton.TabIndex = 2;
			this._mergeButton.Text = "&Merge";
			this._mergeButton.Click += new System.EventHandler(this._mergeButton_Click);
			// 
			// _closeButton
			// 
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._closeButton.Location = new System.Drawing.Point(197, 248);
			this._closeButton.Name = "_closeButton";
			this._closeButton.TabIndex = 3;
			this._closeButton.Text = "Close";
			// 
			// MergeDlg
			// 
			this.AcceptButton = this._mergeButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._closeButton;
			this.ClientSize = new System.Drawing.Size(284, 282);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._labelTimelines, this._listTimelines, this._labelName,
																		  this._timelineName, this._mergeButton, this._closeButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MergeDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Merge Timelines";
			this.ResumeLayout(false);
		}

		private void _mergeButton_Click(object sender, System.EventArgs e)
		{
			Merge();
		}

		/// <summary>
		/// Adds the merged timeline of the ticked ones, its events in date order through
		/// InsertEvent, at most MAX_EVENTS of them. False when nothing was merged.
		/// </summary>
		private bool Merge()
		{
			// The limit is checked against the existing timelines before looking at the ticks,
			// since a merge always adds one.
			if (_topic.m_categoryList.Count >= Resource.MAX_TIMELINES)
			{
				MessageBox.Show(this, Resource.IDS_MAXIMUM_TIMELINES_DURING_MERGE, Resource.IDS_APP_TITLE);
				return false;
			}
			if (_listTimelines.CheckedIndices.Count < 2)
			{
				MessageBox.Show(this, "Select two or more timelines to merge.", Resource.IDS_APP_TITLE);
				return false;
			}
			CCategory merged = new CCategory();
			merged.m_categoryName = _timelineName.Text;
			bool full = false;
			foreach (int index in _listTimelines.CheckedIndices)
			{
				foreach (CTIEvent tiEvent in ((CCategory) _topic.m_categoryList[index]).m_eventList)
				{
					// The test runs before each event. The break leaves only the inner loop, but
					// the next ticked timeline breaks on its first event, so full stays true
					// through to the end.
					full = merged.m_eventList.Count >= Resource.MAX_EVENTS;
					if (full)
						break;
					// Each event is copied so the source timelines keep their own; InsertEvent
					// places it by date.
					_topic.InsertEvent(merged, tiEvent.Copy());
				}
			}
			if (full)
				MessageBox.Show(this, Resource.IDS_MAXIMUM_EVENTS, Resource.IDS_APP_TITLE);
			// The merged timeline is added even when the event limit cut it short.
			_topic.m_categoryList.Add(merged);
			_listTimelines.Items.Add(merged.m_categoryName);
			return true;
		}
	}
}
