/*
 * Shows and edits the events of a topic held by the parent window as a tab page, with a tree of
 * categories and events on the left and name, date and description fields on the right. The topic,
 * the current category and event indexes, the show-all flag and the modified flag all live on
 * _parentForm, and every handler reads or writes them there. UpdateData rebuilds the tree and
 * fills the fields for the current event. Selecting a tree node moves the indexes and loads that
 * event through LoadEvent, while edits to the name or description go back into the topic through
 * SaveEvent. The static ignoreSelection flag is raised during code-driven tree and field changes
 * so that the selection and description handlers skip them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CreatorUtils;

using SentryASC;

namespace TImeSpan {
	public class EventViewTab : TabPage  {
		/// <summary>
		/// Must be assigned before UpdateData or any handler runs, since each of them dereferences
		/// it without a null check.
		/// </summary>
		public ChildWindow _parentForm;
		private ColumnHeader _eventNameCol;
		private GroupBox _events;
		private Button _newEvent;
		private Button _deleteEvent;
		private RichTextBox _eventDescription;
		private GroupBox _Description;
		private Label _label5;
		private Label _label4;
		private Label _dateLabel;
		private TextBox _eventName;
		private Button _changeDate;
		private ListView _newEventList;
		private ImageList _imageList;
		private System.ComponentModel.IContainer components;
		private TreeView _eventTree;
		private Label _label3;
		/// <summary>
		/// Static, so one flag is shared by every instance of this tab; it suppresses
		/// _eventTree_AfterSelect and _eventDescription_TextChanged while the code itself changes
		/// the tree or the fields.
		/// </summary>
		static private bool ignoreSelection=false;
		public SpellCheckerClass _spellCheck;
		private ContextMenu _rightClickEventMenu;
		private MenuItem _copyEventMenu;
		private MenuItem _pasteEventMenu;
		private MenuItem _seperatorEventMenu;
		private MenuItem _deleteEventMenu;
		private MenuItem _renameEventMenu;
		private MenuItem _seperatorEventMenu2;
		private MenuItem _spellCheckEventMenu;
		/// <summary>
		/// Static, so the length warning is shown once across all instances until a description
		/// drops back under 30000 characters.
		/// </summary>
		static private bool reachedLimit=false;
		// made once, as every rebuild of the tree uses the same two fonts
		private Font _treeFont=new Font("TI Uni", 9);
		private Font _newEventFont=new Font("TI Uni", 10);

		public EventViewTab() {
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// The description's LostFocus and the tab's Leave event are both wired to save the current
		/// event, so edits are written back whichever way focus moves away.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EventViewTab));
			this._eventNameCol = new System.Windows.Forms.ColumnHeader();
			this._events = new System.Windows.Forms.GroupBox();
			this._newEvent = new System.Windows.Forms.Button();
			this._deleteEvent = new System.Windows.Forms.Button();
			this._newEventList = new System.Windows.Forms.ListView();
			this._imageList = new System.Windows.Forms.ImageList(this.components);
			this._eventDescription = new System.Windows.Forms.RichTextBox();
			this._Description = new System.Windows.Forms.GroupBox();
			this._dateLabel = new System.Windows.Forms.Label();
			this._label5 = new System.Windows.Forms.Label();
			this._eventName = new System.Windows.Forms.TextBox();
			this._label4 = new System.Windows.Forms.Label();
			this._label3 = new System.Windows.Forms.Label();
			this._changeDate = new System.Windows.Forms.Button();
			this._eventTree = new System.Windows.Forms.TreeView();
			this._events.SuspendLayout();
			this._Description.SuspendLayout();
			this.SuspendLayout();
			// 
			// _eventNameCol
			// 
			this._eventNameCol.Text = "Event Name";
			this._eventNameCol.Width = 188;
			// 
			// _events
			// 
			this._events.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this._events.Controls.Add(this._newEvent);
			this._events.Controls.Add(this._deleteEvent);
			this._events.Controls.Add(this._eventTree);
			this._events.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._events.Location = new System.Drawing.Point(8, 16);
			this._events.Name = "_events";
			this._events.Size = new System.Drawing.Size(232, 344);
			this._events.TabIndex = 9;
			this._events.Text = "Events";
			// 
			// _newEvent
			// 
			this._newEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._newEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._newEvent.Location = new System.Drawing.Point(48, 312);
			this._newEvent.Name = "_newEvent";
			this._newEvent.Size = new System.Drawing.Size(56, 23);
			this._newEvent.TabIndex = 11;
			this._newEvent.Text = "&New";
			this._newEvent.Click += new System.EventHandler(this.NewEvent_Clicked);
			// 
			// _deleteEvent
			// 
			this._deleteEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._deleteEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._deleteEvent.Location = new System.Drawing.Point(120, 312);
			this._deleteEvent.Name = "_deleteEvent";
			this._deleteEvent.Size = new System.Drawing.Size(56, 23);
			this._deleteEvent.TabIndex = 12;
			this._deleteEvent.Text = "&Delete";
			this._deleteEvent.Click += new System.EventHandler(this._deleteEvent_Clicked);
			// 
			// _newEventList
			// 
			this._newEventList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this._eventNameCol});
			this._newEventList.FullRowSelect = true;
			this._newEventList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._newEventList.HideSelection = false;
			this._newEventList.Location = new System.Drawing.Point(16, 24);
			this._newEventList.MultiSelect = false;
			this._newEventList.Name = "_newEventList";
			this._newEventList.Size = new System.Drawing.Size(192, 248);
			this._newEventList.SmallImageList = this._imageList;
			this._newEventList.TabIndex = 10;
			this._newEventList.View = System.Windows.Forms.View.Details;
			// 
			// _imageList
			// 
			this._imageList.ImageSize = new System.Drawing.Size(16, 16);
			this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
			this._imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _eventDescription
			// 
			this._eventDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._eventDescription.Font = new System.Drawing.Font("TI Uni", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._eventDescription.Location = new System.Drawing.Point(15, 125);
			this._eventDescription.Multiline = true;
			this._eventDescription.Name = "_eventDescription";
			this._eventDescription.Size = new System.Drawing.Size(320, 200);
			this._eventDescription.TabIndex = 8;
			this._eventDescription.MaxLength = 30000;
			this._eventDescription.Text = "";
			this._eventDescription.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this._eventDescription.LostFocus += new System.EventHandler(this.Leave_EventViewer);
			this._eventDescription.TextChanged += new System.EventHandler(this._eventDescription_TextChanged);
			// 
			// _Description
			// 
			this._Description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._Description.Controls.Add(this._dateLabel);
			this._Description.Controls.Add(this._label5);
			this._Description.Controls.Add(this._eventName);
			this._Description.Controls.Add(this._label4);
			this._Description.Controls.Add(this._label3);
			this._Description.Controls.Add(this._changeDate);
			this._Description.Controls.Add(this._eventDescription);
			this._Description.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._Description.Location = new System.Drawing.Point(272, 16);
			this._Description.Name = "_Description";
			this._Description.Size = new System.Drawing.Size(352, 344);
			this._Description.TabIndex = 1;
			this._Description.TabStop = false;
			this._Description.Text = "Events 1 of 1";
			// 
			// _dateLabel
			// 
			this._dateLabel.Location = new System.Drawing.Point(64, 72);
			this._dateLabel.Name = "_dateLabel";
			this._dateLabel.Size = new System.Drawing.Size(132, 16);
			this._dateLabel.TabIndex = 5;
			this._dateLabel.Text = "5/20/2003 11:30 AM";
			// 
			// _label5
			// 
			this._label5.Location = new System.Drawing.Point(16, 72);
			this._label5.Name = "_label5";
			this._label5.Size = new System.Drawing.Size(48, 16);
			this._label5.TabIndex = 4;
			this._label5.Text = "Date :";
			// 
			// _eventName
			// 
			this._eventName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._eventName.Font = new System.Drawing.Font("TI Uni", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._eventName.Location = new System.Drawing.Point(64, 24);
			this._eventName.Name = "_eventName";
			this._eventName.Size = new System.Drawing.Size(272, 21);
			this._eventName.TabIndex = 3;
			this._eventName.Text = "";
			this._eventName.MaxLength = 80;
			this._eventName.TextChanged += new System.EventHandler(this.Text_Changed);
			// 
			// _label4
			// 
			this._label4.Location = new System.Drawing.Point(16, 32);
			this._label4.Name = "_label4";
			this._label4.Size = new System.Drawing.Size(48, 16);
			this._label4.TabIndex = 2;
			this._label4.Text = "Na&me :";
			// 
			// _label3
			// 
			this._label3.Location = new System.Drawing.Point(16, 104);
			this._label3.Name = "_label3";
			this._label3.Size = new System.Drawing.Size(72, 16);
			this._label3.TabIndex = 7;
			this._label3.Text = "Descri&ption :";
			// 
			// _changeDate
			// 
			this._changeDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._changeDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._changeDate.Location = new System.Drawing.Point(255, 64);
			this._changeDate.Name = "_changeDate";
			this._changeDate.Size = new System.Drawing.Size(81, 23);
			this._changeDate.TabIndex = 6;
			this._changeDate.Text = "&Change Date";
			this._changeDate.Click += new System.EventHandler(this.changeDate_Clicked);
			// 
			// _eventTree
			// 
			this._eventTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this._eventTree.HideSelection = false;
			this._eventTree.ImageIndex = -1;
			this._eventTree.Location = new System.Drawing.Point(14, 23);
			this._eventTree.Name = "_eventTree";
			this._eventTree.SelectedImageIndex = -1;
			this._eventTree.Size = new System.Drawing.Size(200, 272);
			this._eventTree.TabIndex = 10;
			this._eventTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._eventTree_AfterSelect);
			this._eventTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Event);
			// 
			// _rightClickEventMenu
			// 
			this._rightClickEventMenu = new System.Windows.Forms.ContextMenu();
			this._eventTree.ContextMenu = this._rightClickEventMenu;
			this._copyEventMenu = new System.Windows.Forms.MenuItem();
			this._pasteEventMenu = new System.Windows.Forms.MenuItem();
			this._seperatorEventMenu = new System.Windows.Forms.MenuItem();
			this._deleteEventMenu = new System.Windows.Forms.MenuItem();
			this._renameEventMenu = new System.Windows.Forms.MenuItem();
			this._seperatorEventMenu2 = new System.Windows.Forms.MenuItem();
			this._spellCheckEventMenu = new System.Windows.Forms.MenuItem();
			this._rightClickEventMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this._copyEventMenu,
																								 this._pasteEventMenu,
																								 this._seperatorEventMenu,
																								 this._deleteEventMenu,
																								 this._renameEventMenu,
																								 this._seperatorEventMenu2,
																								 this._spellCheckEventMenu});
			// 
			// _copyEventMenu
			// 
			this._copyEventMenu.Index = 0;
			this._copyEventMenu.Text = "&Copy Event";
			this._copyEventMenu.Click += new System.EventHandler(this.CopyEvent_Clicked);
			// 
			// _pasteEventMenu
			// 
			this._pasteEventMenu.Index = 1;
			this._pasteEventMenu.Text = "&Paste Event";
			this._pasteEventMenu.Click += new System.EventHandler(this.PasteEvent_Clicked);
			// 
			// _seperatorEventMenu
			// 
			this._seperatorEventMenu.Index = 2;
			this._seperatorEventMenu.Text = "-";
			// 
			// _deleteEventMenu
			// 
			this._deleteEventMenu.Index = 3;
			this._deleteEventMenu.Text = "&Delete Event";
			this._deleteEventMenu.Click += new System.EventHandler(this.DeleteEvent_Clicked);
			// 
			// _renameEventMenu
			// 
			this._renameEventMenu.Index = 4;
			this._renameEventMenu.Text = "&Rename Event";
			this._renameEventMenu.Click += new System.EventHandler(this.RenameEvent_Clicked);
			// 
			// _seperatorEventMenu2
			// 
			this._seperatorEventMenu2.Index = 5;
			this._seperatorEventMenu2.Text = "-";
			// 
			// _spellCheckEventMenu
			// 
			this._spellCheckEventMenu.Index = 6;
			this._spellCheckEventMenu.Text = "&Spell Check Event";
			this._spellCheckEventMenu.Click += new System.EventHandler(this.SpellCheckerEvent_Clicked);
			// 
			// EventViewTab
			// 
			this.ClientSize = new System.Drawing.Size(632, 390);
			this.Controls.Add(this._events);
			this.Controls.Add(this._Description);
			this.Location = new System.Drawing.Point(4, 22);
			this.Name = "EventViewTab";
			this.Text = "Event View";
			this.Leave += new System.EventHandler(this.Leaving_EventViewer);
			this._events.ResumeLayout(false);
			this._Description.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void CopyEvent_Clicked(object sender, System.EventArgs e) {
			_parentForm.CopyEvent();
		}
		private void PasteEvent_Clicked(object sender, System.EventArgs e) {
			_parentForm.PasteEvent();
		}
		private void DeleteEvent_Clicked(object sender, System.EventArgs e) {
			_parentForm.DeleteEvent();
		}
		private void RenameEvent_Clicked(object sender, System.EventArgs e) {
			_parentForm.RenameEvent();
		}
		private void SpellCheckerEvent_Clicked(object sender, System.EventArgs e) {
			_parentForm.SpellCheckEvent();
		}

		// Determines if the RMB was pressed on a tree node - if so, select it first
		private void MouseDown_Event(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(e.Button==System.Windows.Forms.MouseButtons.Right) {
				// Setting SelectedNode raises AfterSelect, which moves the parent's indexes, so
				// the context menu commands then act on the node that was clicked.
				TreeNode node=_eventTree.GetNodeAt(new Point(e.X,e.Y));
				if(node!=null) {
					_eventTree.SelectedNode=node;
				}
			}
		}

		// redraws data for this view
		public void UpdateData() {
			// Raised for the whole rebuild, so clearing and refilling the tree and setting the
			// fields neither reloads nor saves an event.
			ignoreSelection=true;
			_eventTree.Nodes.Clear();     // Clears the tree 
			CCategory tempCategory;
			_eventTree.Font=_treeFont;

			if(_parentForm._showAllCategories) {
				// If the current event index is past the end of the current category, the
				// selection falls back to the first event before the fields are loaded. With 3
				// events and _curEventIDX at 3, the count 3 is less than 4, so the index becomes 0.
				if(_parentForm.CurCategory.m_eventList.Count<(_parentForm._curEventIDX+1)) {
					_parentForm._curEventIDX=0;
				}
				for(int i=0;i<_parentForm._topic.m_categoryList.Count;i++) {
					tempCategory=(CCategory)_parentForm._topic.m_categoryList[i];
					_newEventList.Items.Add(tempCategory.m_categoryName);
					TreeNode newNode=new TreeNode(tempCategory.m_categoryName);
					_eventTree.Nodes.Add(newNode);

					// format the list view
					_newEventList.Items[_newEventList.Items.Count-1].Font=_newEventFont;
					_newEventList.Items[_newEventList.Items.Count-1].ForeColor=Color.DarkBlue;
					_newEventList.Items[_newEventList.Items.Count-1].BackColor=Color.WhiteSmoke;

					for(int j=0;j<tempCategory.m_eventList.Count;j++) {
						CTIEvent tempEvent=(CTIEvent)tempCategory.m_eventList[j];
						TreeNode newChildNode=new TreeNode(tempEvent.m_eventName);
						newNode.Nodes.Add(newChildNode);

						// Only the event at both current indexes fills the fields; its position
						// and the category's count give the group box caption, such as "Event 2 of
						// 5".
						if(_parentForm._curCategoryIDX==i && j==_parentForm._curEventIDX) {
							_eventName.Text=tempEvent.m_eventName;
							_eventDescription.Text=tempEvent.m_eventDescription;
							_dateLabel.Text=_parentForm._topic.ConvertEventDateToString(tempEvent,true);
							_Description.Text=string.Format( "Event {0} of {1}", j+1, tempCategory.m_eventList.Count );
						}
					}
				}
				// Selected while ignoreSelection is still set, so this only highlights the node
				// and does not call LoadEvent.
				_eventTree.SelectedNode=_eventTree.Nodes[_parentForm._curCategoryIDX].Nodes[_parentForm._curEventIDX];
			}
			else {
				// Only the current category is shown, so it always sits at root node 0 and the
				// event index is used directly under it.
				tempCategory=(CCategory)_parentForm._topic.m_categoryList[_parentForm._curCategoryIDX];
				TreeNode newNode1=new TreeNode(tempCategory.m_categoryName);
				_eventTree.Nodes.Add(newNode1);

				for(int j=0;j<tempCategory.m_eventList.Count;j++) {
					CTIEvent tempEvent=(CTIEvent)tempCategory.m_eventList[j];
					TreeNode newChildNode=new TreeNode(tempEvent.m_eventName);
					newNode1.Nodes.Add(newChildNode);
					if(j==_parentForm._curEventIDX) {
						_eventName.Text=tempEvent.m_eventName;
						_eventDescription.Text=tempEvent.m_eventDescription;
						_dateLabel.Text=_parentForm._topic.ConvertEventDateToString(tempEvent,true);
						_Description.Text=string.Format( "Event {0} of {1}", j+1, tempCategory.m_eventList.Count);
					}
				}
				_eventTree.SelectedNode=_eventTree.Nodes[0].Nodes[_parentForm._curEventIDX];
			}
			ignoreSelection=false;
		}	// end UpdateData()
		
		// loads an event from the topic {does not load from or to interface}
		public bool LoadEvent(int idx) {
			// Any failure, such as an index past the end of the category, is turned into a false
			// return with the fields left partly filled.
			try {
				CCategory curCategory=_parentForm.CurCategory;
				CTIEvent curEvent=(CTIEvent)curCategory.m_eventList[idx];
				_eventName.Text=curEvent.m_eventName;
				_eventDescription.Text=curEvent.m_eventDescription;
				_dateLabel.Text=_parentForm._topic.ConvertEventDateToString(curEvent,true);
				_Description.Text=string.Format( "Event {0} of {1}", idx+1, curCategory.m_eventList.Count);
			}
			catch(Exception e) {
				e.GetType();
				return false;
			}
			return true;
		}

		// saves an event to the topic {does not load from or save to interface}
		public bool SaveEvent(int idx) {
			try {
				Console.WriteLine("SaveEvent begin");
				// Writes only the name and description; the date is changed only through the date
				// dialog.
				CCategory curCategory=(CCategory)_parentForm._topic.m_categoryList[_parentForm._curCategoryIDX];
				CTIEvent curEvent=(CTIEvent)curCategory.m_eventList[idx];
				Console.WriteLine("SaveEvent mid");
				curEvent.m_eventName=_eventName.Text;
				curEvent.m_eventDescription=_eventDescription.Text;
				Console.WriteLine("SaveEvent near bottom");
			}
			catch {
				return false;
			}
			return true;
		}

		public void EventList_SelectionChanged(object sender, System.EventArgs e) {
		}

		//change the current event date
		public void changeDate_Clicked(object sender, System.EventArgs e) {
			SaveEvent(_parentForm._curEventIDX);
			
			// The dialog edits a copy, so cancelling or leaving everything unchanged leaves the
			// stored event untouched.
			CTIEvent newEvent=_parentForm.CurEvent.Copy();
			EventDate evtDiag = new EventDate(_parentForm._topic, newEvent); 

			if (evtDiag.ShowDialog() == DialogResult.OK)  {
				if(newEvent.m_eventDate.IsDifferent( _parentForm.CurEvent.m_eventDate) 
					|| newEvent.m_bPlural != _parentForm.CurEvent.m_bPlural
					|| newEvent.m_bApprox != _parentForm.CurEvent.m_bApprox ) {

					_parentForm._isModified=true;

                    int i;
                    // The original is found by reference and removed so that InsertEvent can put
                    // the edited copy back at the position its new date calls for.
                    for (i = 0; i < _parentForm.CurCategory.m_eventList.Count; i++)
                    {
                        CTIEvent checkEvent = (CTIEvent)_parentForm.CurCategory.m_eventList[i];
                        if (checkEvent == _parentForm.CurEvent)
                        {
                            _parentForm.CurCategory.m_eventList.RemoveAt(i);
                        }
                    }
					// InsertEvent returns the copy's new index in the category, which is used
					// below to select its node.
					int idx=_parentForm._topic.InsertEvent(_parentForm.CurCategory, newEvent);

					this.UpdateData();

					_dateLabel.Text=_parentForm._topic.ConvertEventDateToString(_parentForm.CurEvent,true);

					if(_parentForm._showAllCategories) {
						// This selection happens after UpdateData has cleared ignoreSelection, so
						// AfterSelect sets _curEventIDX to idx and loads the moved event before it
						// is saved again.
						_eventTree.SelectedNode=_eventTree.Nodes[_parentForm._curCategoryIDX].Nodes[idx];
					}
					else _eventTree.SelectedNode = _eventTree.Nodes[0].Nodes[idx];

					SaveEvent(_parentForm._curEventIDX);
					_parentForm._isModified=true;
				}
			}
		}

		// create a new event for the current category
		public void NewEvent_Clicked(object sender, System.EventArgs e) {
			CreateNewEvent();
		}
		
		public bool CreateNewEvent() {
			Console.WriteLine("CreateNewEvent begin");
			// Refuses once the category holds Resource.MAX_EVENTS events.
			if(_parentForm.CurCategory.m_eventList.Count >= Resource.MAX_EVENTS ) {
				MessageBox.Show(Resource.IDS_MAXIMUM_EVENTS);
				return false;
			}

			Console.WriteLine("CreateNewEvent: above SaveEvent");
			if(!SaveEvent(_parentForm._curEventIDX))
				return false;
			Console.WriteLine("CreateNewEvent: below SaveEvent");

			// The last event in the category is the template for the new event's year, flags and
			// shown date parts.
			CTIEvent tempEvent=(CTIEvent)_parentForm.CurCategory.m_eventList[_parentForm.CurCategory.m_eventList.Count-1];

			CTIEvent newEvent=new CTIEvent();
			newEvent.m_eventName="Event Name";
			int count = 1;
			string baseName = newEvent.m_eventName;

			Console.WriteLine("CreateNewEvent: above name generation");
			// Each clash appends the next counter and restarts the scan from the top; with "Event
			// Name" and "Event Name1" present, the name goes to "Event Name1", clashes again and
			// settles on "Event Name2".
			for(int i=0;i<_parentForm.CurCategory.m_eventList.Count;i++) {
				CTIEvent checkEvent=(CTIEvent)_parentForm.CurCategory.m_eventList[i];
				if(checkEvent.m_eventName.Equals(newEvent.m_eventName)) {
					newEvent.m_eventName = string.Format( "{0}{1}", baseName, count++ ); 
					i=-1;
				}
			}
			Console.WriteLine("CreateNewEvent: Done name generation");
			newEvent.m_eventDescription="";
			byte defaultVal = 1;
			// Month, day and hour default to 1 and minute to 0, and these stay in place wherever
			// the template's value is not copied below.
			newEvent.m_eventDate.month=newEvent.m_eventDate.day=defaultVal;
		  newEvent.m_eventDate.hour =defaultVal;
			newEvent.m_eventDate.minute=0;

			newEvent.m_eventDate.floatYear=tempEvent.m_eventDate.floatYear;
			newEvent.m_bApprox = tempEvent.m_bApprox;
			newEvent.m_bPlural = tempEvent.m_bPlural; 

			// A date part is copied only when both the topic and the template show it; otherwise
			// it is hidden on the new event.
			if( _parentForm._topic.m_showMonth && tempEvent.m_eventDate.showMonth ) {
				newEvent.m_eventDate.month=tempEvent.m_eventDate.month;
			}
			else {
				newEvent.m_eventDate.showMonth=false;
			}
			if( _parentForm._topic.m_showDay && tempEvent.m_eventDate.showDay ) {
				newEvent.m_eventDate.day=tempEvent.m_eventDate.day;
			}
			else {
				newEvent.m_eventDate.showDay=false;
			}
			if( _parentForm._topic.m_showHour && tempEvent.m_eventDate.showHour ) {
				newEvent.m_eventDate.hour=tempEvent.m_eventDate.hour;
			}
			else {
				newEvent.m_eventDate.showHour=false;
			}
			if( _parentForm._topic.m_showMinute && tempEvent.m_eventDate.showMinute ) {
				newEvent.m_eventDate.minute=tempEvent.m_eventDate.minute;
			}
			else {
				newEvent.m_eventDate.showMinute=false; 
			}

			newEvent.m_eventDate.ADBC=tempEvent.m_eventDate.ADBC;
			newEvent.m_eventDate.BCECE=tempEvent.m_eventDate.BCECE;
			newEvent.m_eventDate.million=tempEvent.m_eventDate.million;
			newEvent.m_eventDate.billion=tempEvent.m_eventDate.billion;

			Console.WriteLine("CreateNewEvent: above eventdate constructor");
			EventDate evtDiag = new EventDate(_parentForm._topic, newEvent); 
			Console.WriteLine("above new dialog");
			if(evtDiag.ShowDialog()==DialogResult.OK) {
				this.SaveEvent(_parentForm._curEventIDX);
				// The new event is stored only when the dialog returns OK; a cancel leaves the
				// category unchanged and returns false.
				int idx=_parentForm._topic.InsertEvent(_parentForm.CurCategory, newEvent);
				this.UpdateData();

				if(_parentForm._showAllCategories) {
					_eventTree.SelectedNode=_eventTree.Nodes[_parentForm._curCategoryIDX].Nodes[idx];
				}
				else _eventTree.SelectedNode = _eventTree.Nodes[0].Nodes[idx];
				if(!LoadEvent(idx))
					return false;
			}
			else return false;
			_parentForm._isModified=true;

			return true;
		}

		//Leave a field
		public void Leaving_EventViewer(object sender, System.EventArgs e) {
			SaveEvent(_parentForm._curEventIDX);
		}
		public void Leave_EventViewer(object sender, System.EventArgs e) {
			this.SaveEvent(_parentForm._curEventIDX);
			Console.WriteLine("Leave_EventViewer");
		}

		//Text has changed 
		public void Text_Changed(object sender, System.EventArgs e){
			try {
				CCategory curCategory=(CCategory)_parentForm._topic.m_categoryList[_parentForm._curCategoryIDX];
				CTIEvent curEvent=(CTIEvent)curCategory.m_eventList[_parentForm._curEventIDX];
					
				// Programmatic loads set the text to the stored name, so this branch runs only for
				// real edits; AfterSelect moves _curEventIDX before calling LoadEvent to keep that
				// true.
				if(curEvent.m_eventName!=_eventName.Text) {
					ignoreSelection=true;
					// The tree node is replaced by a new one with the edited text at the same
					// index, under ignoreSelection so the reselection does not reload the event.
					_eventTree.SelectedNode.Remove();
					TreeNode newTreeNode=new TreeNode(_eventName.Text);

					int newIDX;
					if(_parentForm._showAllCategories)
						newIDX=_parentForm._curCategoryIDX;
					else
						newIDX=0;

					_eventTree.Nodes[newIDX].Nodes.Insert(_parentForm._curEventIDX, newTreeNode);
					_eventTree.SelectedNode=newTreeNode;
					ignoreSelection=false;

					SaveEvent(_parentForm._curEventIDX);
					_parentForm._isModified=true;
				}

			}
			catch ( Exception e1) {
				// Exceptions are swallowed, for example when the name is set before the tree has a
				// selected node.
				e1.GetType();
			}
		}
		// _eventDescription has changed
		public void _eventDescription_TextChanged(object sender, System.EventArgs e) {
			// Skips saving while the fields are being filled from the topic by UpdateData or by a
			// tree selection.
			if (ignoreSelection) return;

			// The warning appears once when the text reaches 30000 characters and is rearmed when
			// it drops below that again.
			if(_eventDescription.Text.Length>=30000 && !reachedLimit) {  
				reachedLimit=true;
				MessageBox.Show("The maximum number of characters has been reached!", "TImeSpan");
			}
			else if(_eventDescription.Text.Length<30000) reachedLimit=false;
			SaveEvent(_parentForm._curEventIDX);
			_parentForm._isModified=true;
		}

		private void _eventTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {

			if(ignoreSelection) {
				Console.WriteLine("Deflected EventList_SelectionChanged");
				return;
			}
			Console.WriteLine("EventList_SelectionChanged");

			ignoreSelection=true;
			// A category node cannot be the selection; the highlight is moved back to the current
			// event node and nothing is loaded.
			if(_eventTree.SelectedNode.Parent==null) {
				if(!_parentForm._showAllCategories) {
					_eventTree.SelectedNode=_eventTree.Nodes[0].Nodes[_parentForm._curEventIDX];
				}
				else _eventTree.SelectedNode=_eventTree.Nodes[_parentForm._curCategoryIDX].Nodes[_parentForm._curEventIDX];
				ignoreSelection=false;
				return;
			}
		  int newIDX = _eventTree.SelectedNode.Index;

			// In single-category mode the category index stays as it is, because the only root
			// node is the current category.
			if(_parentForm._showAllCategories) _parentForm._curCategoryIDX = _eventTree.SelectedNode.Parent.Index;
			_parentForm._curEventIDX = newIDX;
			Console.WriteLine("newIDX = {0}", newIDX);
			this.LoadEvent( _eventTree.SelectedNode.Index);
			ignoreSelection=false;
		}

		private void _deleteEvent_Clicked(object sender, System.EventArgs e) {
			//Check for minimum events
			if(_parentForm.CurCategory.m_eventList.Count==1) {
				MessageBox.Show(Resource.IDS_MINIMUM_EVENTS, "TImeSpan");
				return;
			}
			//Check to see if they're sure they want to delete
			if(MessageBox.Show(Resource.IDS_DELETE_EVENT_QUESTION, "TImeSpan", MessageBoxButtons.YesNo)==DialogResult.No)
				return;

			//If they are sure, delete the current event
			_parentForm.CurCategory.m_eventList.RemoveAt(_parentForm._curEventIDX);
			// The index steps back one place except at 0; deleting index 2 of 3 selects index 1,
			// while deleting index 0 selects the event that moved down into index 0.
			if ( _parentForm._curEventIDX > 0 ) 
				_parentForm._curEventIDX--;

			// Called before ignoreSelection is set, so the description's TextChanged saves the
			// loaded text back into the same event at the new index.
			this.LoadEvent( _parentForm._curEventIDX );
			ignoreSelection=true;

			_eventTree.SelectedNode.Remove();
			int catNodeIDX = _parentForm._showAllCategories ? _parentForm._curCategoryIDX : 0;
			_eventTree.SelectedNode = _eventTree.Nodes[catNodeIDX].Nodes[_parentForm._curEventIDX];
			ignoreSelection=false;

			_parentForm._isModified=true;
		}

	}
}
